namespace GARLEZO.CALMERIX.SAD_RTM.Common.Const
{
    /// <summary>
    /// 导出Excel的列标题
    /// </summary>
    public static class ExcelConst
    {
        /// <summary>
        /// 标准格式的列标题（20列）
        /// </summary>
        public static readonly string[] G_ExcelHeader_Stand =
        {
            "ProductId", "检测时间", "条码",
            "检测标准L*", "检测数据L*", "色差L*",
            "检测标准a*", "检测数据a*", "色差a*",
            "检测标准b*", "检测数据b*", "色差b*",
            "检测标准 色差De94", "检测实际值 色差De94", "色差De94",
            "光泽度 标准", "光泽度 实际", "光泽度 色差",
            "不合格原因", "检测判定"
        };

        /// <summary>
        /// IXMETIX格式的列标题（19列）
        /// </summary>
        public static readonly string[] G_ExcelHeader_IXMETIX =
        {
            "ProductId", "检测时间", "条码",
            "检测标准L*", "检测标准a*", "检测标准b*",
            "检测数据L*", "检测数据a*", "检测数据b*",
            "色差L*", "色差a*", "色差b*", "色差*", "色差De94",
            "光泽度 标准", "光泽度 实际", "光泽度 色差",
            "不合格原因", "检测判定"
        };
    }
}
