namespace GARLEZO.CALMERIX.SAD_RTM.Model
{
    /// <summary>
    /// 单点测量
    /// </summary>
    public class SpDetection_Single : SpDetection_Base
    {
        /// <summary>
        /// 产品ID
        /// </summary>
        public string ProductId { get; set; } = string.Empty;
        /// <summary>
        /// 二维码
        /// </summary>
        public string QRCode { get; set; } = string.Empty;
    }
}
