/*
 * Stores detection records in one SQLite table through the static DbHelperSQLite helper.
 * CheckDBExist belongs before the other calls, because every other method queries
 * SpDetection_Model_DB_TB and expects it to exist; it creates the database file and the table only
 * when the table is missing. Inserts build parameterized SQL in GetAddSQLTuple. The insert and
 * both list queries share the column list in fieldTB, so its order sets the column layout of every
 * returned DataSet. Queries return either a scalar count or a DataSet.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Text;
namespace GARLEZO.CALMERIX.SAD_RTM.DB.SQLite
{
    public class SpDetModelDB_DAL_SQLite : ISpDetModelDB_DAL
    {
        #region 数据库操作，初始化，查询，新建表格等
        /// <summary>
        /// Skips creation when the table is already present, so calling this at every start-up
        /// keeps existing rows.
        /// </summary>
        public void CheckDBExist()
        {
            if (!IsExistTable())
            {
                CreateDataBase();
            }
        }
        private bool IsExistTable()
        {
            // sqlite_master lists the schema objects in the database, so the count is 1 when the
            // table exists and 0 when it does not.
            string sqlStr = "SELECT count(*) as TB_Count from sqlite_master where type='table' and name='SpDetection_Model_DB_TB'";
            DataSet ds = DbHelperSQLite.Query(sqlStr);

            if (ds.Tables.Count > 0)
            {
                DataTable dt = ds.Tables[0];
                if (dt.Rows.Count > 0)
                {
                    // The count is compared as trimmed text, so only exactly "1" counts as
                    // existing; a missing table set, no rows or "0" all fall through to false.
                    if (dt.Rows[0]["TB_Count"].ToString().Trim() == "1")
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        private void CreateDataBase()
        {
            // The file is created only when absent, so an existing database file holding other
            // tables is left untouched and only the table is added.
            if (!File.Exists(DbHelperSQLite.G_FilePath))
                SQLiteConnection.CreateFile(DbHelperSQLite.G_FilePath);

            // Id autoincrements, and GetList(int) uses it as insertion order. CreateTime defaults
            // to the local time of insertion, which is why the insert leaves it out. Each of the
            // five measurements has an Enable flag plus actual, standard and two tolerance values,
            // and those values may be NULL.
            string createTB = @"CREATE TABLE SpDetection_Model_DB_TB ([Id] integer PRIMARY KEY autoincrement,
                                                                                    [ProductId] varchar(50) NOT NULL,
                                                                                    [QRCode] varchar(50) NOT NULL,
                                                                                    [DisplayName] varchar(50) NOT NULL,
                                                                                    [ProductGuid] varchar(50) NOT NULL,
                                                                                    [GroupGuid] varchar(50) NOT NULL,
                                                                                    [Color_L_Enable] boolean NOT NULL, 
                                                                                    [Color_L_Actual] double DEFAULT NULL,
                                                                                    [Color_L_Stand] double DEFAULT NULL,
                                                                                    [Color_L_TolUpper] double DEFAULT NULL,
                                                                                    [Color_L_TolLow] double DEFAULT NULL,
                                                                                    [Color_A_Enable] boolean NOT NULL, 
                                                                                    [Color_A_Actual] double DEFAULT NULL,
                                                                                    [Color_A_Stand] double DEFAULT NULL,
                                                                                    [Color_A_TolUpper] double DEFAULT NULL,
                                                                                    [Color_A_TolLow] double DEFAULT NULL,
                                                                                    [Color_B_Enable] boolean NOT NULL, 
                                                                                    [Color_B_Actual] double DEFAULT NULL,
                                                                                    [Color_B_Stand] double DEFAULT NULL,
                                                                                    [Color_B_TolUpper] double DEFAULT NULL,
                                                                                    [Color_B_TolLow] double DEFAULT NULL,
                                                                                    [Color_DE94_Enable] boolean NOT NULL, 
                                                                                    [Color_DE94_Actual] double DEFAULT NULL,
                                                                                    [Color_DE94_Stand] double DEFAULT NULL,
                                                                                    [Color_DE94_TolUpper] double DEFAULT NULL,
                                                                                    [Color_DE94_TolLow] double DEFAULT NULL,
                                                                                    [Color_Gloss_Enable] boolean NOT NULL, 
                                                                                    [Color_Gloss_Actual] double DEFAULT NULL,
                                                                                    [Color_Gloss_Stand] double DEFAULT NULL,
                                                                                    [Color_Gloss_TolUpper] double DEFAULT NULL,
                                                                                    [Color_Gloss_TolLow] double DEFAULT NULL,
                                                                                    [IsOK] boolean NOT NULL, 
                                                                                    [ErrorMesg] varchar(50) NOT NULL,
                                                                                    [DetTime] DateTime DEFAULT NULL,
                                                                                    [CreateTime] TIMESTAMP default (datetime('now', 'localtime')));";
            DbHelperSQLite.ExecuteSql(createTB);
        }
        #endregion

        #region 插入数据
        /// <summary>
        /// Returns the insert statement and its parameters as a pair, so Add can hand both to
        /// ExecuteSql. The statement lists the 33 columns from fieldTB: five text fields, five
        /// groups of five measurement fields, then IsOK, ErrorMesg and DetTime.
        /// </summary>
        private Tuple<string, SQLiteParameter[]> GetAddSQLTuple(SpDetection_Model_DB model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append($"insert into SpDetection_Model_DB_TB({fieldTB}) values (");
            // Columns and values in an INSERT pair up by position, so these placeholders must stay
            // in the same order as the column names in fieldTB. Adding a column means editing this
            // list, fieldTB and the parameter array together.
            strSql.Append(@"@ProductId, @QRCode, @DisplayName, @ProductGuid, @GroupGuid, 
                                    @Color_L_Enable, @Color_L_Actual, @Color_L_Stand, @Color_L_TolUpper, @Color_L_TolLow, 
                                    @Color_A_Enable, @Color_A_Actual, @Color_A_Stand, @Color_A_TolUpper, @Color_A_TolLow, 
                                    @Color_B_Enable, @Color_B_Actual, @Color_B_Stand, @Color_B_TolUpper, @Color_B_TolLow, 
                                    @Color_DE94_Enable, @Color_DE94_Actual, @Color_DE94_Stand, @Color_DE94_TolUpper, @Color_DE94_TolLow, 
                                    @Color_Gloss_Enable, @Color_Gloss_Actual, @Color_Gloss_Stand, @Color_Gloss_TolUpper, @Color_Gloss_TolLow, 
                                    @IsOK, @ErrorMesg, @DetTime)");
            // Parameters bind by name to the placeholders above, so the order of this array does
            // not matter, but every placeholder needs an entry with a matching name.
            SQLiteParameter[] sqlPara = new SQLiteParameter[]{
            new SQLiteParameter("@ProductId", DbType.String,50){ Value = model.ProductId},
                    new SQLiteParameter("@QRCode", DbType.String,50){ Value = model.QRCode },
                    new SQLiteParameter("@DisplayName", DbType.String,50){ Value = model.DisplayName},
                    new SQLiteParameter("@ProductGuid", DbType.String,50){ Value = model.ProductGuid},
                    new SQLiteParameter("@GroupGuid", DbType.String,50){ Value = model.GroupGuid},
                                    
                    new SQLiteParameter("@Color_L_Enable", DbType.Boolean){ Value = model.Color_L_Enable },
                    new SQLiteParameter("@Color_L_Actual", DbType.Double,11){ Value = model.Color_L_Actual },
                    new SQLiteParameter("@Color_L_Stand", DbType.Double,11){ Value = model.Color_L_Stand },
                    new SQLiteParameter("@Color_L_TolUpper", DbType.Double,11 ){ Value = model.Color_L_TolUpper },
                    new SQLiteParameter("@Color_L_TolLow", DbType.Double,11 ){ Value = model.Color_L_TolLow },
                                    
                    new SQLiteParameter("@Color_A_Enable", DbType.Boolean ){ Value = model.Color_A_Enable },
                    new SQLiteParameter("@Color_A_Actual", DbType.Double,11){ Value = model.Color_A_Actual },
                    new SQLiteParameter("@Color_A_Stand", DbType.Double,11 ){ Value = model.Color_A_Stand },
                    new SQLiteParameter("@Color_A_TolUpper", DbType.Double,11 ){ Value = model.Color_A_TolUpper },
                    new SQLiteParameter("@Color_A_TolLow", DbType.Double,11){ Value = model.Color_A_TolLow },
                                    
                    new SQLiteParameter("@Color_B_Enable", DbType.Boolean ){ Value = model.Color_B_Enable },
                    new SQLiteParameter("@Color_B_Actual", DbType.Double,11 ){ Value = model.Color_B_Actual },
                    new SQLiteParameter("@Color_B_Stand", DbType.Double,11){ Value = model.Color_B_Stand },
                    new SQLiteParameter("@Color_B_TolUpper", DbType.Double,11 ){ Value = model.Color_B_TolUpper },
                    new SQLiteParameter("@Color_B_TolLow", DbType.Double,11 ){ Value = model.Color_B_TolLow },
                                    
                    new SQLiteParameter("@Color_DE94_Enable", DbType.Boolean ){ Value = model.Color_DE94_Enable },
                    new SQLiteParameter("@Color_DE94_Actual", DbType.Double,11 ){ Value = model.Color_DE94_Actual},
                    new SQLiteParameter("@Color_DE94_Stand", DbType.Double,11){ Value = model.Color_DE94_Stand},
                    new SQLiteParameter("@Color_DE94_TolUpper", DbType.Double,11){ Value = model.Color_DE94_TolUpper },
                    new SQLiteParameter("@Color_DE94_TolLow", DbType.Double,11){ Value = model.Color_DE94_TolLow },
                                    
                    new SQLiteParameter("@Color_Gloss_Enable", DbType.Boolean ){ Value = model.Color_Gloss_Enable },
                    new SQLiteParameter("@Color_Gloss_Actual", DbType.Double,11 ){ Value = model.Color_Gloss_Actual},
                    new SQLiteParameter("@Color_Gloss_Stand", DbType.Double,11){ Value = model.Color_Gloss_Stand },
                    new SQLiteParameter("@Color_Gloss_TolUpper", DbType.Double,11){ Value = model.Color_Gloss_TolUpper},
                    new SQLiteParameter("@Color_Gloss_TolLow", DbType.Double,11 ){ Value = model.Color_Gloss_TolLow },
                                    
                    new SQLiteParameter("@IsOK", DbType.Boolean ){ Value = model.IsOK },
                    new SQLiteParameter("@ErrorMesg", DbType.String,50 ){ Value = model.ErrorMesg },
                    new SQLiteParameter("@DetTime", DbType.DateTime,11 ){ Value = model.DetTime },
            };
            return new Tuple<string, SQLiteParameter[]>(strSql.ToString(), sqlPara);
        }
        /// <summary>
        /// Succeeds only when exactly one row is reported as affected, which is what a single-row
        /// insert yields.
        /// </summary>
        public bool Add(SpDetection_Model_DB model)
        {
            Tuple<string, SQLiteParameter[]> tuple = GetAddSQLTuple(model);
            return DbHelperSQLite.ExecuteSql(tuple.Item1, tuple.Item2) == 1;
        }
        /// <summary>
        /// Inserts each model through Add in list order, one statement per record. The result of
        /// each Add is not examined, so true only means the loop finished; an exception thrown by
        /// any Add leaves the loop, and that record and the ones after it are not inserted by this
        /// call.
        /// </summary>
        public bool AddRange(List<SpDetection_Model_DB> modelList)
        {
            modelList.ForEach(f => Add(f));
            return true;
        }
        #endregion

        #region 删除数据
        /// <summary>
        /// Removes every row with that ProductId, not just one. It returns true when at least one
        /// row was deleted and false when none matched.
        /// </summary>
        public bool Delete(string productId)
        {
            string strSql = "delete from SpDetection_Model_DB_TB where ProductId = @ProductId";
            return DbHelperSQLite.ExecuteSql(strSql, new SQLiteParameter[] { new SQLiteParameter("@ProductId", DbType.String, 50) { Value = productId } }) > 0;
        }
        #endregion

        #region 查询
        /// <summary>
        /// Counts the rows for one product whose DetTime lies in the window, with both ends
        /// included. The bounds are written into the SQL as "yyyy-MM-dd HH:mm:ss" text, so the test
        /// compares text and matches chronological order only when DetTime is stored in the same
        /// pattern.
        /// </summary>
        public int GetModelProductionCount(string productId, DateTime startTime, DateTime endTime)
        {
            string strSql = $"Select count(*) from SpDetection_Model_DB_TB where ProductId = @ProductId AND DetTime >= '{startTime.ToString("yyyy-MM-dd HH:mm:ss")}' AND DetTime <= '{endTime.ToString("yyyy-MM-dd HH:mm:ss")}' ORDER BY DetTime";
            object count = DbHelperSQLite.GetSingle(strSql, new SQLiteParameter[] { new SQLiteParameter("@ProductId", DbType.String, 50) { Value = productId } });
            // Convert.ToInt32 turns a null scalar into 0 and converts the 64-bit count SQLite
            // returns into an int.
            return Convert.ToInt32(count);
        }
        /// <summary>
        /// The caller passes a condition without the word "where", and it is added as raw SQL text.
        /// An empty or all-whitespace condition returns every row, and a null argument throws at
        /// Trim. CreateTime is selected after the fieldTB columns, so it is the last column of the
        /// result.
        /// </summary>
        public DataSet GetList(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append($"select {fieldTB},CreateTime ");

            strSql.Append(" FROM SpDetection_Model_DB_TB ");
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            return DbHelperSQLite.Query(strSql.ToString());
        }
        #endregion
        /// <summary>
        /// The inner query takes the limitCount rows with the highest Id, which are the most
        /// recently inserted, and the outer query reorders them by DetTime ascending. With Ids 1 to
        /// 10 and limitCount 3, rows 10, 9 and 8 are chosen and returned in detection-time order. A
        /// negative limit means no limit in SQLite, so every row is returned.
        /// </summary>
        public DataSet GetList(int limitCount)
        {
            return DbHelperSQLite.Query(string.Format("select {0},CreateTime from (select * from SpDetection_Model_DB_TB order by Id DESC limit {1}) ORDER BY DetTime", fieldTB, limitCount));
        }
        /// <summary>
        /// Column list shared by the insert and both list queries, without Id and CreateTime. Its
        /// order is the column order of every DataSet this class returns, and it must match the
        /// placeholder order in GetAddSQLTuple.
        /// </summary>
        string fieldTB = @"ProductId, QRCode, DisplayName, ProductGuid, GroupGuid, 
                                    Color_L_Enable, Color_L_Actual, Color_L_Stand, Color_L_TolUpper, Color_L_TolLow, 
                                    Color_A_Enable, Color_A_Actual, Color_A_Stand, Color_A_TolUpper, Color_A_TolLow, 
                                    Color_B_Enable, Color_B_Actual, Color_B_Stand, Color_B_TolUpper, Color_B_TolLow, 
                                    Color_DE94_Enable, Color_DE94_Actual, Color_DE94_Stand, Color_DE94_TolUpper, Color_DE94_TolLow, 
                                    Color_Gloss_Enable, Color_Gloss_Actual, Color_Gloss_Stand, Color_Gloss_TolUpper, Color_Gloss_TolLow, 
                                    IsOK, ErrorMesg, DetTime";
    }

}
