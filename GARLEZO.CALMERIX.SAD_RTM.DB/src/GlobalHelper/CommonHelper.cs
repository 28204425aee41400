using System;
using System.Diagnostics;

namespace GARLEZO.CALMERIX.SAD_RTM.GlobalHelper
{
    /// <summary>
    /// 通用帮助类
    /// </summary>
    public static class CommonHelper
    {
        /// <summary>
        /// 配置文件根目录，以路径分隔符结尾；在首次访问数据库之前可改为其他目录
        /// </summary>
        public static string G_ConfigPathRoot = AppDomain.CurrentDomain.BaseDirectory;

        /// <summary>
        /// 输出调试信息
        /// </summary>
        /// <param name="message">调试信息</param>
        public static void ToDebugView(string message) => Trace.WriteLine(message);
    }
}
