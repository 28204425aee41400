using System;

namespace GARLEZO.CALMERIX.SAD_RTM.Model
{
    /// <summary>
    /// 测量读数与判定（测量点与单点测量共用）
    /// </summary>
    public abstract class SpDetection_Base
    {
        #region 测量数据
        /// <summary>
        /// L读数
        /// </summary>
        public SpDetectionValue Color_L { get; set; } = new SpDetectionValue();
        /// <summary>
        /// a读数
        /// </summary>
        public SpDetectionValue Color_A { get; set; } = new SpDetectionValue();
        /// <summary>
        /// b读数
        /// </summary>
        public SpDetectionValue Color_B { get; set; } = new SpDetectionValue();
        /// <summary>
        /// 综合色差DE94读数
        /// </summary>
        public SpDetectionValue Color_DE94 { get; set; } = new SpDetectionValue();
        /// <summary>
        /// 光泽度读数
        /// </summary>
        public SpDetectionValue Gloss { get; set; } = new SpDetectionValue();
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
