namespace GARLEZO.CALMERIX.SAD_RTM.Model
{
    /// <summary>
    /// 单项测量读数（L、a、b、DE94、光泽度共用）
    /// </summary>
    public class SpDetectionValue
    {
        /// <summary>
        /// 使能
        /// </summary>
        public bool Enable { get; set; } = true;
        /// <summary>
        /// 实际值
        /// </summary>
        public double Actual { get; set; } = 0;
        /// <summary>
        /// 标准值
        /// </summary>
        public double Stand { get; set; } = 0;
        /// <summary>
        /// 公差上界
        /// </summary>
        public double TolUpper { get; set; } = 0;
        /// <summary>
        /// 公差下界
        /// </summary>
        public double TolLow { get; set; } = 0;
    }
}
