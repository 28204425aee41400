using System;
using System.ComponentModel;
using System.Reflection;

namespace GARLEZO.CALMERIX.SAD_RTM.License
{
    /// <summary>
    /// 系统使用证书与注册信息
    /// </summary>
    [Serializable]
    [Obfuscation(Exclude = true)]
    public class LicenseHelper
    {
        #region 属性
        /// <summary>
        /// 系统授权证书
        /// </summary>
        public const string G_VMS_Lisense = "SAD_RTM_Lisense.data";
        /// <summary>
        /// 系统注册信息
        /// </summary>
        public const string G_VMS_Registered = "SAD_RTM_Registered.data";

        /// <summary>
        /// 解决方案名称
        /// </summary>
        public string SolutionName { get; set; } = "GARLEZO.CALMERIX.SAD_RTM";

        /// <summary>
        /// 系统ID
        /// </summary>
        public string Id { get; set; } = String.Empty;

        /// <summary>
        /// 有效时间
        /// </summary>
        public DateTime EffectiveTime { get; set; } = DateTime.MinValue;

        /// <summary>
        /// 生成时间
        /// </summary>
        public DateTime BuildTime { get; set; } = DateTime.Now;

        /// <summary>
        /// 授权模式
        /// 0：不授权
        /// 1：永久授权
        /// 2：试用
        /// </summary>
        public EAuthorModel AuthorModel { get; set; } = EAuthorModel.None;
        #endregion

        #region 重构父类方法
        /// <summary>
        /// 重构父类ToString方法
        /// </summary>
        public override string ToString()
        {
            // Each mode decides which dates appear: None shows no dates, Forever shows only
            // BuildTime, and TryOut shows BuildTime and EffectiveTime. A Forever license never
            // shows EffectiveTime, so its default of DateTime.MinValue is never printed.
            if (AuthorModel == EAuthorModel.None)
                return "不授权";
            else if (AuthorModel == EAuthorModel.Forever)
                return $"永久授权 生成日期：{BuildTime:yyyy-MM-dd}";
            else if (AuthorModel == EAuthorModel.TryOut)
                return $"试用权限 生成日期：{BuildTime:yyyy-MM-dd}， 有效期至：{EffectiveTime:yyyy-MM-dd}";
            // Reached only when AuthorModel holds a value outside the three named members, such as
            // a cast integer 3; the summary is then empty instead of a mode label.
            return string.Empty;
        }
        #endregion
    }

    /// <summary>
    /// 授权模式
    /// </summary>
    public enum EAuthorModel
    {
        /// <summary>
        /// 不授权
        /// </summary>
        None = 0,
        /// <summary>
        /// 永久授权
        /// </summary>
        Forever = 1,
        /// <summary>
        /// 试用授权
        /// </summary>
        TryOut = 2
    }

    /// <summary>
    /// 系统注册信息
    /// </summary>
    [Serializable]
    [Obfuscation(Exclude = true)]
    public class RegisteredInfo
    {
        #region 属性
        /// <summary>
        /// 解决方案名称
        /// </summary>
        public string SolutionName { get; set; } = string.Empty;

        /// <summary>
        /// 系统ID
        /// </summary>
        public string Id { get; set; } = string.Empty;

        /// <summary>
        /// 是否是已注册
        /// </summary>
        public bool IsRegistered { get; set; } = false;
        #endregion

        #region 重构父类方法
        /// <summary>
        /// 重构父类ToString方法
        /// </summary>
        public override string ToString()
        {
            // The bool is formatted with the current culture's Boolean text, so the output reads
            // like "Id:abc，已注册：True". An unset record prints an empty Id, because Id defaults to
            // string.Empty.
            return string.Format("Id:{0}，已注册：{1}", Id, IsRegistered);
        }
        #endregion
    }

    /// <summary>
    /// 系统运行时间
    /// </summary>
    [Serializable]
    [Obfuscation(Exclude = true)]
    public class RunTime
    {
        #region 属性
        /// <summary>
        /// 最近运行时间
        /// </summary>
        public DateTime LastTime { get; set; } = DateTime.MinValue;
        #endregion
        #region 重构父类方法
        /// <summary>
        /// 重构父类ToString方法
        /// </summary>
        public override string ToString()
        {
            // Uses the current culture's default date and time format, so the same LastTime can
            // print differently on different machines. The default DateTime.MinValue prints as the
            // earliest representable date.
            return LastTime.ToString();
        }
        #endregion
    }
}
