/*
 * Common entry for writing detection records to a titled workbook, whatever the column layout.
 */
using GARLEZO.CALMERIX.SAD_RTM.DB;
using System.Collections.Generic;

namespace GARLEZO.CALMERIX.SAD_RTM.Export
{
    public interface IExport_Excel
    {
        void OutputToExcel(List<SpDetection_Model_DB> spDetList, string title, string saveFileName);
    }
}
