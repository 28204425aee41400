using GARLEZO.CALMERIX.SAD_RTM.DB.SQLite;
using GARLEZO.CALMERIX.SAD_RTM.GlobalHelper;
using System;

namespace GARLEZO.CALMERIX.SAD_RTM.DB
{
    /// <summary>
    /// 单个测量点数据模型
    /// </summary>
    public class SpDetection_Model_DB
    {
        /// <summary>
        /// 产品ID
        /// </summary>
        public string ProductId { get; set; } = string.Empty;
        /// <summary>
        /// 二维码
        /// </summary>
        public string QRCode { get; set; } = string.Empty;

        /// <summary>
        /// 名称
        /// </summary>
        public string DisplayName { get; set; } = string.Empty;

        #region 分组信息
        /// <summary>
        /// 产品组Guid
        /// </summary>
        public string ProductGuid { get; set; } = string.Empty;
        /// <summary>
        /// 组组Guid
        /// </summary>
        public string GroupGuid { get; set; } = string.Empty;
        #endregion

        #region 颜色测量数据
        /// <summary>
        /// L色差——使能
        /// </summary>
        public bool Color_L_Enable { get; set; } = true;
        /// <summary>
        /// L色差——实际值
        /// </summary>
        public double Color_L_Actual { get; set; } = 0;
        /// <summary>
        /// L色差——标准值
        /// </summary>
        public double Color_L_Stand { get; set; } = 0;
        /// <summary>
        /// L色差——公差上界
        /// </summary>
        public double Color_L_TolUpper { get; set; } = 0;
        /// <summary>
        /// L色差——公差下界
        /// </summary>
        public double Color_L_TolLow { get; set; } = 0;
        /// <summary>
        /// L色差——差值
        /// </summary>
        public double Color_L_Del => Math.Abs(Color_L_Actual - Color_L_Stand);
        /// <summary>
        /// A色差——使能
        /// </summary>
        public bool Color_A_Enable { get; set; } = true;
        /// <summary>
        /// A色差——实际值
        /// </summary>
        public double Color_A_Actual { get; set; } = 0;
        /// <summary>
        /// A色差——标准值
        /// </summary>
        public double Color_A_Stand { get; set; } = 0;
        /// <summary>
        /// A色差——公差上界
        /// </summary>
        public double Color_A_TolUpper { get; set; } = 0;
        /// <summary>
        /// A色差——公差下界
        /// </summary>
        public double Color_A_TolLow { get; set; } = 0;
        /// <summary>
        /// A色差——差值
        /// </summary>
        public double Color_A_Del => Math.Abs(Color_A_Actual - Color_A_Stand);

        /// <summary>
        /// B色差——使能
        /// </summary>
        public bool Color_B_Enable { get; set; } = true;
        /// <summary>
        /// B色差——实际值
        /// </summary>
        public double Color_B_Actual { get; set; } = 0;
        /// <summary>
        /// B色差——标准值
        /// </summary>
        public double Color_B_Stand { get; set; } = 0;
        /// <summary>
        /// B色差——公差上界
        /// </summary>
        public double Color_B_TolUpper { get; set; } = 0;
        /// <summary>
        /// B色差——公差下界
        /// </summary>
        public double Color_B_TolLow { get; set; } = 0;
        /// <summary>
        /// B色差——差值
        /// </summary>
        public double Color_B_Del => Math.Abs(Color_B_Actual - Color_B_Stand);

        /// <summary>
        /// 综合色差——使能
        /// </summary>
        public bool Color_DE94_Enable { get; set; } = true;
        /// <summary>
        /// 综合色差——实际值
        /// </summary>
        public double Color_DE94_Actual { get; set; } = 0;
        /// <summary>
        /// 综合色差——标准值
        /// </summary>
        public double Color_DE94_Stand { get; set; } = 0;
        /// <summary>
        /// 综合色差——公差上界
        /// </summary>
        public double Color_DE94_TolUpper { get; set; } = 0;
        /// <summary>
        /// 综合色差——公差下界
        /// </summary>
        public double Color_DE94_TolLow { get; set; } = 0;
        /// <summary>
        /// 综合色差——差值
        /// </summary>
        public double Color_DE94_Del => Math.Abs(Color_DE94_Actual - Color_DE94_Stand);
        #endregion

        #region 光泽度测量数据
        /// <summary>
        /// 光泽度——是否进行了测量
        /// </summary>
        public bool Color_Gloss_Enable { get; set; } = true;
        /// <summary>
        /// 光泽度——实际值
        /// </summary>
        public double Color_Gloss_Actual { get; set; } = 0;
        /// <summary>
        /// 光泽度——标准值
        /// </summary>
        public double Color_Gloss_Stand { get; set; } = 0;
        /// <summary>
        /// 光泽度——公差上界
        /// </summary>
        public double Color_Gloss_TolUpper { get; set; } = 0;
        /// <summary>
        /// 光泽度——公差下界
        /// </summary>
        public double Color_Gloss_TolLow { get; set; } = 0;
        /// <summary>
        /// 光泽度——差值
        /// </summary>
        public double Color_Gloss_Del => Math.Abs(Color_Gloss_Actual - Color_Gloss_Stand);
        #endregion

        #region 其他
        /// <summary>
        /// 是否良品
        /// </summary>
        public bool IsOK { get; set; } = true;
        /// <summary>
        /// 错误描述
        /// </summary>
        public string ErrorMesg { get; set; } = string.Empty;
        /// <summary>
        /// 检测时间
        /// </summary>
        public DateTime DetTime { get; set; } = DateTime.MinValue;
        #endregion
    }
}
