namespace GARLEZO.CALMERIX.SAD_RTM.Model
{
    /// <summary>
    /// 多点测量中的单个测量点
    /// </summary>
    public class SpDetectionPoint_Mult : SpDetection_Base
    {
        /// <summary>
        /// 测量点名称
        /// </summary>
        public string Name { get; set; } = string.Empty;
    }
}
