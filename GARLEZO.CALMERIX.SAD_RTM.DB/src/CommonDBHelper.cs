/*
 * Turns in-memory detection results into flat SpDetection_Model_DB rows ready for storage. A
 * multi-group product becomes one row per point. Every row carries the product's id and QR code, a
 * display name built from the group and point names, and two generated identifiers: one shared by
 * all rows of the product and one shared by all rows of the same group. The per-point and
 * single-detection converters copy the five measurement blocks and the result fields one by one.
 * Only the single converter fills product id and QR code itself; for points, ToModel_DB stamps
 * those afterwards.
 */
using GARLEZO.CALMERIX.SAD_RTM.Model;
using System;
using System.Collections.Generic;

namespace GARLEZO.CALMERIX.SAD_RTM.DB
{
    /// <summary>
    /// 继承Model转DB     
    /// </summary>
    public static class CommonDBHelper
    {
        /// <summary>
        /// Rows come out in group order, then point order. A product with two groups of three
        /// points gives six rows: all six share one ProductGuid, and each GroupGuid appears on
        /// three of them. An empty group list gives an empty list.
        /// </summary>
        public static List<SpDetection_Model_DB> ToModel_DB(this SpDetectionProduct_Mult spDetProduct)
        {
            List<SpDetection_Model_DB> modelList = new List<SpDetection_Model_DB>();

            //产品唯一Guid
            string productGuid = Guid.NewGuid().ToString().Replace("-", "").ToUpper();
            // The product identifier is made once, before the loop, so every row of this call
            // shares it. Hyphens are removed and letters uppercased, leaving 32 hex characters.
            // Converting the same product twice gives two different identifiers.
            foreach (var group in spDetProduct.SpDetectionGroupList)
            {
                //组唯一Guid
                string groupGuid = Guid.NewGuid().ToString().Replace("-", "").ToUpper();

                // A new group identifier is made per group, so two groups with the same name still
                // get different GroupGuid values.
                foreach (var point in group.SpDetectionPointList)
                {
                    // The point converter leaves ProductId, QRCode, DisplayName and both Guids at
                    // their empty defaults; the assignments below fill them.
                    var dbModel = point.ToModelDB();
                    dbModel.ProductId = spDetProduct.ProductId;
                    dbModel.QRCode = spDetProduct.QRCode;
                    // Group "G1" and point "P2" give "G1_P2".
                    dbModel.DisplayName = $"{group.Name}_{point.Name}";
                    dbModel.ProductGuid = productGuid;
                    dbModel.GroupGuid = groupGuid;
                    modelList.Add(dbModel);
                }
            }

            return modelList;
        }

        /// <summary>
        /// Copies Enable, Actual, Stand, TolUpper and TolLow for each of the five blocks, plus
        /// IsOK, ErrorMesg and DetTime. The identifying fields stay empty strings until the caller
        /// sets them.
        /// </summary>
        public static SpDetection_Model_DB ToModelDB(this SpDetectionPoint_Mult spDetectionPoint)
        {
            var detModelDB = new SpDetection_Model_DB();

            //基础测量数据
            detModelDB.Color_L_Enable = spDetectionPoint.Color_L.Enable;
            detModelDB.Color_L_Actual = spDetectionPoint.Color_L.Actual;
            detModelDB.Color_L_Stand = spDetectionPoint.Color_L.Stand;
            detModelDB.Color_L_TolUpper = spDetectionPoint.Color_L.TolUpper;
            detModelDB.Color_L_TolLow = spDetectionPoint.Color_L.TolLow;


            detModelDB.Color_A_Enable = spDetectionPoint.Color_A.Enable;
            detModelDB.Color_A_Actual = spDetectionPoint.Color_A.Actual;
            detModelDB.Color_A_Stand = spDetectionPoint.Color_A.Stand;
            detModelDB.Color_A_TolUpper = spDetectionPoint.Color_A.TolUpper;
            detModelDB.Color_A_TolLow = spDetectionPoint.Color_A.TolLow;


            detModelDB.Color_B_Enable = spDetectionPoint.Color_B.Enable;
            detModelDB.Color_B_Actual = spDetectionPoint.Color_B.Actual;
            detModelDB.Color_B_Stand = spDetectionPoint.Color_B.Stand;
            detModelDB.Color_B_TolUpper = spDetectionPoint.Color_B.TolUpper;
            detModelDB.Color_B_TolLow = spDetectionPoint.Color_B.TolLow;


            detModelDB.Color_DE94_Enable = spDetectionPoint.Color_DE94.Enable;
            detModelDB.Color_DE94_Actual = spDetectionPoint.Color_DE94.Actual;
            detModelDB.Color_DE94_Stand = spDetectionPoint.Color_DE94.Stand;
            detModelDB.Color_DE94_TolUpper = spDetectionPoint.Color_DE94.TolUpper;
            detModelDB.Color_DE94_TolLow = spDetectionPoint.Color_DE94.TolLow;

            // The input's Gloss block is stored under Color_Gloss_* names, the same names
            // SpDetModelDB_BLL reads back.
            detModelDB.Color_Gloss_Enable = spDetectionPoint.Gloss.Enable;
            detModelDB.Color_Gloss_Actual = spDetectionPoint.Gloss.Actual;
            detModelDB.Color_Gloss_Stand = spDetectionPoint.Gloss.Stand;
            detModelDB.Color_Gloss_TolUpper = spDetectionPoint.Gloss.TolUpper;
            detModelDB.Color_Gloss_TolLow = spDetectionPoint.Gloss.TolLow;

            //其他
            detModelDB.IsOK = spDetectionPoint.IsOK;
            detModelDB.ErrorMesg = spDetectionPoint.ErrorMesg;
            detModelDB.DetTime = spDetectionPoint.DetTime;

            return detModelDB;
        }

