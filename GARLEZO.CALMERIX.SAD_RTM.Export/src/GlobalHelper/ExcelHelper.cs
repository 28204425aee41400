/*
 * Finds the process that owns a window handle through the Win32 call and ends it, treating a
 * process that is already gone as nothing to do.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace GARLEZO.CALMERIX.SAD_RTM.GlobalHelper
{
    /// <summary>
    /// Excel进程帮助类
    /// </summary>
    public static class ExcelHelper
    {
        [DllImport("user32.dll")]
        private static extern int GetWindowThreadProcessId(IntPtr hwnd, out int processId);

        /// <summary>
        /// 结束窗口所属的Excel进程；进程已退出时不报错
        /// </summary>
        /// <param name="hwnd">Excel窗口句柄</param>
        public static void Kill(int hwnd)
        {
            GetWindowThreadProcessId(new IntPtr(hwnd), out int processId);
            // Zero means no owning process was found for the handle, as with the handle 0 that the
            // shown Application reports, so nothing is ended.
            if (processId == 0) return;
            try
            {
                // The process can exit between the lookup and this call, which is why the two
                // exceptions below are swallowed.
                Process.GetProcessById(processId).Kill();
            }
            catch (ArgumentException)
            {
                //进程已不存在
            }
            catch (InvalidOperationException)
            {
                //进程已退出
            }
        }
    }
}
