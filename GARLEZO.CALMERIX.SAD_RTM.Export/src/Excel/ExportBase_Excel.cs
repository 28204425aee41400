using GARLEZO.CALMERIX.SAD_RTM.DB;
using GARLEZO.CALMERIX.SAD_RTM.GlobalHelper;
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;

namespace GARLEZO.CALMERIX.SAD_RTM.Export.Excel
{
    /// <summary>
    /// Shared save and merge steps for the spreadsheet layouts.
    /// </summary>
    public abstract class ExportBase_Excel : IExport_Excel
    {
        public static object G_MisValue = System.Reflection.Missing.Value;

        public abstract void OutputToExcel(List<SpDetection_Model_DB> spDetList, string title, string fileFullName);

        /// <summary>
        /// Saves the active workbook, then releases and closes the spreadsheet application, so the
        /// passed objects cannot be used afterwards.
        /// </summary>
        protected void SaveToLocal(Application excelApp, Workbook workBook, Worksheet workSheet, string fileFullName)
        {
            string dir = System.IO.Path.GetDirectoryName(fileFullName);
            // The parent folder is created first because SaveAs does not create missing folders.
            if (!System.IO.Directory.Exists(dir)) System.IO.Directory.CreateDirectory(dir);

            // Alerts are turned off before saving so that an existing file is overwritten without
            // a prompt blocking the export.
            excelApp.DisplayAlerts = false;
            // The window handle is read while the application object is still usable.
            int hwnd = excelApp.Hwnd;
            try
            {
                excelApp.ActiveWorkbook.SaveAs(fileFullName, G_MisValue, G_MisValue, G_MisValue, G_MisValue, G_MisValue, XlSaveAsAccessMode.xlExclusive, G_MisValue, G_MisValue, G_MisValue, G_MisValue, G_MisValue);
                excelApp.AlertBeforeOverwriting = false;
            }
            finally
            {
                // The sheet and the workbook are released before Quit, and the application object
                // last, so that no COM reference still holds the process open, also when saving fails.
                System.Runtime.InteropServices.Marshal.ReleaseComObject(workSheet);
                System.Runtime.InteropServices.Marshal.ReleaseComObject(workBook);
                excelApp.Quit();
                System.Runtime.InteropServices.Marshal.ReleaseComObject(excelApp);
                System.GC.Collect();
                ExcelHelper.Kill(hwnd);
            }
        }

        /// <summary>
        /// Writes a workbook: row 1 the title merged across the headers' width, row 2 the headers,
        /// from row 3 the data block in one assignment; then saves it through SaveToLocal.
        /// </summary>
        protected void WriteToExcel(string[] headers, object[,] data, string title, string fileFullName)
        {
            Application excelApp = new Application();
            Workbook workBook = excelApp.Workbooks.Add(G_MisValue);
            Worksheet workSheet = (Worksheet)workBook.ActiveSheet;

            //标题
            MergeCells(workSheet.Range[workSheet.Cells[1, 1], workSheet.Cells[1, headers.Length]], title);
            //表头
            for (int n = 0; n < headers.Length; n++) workSheet.Cells[2, n + 1].Value2 = headers[n];
            //数据
            int rowsCount = data.GetLength(0);
            if (rowsCount > 0)
                workSheet.Range[workSheet.Cells[3, 1], workSheet.Cells[2 + rowsCount, headers.Length]].Value2 = data;

            SaveToLocal(excelApp, workBook, workSheet, fileFullName);
        }

        /// <summary>
        /// Merges the range, gives it a border and puts one value into the merged cell.
        /// </summary>
        protected void MergeCells(Range mergeRange, object objValue)
        {
            // Merging cells that already hold several values would raise a prompt; alerts are
            // turned back on afterwards, whatever they were before.
            mergeRange.Application.DisplayAlerts = false;
            mergeRange.Merge(G_MisValue);
            mergeRange.Borders.LineStyle = 1;
            mergeRange.Value2 = objValue;
            mergeRange.Application.DisplayAlerts = true;
        }
    }
}