        /// <summary>
        /// Does the same copy as the point converter, but also takes ProductId and QRCode from the
        /// input and sets DisplayName to empty. ProductGuid and GroupGuid stay empty, so single
        /// rows are tied to no product or group identifier.
        /// </summary>
        public static SpDetection_Model_DB ToModelDB(this SpDetection_Single det_Single)
        {
            var detModelDB = new SpDetection_Model_DB();

            //基础测量数据
            detModelDB.ProductId = det_Single.ProductId;
            detModelDB.QRCode = det_Single.QRCode;
            detModelDB.DisplayName = string.Empty;

            detModelDB.Color_L_Enable = det_Single.Color_L.Enable;
            detModelDB.Color_L_Actual = det_Single.Color_L.Actual;
            detModelDB.Color_L_Stand = det_Single.Color_L.Stand;
            detModelDB.Color_L_TolUpper = det_Single.Color_L.TolUpper;
            detModelDB.Color_L_TolLow = det_Single.Color_L.TolLow;


            detModelDB.Color_A_Enable = det_Single.Color_A.Enable;
            detModelDB.Color_A_Actual = det_Single.Color_A.Actual;
            detModelDB.Color_A_Stand = det_Single.Color_A.Stand;
            detModelDB.Color_A_TolUpper = det_Single.Color_A.TolUpper;
            detModelDB.Color_A_TolLow = det_Single.Color_A.TolLow;


            detModelDB.Color_B_Enable = det_Single.Color_B.Enable;
            detModelDB.Color_B_Actual = det_Single.Color_B.Actual;
            detModelDB.Color_B_Stand = det_Single.Color_B.Stand;
            detModelDB.Color_B_TolUpper = det_Single.Color_B.TolUpper;
            detModelDB.Color_B_TolLow = det_Single.Color_B.TolLow;


            detModelDB.Color_DE94_Enable = det_Single.Color_DE94.Enable;
            detModelDB.Color_DE94_Actual = det_Single.Color_DE94.Actual;
            detModelDB.Color_DE94_Stand = det_Single.Color_DE94.Stand;
            detModelDB.Color_DE94_TolUpper = det_Single.Color_DE94.TolUpper;
            detModelDB.Color_DE94_TolLow = det_Single.Color_DE94.TolLow;

            detModelDB.Color_Gloss_Enable = det_Single.Gloss.Enable;
            detModelDB.Color_Gloss_Actual = det_Single.Gloss.Actual;
            detModelDB.Color_Gloss_Stand = det_Single.Gloss.Stand;
            detModelDB.Color_Gloss_TolUpper = det_Single.Gloss.TolUpper;
            detModelDB.Color_Gloss_TolLow = det_Single.Gloss.TolLow;

            //其他
            detModelDB.IsOK = det_Single.IsOK;
            detModelDB.ErrorMesg = det_Single.ErrorMesg;
            detModelDB.DetTime = det_Single.DetTime;

            return detModelDB;
        }
    }
}
