/*
 * Checks the summary text that LicenseHelper builds for each authorisation model and the Id and
 * registration text of RegisteredInfo.
 */
using GARLEZO.CALMERIX.SAD_RTM.License;
using System;
using Xunit;

namespace GARLEZO.CALMERIX.SAD_RTM.Tests
{
    /// <summary>
    /// The licence records' summaries.
    /// </summary>
    public class LicenseHelperTests
    {
        [Fact]
        public void ToString_ShowsTheDatesOfEachAuthorModel()
        {
            // All cases share one build time and one effective time, so only the model changes
            // between them.
            string Summary(EAuthorModel model) => new LicenseHelper
            {
                AuthorModel = model,
                BuildTime = new DateTime(2026, 1, 2),
                EffectiveTime = new DateTime(2026, 12, 31)
            }.ToString();

            Assert.Equal("不授权", Summary(EAuthorModel.None));
            // A permanent licence shows only the build date, and a trial one adds the effective
            // date; both use year-month-day.
            Assert.Equal("永久授权 生成日期：2026-01-02", Summary(EAuthorModel.Forever));
            Assert.Equal("试用权限 生成日期：2026-01-02， 有效期至：2026-12-31", Summary(EAuthorModel.TryOut));
            // An undefined model value gives an empty summary rather than an exception.
            Assert.Equal(string.Empty, Summary((EAuthorModel)3));
        }

        [Fact]
        public void RegisteredInfo_ToString_ShowsIdAndState()
        {
            Assert.Equal("Id:abc，已注册：True", new RegisteredInfo { Id = "abc", IsRegistered = true }.ToString());
        }
    }
}
