using System;
using System.Data;

namespace GARLEZO.CALMERIX.SAD_RTM.GlobalHelper
{
    /// <summary>
    /// 数据行取值帮助类：列不存在或为DBNull时返回类型默认值
    /// </summary>
    public static class DataRowHelper
    {
        /// <summary>
        /// 读取字符串，缺省为string.Empty
        /// </summary>
        public static string GetString(DataRow row, string columnName)
            => HasValue(row, columnName) ? Convert.ToString(row[columnName]) : string.Empty;

        /// <summary>
        /// 读取布尔值，缺省为false
        /// </summary>
        public static bool GetBool(DataRow row, string columnName)
            => HasValue(row, columnName) && Convert.ToBoolean(row[columnName]);

        /// <summary>
        /// 读取浮点数，缺省为0
        /// </summary>
        public static double GetDouble(DataRow row, string columnName)
            => HasValue(row, columnName) ? Convert.ToDouble(row[columnName]) : 0;

        /// <summary>
        /// 读取时间，缺省为DateTime.MinValue
        /// </summary>
        public static DateTime GetDateTime(DataRow row, string columnName)
            => HasValue(row, columnName) ? Convert.ToDateTime(row[columnName]) : DateTime.MinValue;

        //列存在且值不为DBNull
        private static bool HasValue(DataRow row, string columnName)
            => row.Table.Columns.Contains(columnName) && !row.IsNull(columnName);
    }
}
