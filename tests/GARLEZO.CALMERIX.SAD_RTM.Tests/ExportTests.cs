/*
 * Exports two fixed records in each layout into a new temporary folder, reads the saved lines back
 * and compares them with the expected title, header and data rows, cells joined by tabs. A last
 * test checks which exporter an undefined layout value gets.
 */
using GARLEZO.CALMERIX.SAD_RTM.Common;
using GARLEZO.CALMERIX.SAD_RTM.DB;
using GARLEZO.CALMERIX.SAD_RTM.Export;
using GARLEZO.CALMERIX.SAD_RTM.Export.Excel;
using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace GARLEZO.CALMERIX.SAD_RTM.Tests
{
    /// <summary>
    /// The spreadsheet export, written through the Excel stand-in.
    /// </summary>
    public class ExportTests
    {
        /// <summary>
        /// P1 passes with an empty ErrorMesg; P2 fails. For P1 the differences are L 53−50=3, a
        /// 14−10=4, b 0, DE94 2.5−1=1.5 and gloss 90−88=2.
        /// </summary>
        private static readonly List<SpDetection_Model_DB> Records = new List<SpDetection_Model_DB>
        {
            new SpDetection_Model_DB
            {
                ProductId = "P1", QRCode = "QR1", DetTime = new DateTime(2026, 3, 1, 8, 0, 0),
                Color_L_Stand = 50, Color_L_Actual = 53, Color_A_Stand = 10, Color_A_Actual = 14, Color_B_Stand = 7, Color_B_Actual = 7,
                Color_DE94_Stand = 1, Color_DE94_Actual = 2.5, Color_Gloss_Stand = 88, Color_Gloss_Actual = 90
            },
            new SpDetection_Model_DB
            {
                ProductId = "P2", QRCode = "QR2", DetTime = new DateTime(2026, 3, 1, 9, 0, 0),
                Color_L_Stand = 50, Color_L_Actual = 50, Color_A_Stand = 10, Color_A_Actual = 16, Color_B_Stand = 7, Color_B_Actual = 15,
                Color_DE94_Stand = 1, Color_DE94_Actual = 4, Color_Gloss_Stand = 88, Color_Gloss_Actual = 87,
                IsOK = false, ErrorMesg = "色差超差"
            }
        };

        /// <summary>
        /// Exports the records into a folder that does not exist yet and gives the saved lines; the
        /// COM release after the save ends the call here.
        /// </summary>
        private static string[] Export(EOutputToExcelModel model)
        {
            // The folder is named by a fresh GUID so that runs never share a file.
            string file = Path.Combine(Path.GetTempPath(), "SAD_RTM_" + Guid.NewGuid().ToString("N"), "out.xlsx");
            // Reading the file after the expected exception shows the save had already finished
            // when the call ended.
            Assert.Throws<PlatformNotSupportedException>(() => ExportHelper.GetExport_Excel(model).OutputToExcel(Records, "检测报告", file));
            return File.ReadAllLines(file);
        }

        [Fact]
        public void Stand_WritesTitleHeadersAndRows()
        {
            // The title row is one cell plus 19 empty cells, matching the 20 headers. Times use
            // the invariant month/day/year form, the verdict is OK or NG from IsOK, and P2's gloss
            // difference is 1 for 87 against 88, so differences are absolute.
            Assert.Equal(new[]
            {
                "检测报告" + new string('\t', 19),
                "ProductId\t检测时间\t条码\t检测标准L*\t检测数据L*\t色差L*\t检测标准a*\t检测数据a*\t色差a*\t检测标准b*\t检测数据b*\t色差b*\t检测标准 色差De94\t检测实际值 色差De94\t色差De94\t光泽度 标准\t光泽度 实际\t光泽度 色差\t不合格原因\t检测判定",
                "P1\t03/01/2026 08:00:00\tQR1\t50\t53\t3\t10\t14\t4\t7\t7\t0\t1\t2.5\t1.5\t88\t90\t2\t\tOK",
                "P2\t03/01/2026 09:00:00\tQR2\t50\t50\t0\t10\t16\t6\t7\t15\t8\t1\t4\t3\t88\t87\t1\t色差超差\tNG"
            }, Export(EOutputToExcelModel.Stand));
        }

        [Fact]
        public void IXMETIX_WritesTitleHeadersAndRowsWithDeltaE()
        {
            // There are 18 tabs for 19 headers, with standards and actuals grouped by kind. 色差*
            // matches √(ΔL²+Δa²+Δb²): P1 √(9+16+0)=5 and P2 √(0+36+64)=10.
            Assert.Equal(new[]
            {
                "检测报告" + new string('\t', 18),
                "ProductId\t检测时间\t条码\t检测标准L*\t检测标准a*\t检测标准b*\t检测数据L*\t检测数据a*\t检测数据b*\t色差L*\t色差a*\t色差b*\t色差*\t色差De94\t光泽度 标准\t光泽度 实际\t光泽度 色差\t不合格原因\t检测判定",
                "P1\t03/01/2026 08:00:00\tQR1\t50\t10\t7\t53\t14\t7\t3\t4\t0\t5\t2.5\t88\t90\t2\t\tOK",
                "P2\t03/01/2026 09:00:00\tQR2\t50\t10\t7\t50\t16\t15\t0\t6\t8\t10\t4\t88\t87\t1\t色差超差\tNG"
            }, Export(EOutputToExcelModel.IXMETIX));
        }

        [Fact]
        public void GetExport_Excel_GivesTheStandardLayoutForAnUnknownValue()
        {
            // A value outside the enum falls back to the standard layout rather than failing.
            Assert.IsType<Export_Excel_Stand>(ExportHelper.GetExport_Excel((EOutputToExcelModel)99));
        }
    }
}
