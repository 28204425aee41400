namespace GARLEZO.CALMERIX.SAD_RTM.Common
{
    /// <summary>
    /// 导出Excel的格式
    /// </summary>
    public enum EOutputToExcelModel
    {
        /// <summary>
        /// 标准格式
        /// </summary>
        Stand = 0,
        /// <summary>
        /// IXMETIX格式
        /// </summary>
        IXMETIX = 1
    }
}
