/*
 * Turns detection records into the IXMETIX sheet layout. GetData flattens each record into one row
 * of a 19-column object array, and OutputToExcel passes that array with the IXMETIX headers to
 * WriteToExcel, which writes the title, headers and data and saves the file. Columns are grouped
 * by kind: the three standards, then the three actual values, then the three deltas.
 */
using GARLEZO.CALMERIX.SAD_RTM.Common.Const;
using GARLEZO.CALMERIX.SAD_RTM.DB;
using GARLEZO.CALMERIX.SAD_RTM.GlobalHelper;
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GARLEZO.CALMERIX.SAD_RTM.Export.Excel
{
    public partial class Export_Excel_IXMETIX : ExportBase_Excel
    {
        /// <summary>
        /// Writes the records in this layout, 19 columns wide, under the title and the headers.
        /// </summary>
        public override void OutputToExcel(List<SpDetection_Model_DB> spDetList, string title, string fileFullName)
            => WriteToExcel(ExcelConst.G_ExcelHeader_IXMETIX, GetData(spDetList), title, fileFullName);

        /// <summary>
        /// Row i holds record i, in list order; an empty list gives a 0-by-19 array, for which
        /// WriteToExcel writes no data block.
        /// </summary>
        private object[,] GetData(List<SpDetection_Model_DB> spDetList)
        {
            // The width of 19 has to agree with the header count, because WriteToExcel sizes the
            // target range by headers.Length, not by this array.
            object[,] o = new object[spDetList.Count, 19];
            // Column 12 is computed here rather than read: it is the square root of the summed
            // squared L, a and b deltas, so deltas of 3, 4 and 0 give 5.
            for (int i = 0; i < spDetList.Count; i++)
            {
                //ProductId
                o[i, 0] = spDetList[i].ProductId;
                //检测时间
                o[i, 1] = spDetList[i].DetTime;
                //条码
                o[i, 2] = spDetList[i].QRCode;
                //检测标准L*
                o[i, 3] = spDetList[i].Color_L_Stand;
                //检测标准a*
                o[i, 4] = spDetList[i].Color_A_Stand;
                //检测标准b*
                o[i, 5] = spDetList[i].Color_B_Stand;
                //检测数据L*
                o[i, 6] = spDetList[i].Color_L_Actual;
                //检测数据a*
                o[i, 7] = spDetList[i].Color_A_Actual;
                //检测数据b*
                o[i, 8] = spDetList[i].Color_B_Actual;
                //色差L*
                o[i, 9] = spDetList[i].Color_L_Del;
                //色差a*
                o[i, 10] = spDetList[i].Color_A_Del;
                //色差b*
                o[i, 11] = spDetList[i].Color_B_Del;
                //色差*
                o[i, 12] = Math.Sqrt(Math.Pow(spDetList[i].Color_L_Del, 2) + Math.Pow(spDetList[i].Color_A_Del, 2) + Math.Pow(spDetList[i].Color_B_Del, 2));
                //色差De94
                o[i, 13] = spDetList[i].Color_DE94_Actual;
                //光泽度 标准
                o[i, 14] = spDetList[i].Color_Gloss_Stand;
                //光泽度 实际
                o[i, 15] = spDetList[i].Color_Gloss_Actual;
                //光泽度 色差
                o[i, 16] = spDetList[i].Color_Gloss_Del;
                //不合格原因
                o[i, 17] = spDetList[i].ErrorMesg;
                //检测判定
                o[i, 18] = spDetList[i].IsOK ? "OK" : "NG";
            }
            return o;
        }
    }
}
