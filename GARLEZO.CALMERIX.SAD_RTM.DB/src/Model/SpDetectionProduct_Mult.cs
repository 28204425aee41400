using System.Collections.Generic;

namespace GARLEZO.CALMERIX.SAD_RTM.Model
{
    /// <summary>
    /// 多点测量产品
    /// </summary>
    public class SpDetectionProduct_Mult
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
        /// 测量组列表
        /// </summary>
        public List<SpDetectionGroup_Mult> SpDetectionGroupList { get; set; } = new List<SpDetectionGroup_Mult>();
    }

    /// <summary>
    /// 测量组
    /// </summary>
    public class SpDetectionGroup_Mult
    {
        /// <summary>
        /// 组名称
        /// </summary>
        public string Name { get; set; } = string.Empty;
        /// <summary>
        /// 测量点列表
        /// </summary>
        public List<SpDetectionPoint_Mult> SpDetectionPointList { get; set; } = new List<SpDetectionPoint_Mult>();
    }
}
