using GARLEZO.CALMERIX.SAD_RTM.Common;
using GARLEZO.CALMERIX.SAD_RTM.Export.Excel;

namespace GARLEZO.CALMERIX.SAD_RTM.Export
{
    /// <summary>
    /// Picks the spreadsheet layout used for exporting inspection records.
    /// </summary>
    public static class ExportHelper
    {
        public static IExport_Excel GetExport_Excel(EOutputToExcelModel excelModel)
        {
            // Any value other than IXMETIX, including unknown ones, gets the standard layout.
            switch(excelModel)
            {
                case EOutputToExcelModel.Stand: return new Export_Excel_Stand();
                case EOutputToExcelModel.IXMETIX: return new Export_Excel_IXMETIX();
                default: return new Export_Excel_Stand();
            }
        }
    }
}
