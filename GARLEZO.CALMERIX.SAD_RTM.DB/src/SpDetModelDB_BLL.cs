/*
 * Business layer for measurement rows. Add, AddRange, Delete, GetModelProductionCount and
 * CheckDBExist are forwarded to the SQLite data-access object, and Add also writes a debug trace
 * first. The range and product queries build a WHERE fragment ending in ORDER BY DetTime and pass
 * it to GetList. The range bounds are formatted as yyyy-MM-dd HH:mm:ss and are inclusive, and
 * single quotes in the product id are doubled. Every list result is read from Tables[0] of the
 * returned DataSet and mapped row by row by column name. DBManager calls CheckDBExist through this
 * class before publishing its single instance.
 */
using GARLEZO.CALMERIX.SAD_RTM.DB.SQLite;
using GARLEZO.CALMERIX.SAD_RTM.GlobalHelper;
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;

namespace GARLEZO.CALMERIX.SAD_RTM.DB
{
    /// <summary>
    /// 测量参数业务逻辑接口
    /// </summary>
    public class SpDetModelDB_BLL
    {
        /// <summary>
        /// The data-access object is fixed to the SQLite implementation, and each instance of this
        /// class gets its own.
        /// </summary>
        private readonly ISpDetModelDB_DAL _dal = new SpDetModelDB_DAL_SQLite();

        /// <summary>
        /// 检查数据库测量数据是否存在
        /// </summary>
        public void CheckDBExist() => _dal.CheckDBExist();

        /// <summary>
        /// 增加单个数据
        /// </summary>
        /// <param name="model">数据模型</param>
        /// <returns></returns>
        public bool Add(SpDetection_Model_DB model)
        {
            // The trace is written before the insert, so it appears even when the insert fails.
            CommonHelper.ToDebugView($"SKX_SAD 测量结果入库，产品ID：{model.QRCode}");
            return _dal.Add(model);
        }

        /// <summary>
        /// 增加多个数据
        /// </summary>
        /// <param name="modelList">数据模型列表</param>
        /// <returns></returns>
        public bool AddRange(List<SpDetection_Model_DB> modelList) => _dal.AddRange(modelList);

        /// <summary>
        /// 删除数据
        /// </summary>
        /// <param name="productId">产品ID</param>
        /// <returns></returns>
        public bool Delete(string productId) => _dal.Delete(productId);

        /// <summary>
        /// 查询产品ID数量
        /// </summary>
        /// <param name="productId">产品ID</param>
        /// <param name="startTime">起始时间</param>
        /// <param name="endTime">终止时间</param>
        /// <returns></returns>
        public int GetModelProductionCount(string productId, DateTime startTime, DateTime endTime)
            => _dal.GetModelProductionCount(productId, startTime, endTime);

        /// <summary>
        /// 获取托盘信息列表(根据创建日期)
        /// </summary>
        /// <param name="startTime">起始时间</param>
        /// <param name="endTime">结束时间</param>
        /// <returns></returns>
        public List<SpDetection_Model_DB> GetModelListByTraysCreateTime(DateTime startTime, DateTime endTime)
        {
            //构造查询语句
            string stringSQL = string.Format(" DetTime >= '{0}' AND DetTime <= '{1}' ORDER BY DetTime",
                startTime.ToString("yyyy-MM-dd HH:mm:ss"), endTime.ToString("yyyy-MM-dd HH:mm:ss"));

            //执行查询
            DataSet dataSet = _dal.GetList(stringSQL);

            //转换返回
            return DataTableToList(dataSet.Tables[0]);
        }


        /// <summary>
        /// 查询产品列表信息
        /// </summary>
        /// <param name="productId">产品ID</param>
        public List<SpDetection_Model_DB> GetModelListByProductId(string productId)
        {
            //构造查询语句
            string stringSQL = string.Format(" ProductId = '{0}' ORDER BY DetTime", productId?.Replace("'", "''"));

            //执行查询
            DataSet dataSet = _dal.GetList(stringSQL);

            //转换返回
            return DataTableToList(dataSet.Tables[0]);
        }

        /// <summary>
        /// 查询最近生产的数据
        /// </summary>
        /// <param name="limitCount">限制数量</param>
        /// <returns></returns>
        public List<SpDetection_Model_DB> GetListByRecentProduction(int limitCount) => DataTableToList(_dal.GetList(limitCount).Tables[0]);

        //将DataTable数据源转换为数据模型对象
        private List<SpDetection_Model_DB> DataTableToList(DataTable dt)
        {
            // Maps rows in table order, so the ORDER BY in the query decides the list order. An
            // empty table gives an empty list, never null.
            List<SpDetection_Model_DB> modelList = new List<SpDetection_Model_DB>();
            int rowsCount = dt.Rows.Count;

            if (rowsCount > 0)
            {
                for (int n = 0; n < rowsCount; n++) modelList.Add(DataRowToModel_SpDetection(dt.Rows[n]));
            }

            return modelList;
        }

        //回查数据行类
        private SpDetection_Model_DB DataRowToModel_SpDetection(DataRow row)
        {
            var spModel = new SpDetection_Model_DB();
            // A null row gives a model with all defaults: empty strings, Enable and IsOK true,
            // zero values and DateTime.MinValue.
            if (row != null)
            {
                //基础数据
                spModel.ProductId = DataRowHelper.GetString(row, "ProductId");
                // Columns are read by name, so these names must match the stored table. The *_Del
                // properties are computed and have no column.
                spModel.QRCode = DataRowHelper.GetString(row, "QRCode");
                spModel.DisplayName = DataRowHelper.GetString(row, "DisplayName");
                spModel.ProductGuid = DataRowHelper.GetString(row, "ProductGuid");
                spModel.GroupGuid = DataRowHelper.GetString(row, "GroupGuid");

                //L颜色数据
                spModel.Color_L_Enable = DataRowHelper.GetBool(row, "Color_L_Enable");
                // Color_L_Del is derived from these two values as |Actual - Stand|: Actual 52.3
                // and Stand 50.0 give 2.3.
                spModel.Color_L_Actual = DataRowHelper.GetDouble(row, "Color_L_Actual");
                spModel.Color_L_Stand = DataRowHelper.GetDouble(row, "Color_L_Stand");
                spModel.Color_L_TolUpper = DataRowHelper.GetDouble(row, "Color_L_TolUpper");
                spModel.Color_L_TolLow = DataRowHelper.GetDouble(row, "Color_L_TolLow");

                //A颜色数据
                spModel.Color_A_Enable = DataRowHelper.GetBool(row, "Color_A_Enable");
                spModel.Color_A_Actual = DataRowHelper.GetDouble(row, "Color_A_Actual");
                spModel.Color_A_Stand = DataRowHelper.GetDouble(row, "Color_A_Stand");
                spModel.Color_A_TolUpper = DataRowHelper.GetDouble(row, "Color_A_TolUpper");
                spModel.Color_A_TolLow = DataRowHelper.GetDouble(row, "Color_A_TolLow");

                //B颜色数据
                spModel.Color_B_Enable = DataRowHelper.GetBool(row, "Color_B_Enable");
                spModel.Color_B_Actual = DataRowHelper.GetDouble(row, "Color_B_Actual");
                spModel.Color_B_Stand = DataRowHelper.GetDouble(row, "Color_B_Stand");
                spModel.Color_B_TolUpper = DataRowHelper.GetDouble(row, "Color_B_TolUpper");
                spModel.Color_B_TolLow = DataRowHelper.GetDouble(row, "Color_B_TolLow");

                //DE94颜色数据
                spModel.Color_DE94_Enable = DataRowHelper.GetBool(row, "Color_DE94_Enable");
                spModel.Color_DE94_Actual = DataRowHelper.GetDouble(row, "Color_DE94_Actual");
                spModel.Color_DE94_Stand = DataRowHelper.GetDouble(row, "Color_DE94_Stand");
                spModel.Color_DE94_TolUpper = DataRowHelper.GetDouble(row, "Color_DE94_TolUpper");
                spModel.Color_DE94_TolLow = DataRowHelper.GetDouble(row, "Color_DE94_TolLow");

                //光泽度数据
                spModel.Color_Gloss_Enable = DataRowHelper.GetBool(row, "Color_Gloss_Enable");
                // Gloss uses the Color_Gloss_* names that CommonDBHelper writes.
                spModel.Color_Gloss_Actual = DataRowHelper.GetDouble(row, "Color_Gloss_Actual");
                spModel.Color_Gloss_Stand = DataRowHelper.GetDouble(row, "Color_Gloss_Stand");
                spModel.Color_Gloss_TolUpper = DataRowHelper.GetDouble(row, "Color_Gloss_TolUpper");
                spModel.Color_Gloss_TolLow = DataRowHelper.GetDouble(row, "Color_Gloss_TolLow");

                //其他
                spModel.IsOK = DataRowHelper.GetBool(row, "IsOK");
                spModel.ErrorMesg = DataRowHelper.GetString(row, "ErrorMesg");
                // The date-range query compares this column against text bounds in yyyy-MM-dd
                // HH:mm:ss form.
                spModel.DetTime = DataRowHelper.GetDateTime(row, "DetTime");
            }

            return spModel;
        }
    }
}
