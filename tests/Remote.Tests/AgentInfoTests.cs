using System.Collections.Generic;
using Remote.CacheData.Info;
using Remote.Model;
using Xunit;

namespace Remote.Tests
{
    public class AgentInfoTests
    {
        private static List<AgentItemExt> Items(string imageUrl)
        {
            return new List<AgentItemExt>
            {
                new AgentItemExt { CommonID = "lblTitle", OriginalValue = "远程管理", AgentValue = "代理商管理" },
                new AgentItemExt { CommonID = "lblCompany", OriginalValue = "公司", AgentValue = "代理商公司" },
                new AgentItemExt { CommonID = "Logo", OriginalValue = "", AgentValue = imageUrl }
            };
        }

        [Fact]
        public void ResellerTextsAndImagesReplaceTheOriginals()
        {
            using (var server = new ImageServer(48, 32))
            {
                // AppAgentInfo state is static and shared between tests, so the ID is reset in
                // finally.
                AppAgentInfo.ManagerAgentID = 5;
                AppAgentInfo.SetAgentItemDetailList(Items(server.Url));
                try
                {
                    Assert.Equal("代理商管理", AppAgentInfo.ToAgentTextValue("远程管理", "", "lblTitle"));
                    // With no ID given, the text 公司 still maps to the lblCompany reseller value.
                    Assert.Equal("代理商公司", AppAgentInfo.ToAgentTextValue("公司", "公司"));
                    Assert.Equal("代理商公司", AppAgentInfo.GetAgentValue("lblCompany"));
                    // An unknown ID gives an empty string rather than null.
                    Assert.Equal("", AppAgentInfo.GetAgentValue("missing"));
                    // An unknown ID falls back to the first argument.
                    Assert.Equal("原文", AppAgentInfo.ToAgentTextValue("原文", "原文", "missing"));

                    // The Logo value is the server's URL. The 48 and 32 passed to ImageServer are
                    // the size checked below.
                    var image = AppAgentInfo.ToAgentImageValue("Logo");
                    Assert.Equal(48, image.Width);
                    Assert.Equal(32, image.Height);
                    // An item whose value is text rather than an image gives null.
                    Assert.Null(AppAgentInfo.ToAgentImageValue("lblTitle"));

                    // Mono's System.Drawing reads no PNG-compressed icon entries, so the icon itself is
                    // not built here; only its argument rules are checked.
                    Assert.Null(AppAgentInfo.ConvertToIcon(null, true));
                    // With only the null argument the call throws ArgumentNullException. With true
                    // as the second argument it returns null.
                    Assert.Throws<System.ArgumentNullException>(() => AppAgentInfo.ConvertToIcon(null));
                }
                finally
                {
                    AppAgentInfo.ManagerAgentID = 0;
                }
            }
        }

        [Fact]
        public void WithoutAResellerOrAListTheSourceTextStays()
        {
            AppAgentInfo.SetAgentItemDetailList(Items("http://127.0.0.1:1/none.png"));
            // With reseller ID 0 the list is ignored: the source text stays and no image is
            // loaded.
            AppAgentInfo.ManagerAgentID = 0;
            Assert.Equal("远程管理", AppAgentInfo.ToAgentTextValue("远程管理", "", "lblTitle"));
            Assert.Null(AppAgentInfo.ToAgentImageValue("Logo"));

            AppAgentInfo.ManagerAgentID = 5;
            // A null list with a reseller ID set also keeps the source text, and lookups give "".
            AppAgentInfo.SetAgentItemDetailList(null);
            try
            {
                Assert.Equal("远程管理", AppAgentInfo.ToAgentTextValue("远程管理", "远程管理"));
                Assert.Equal("", AppAgentInfo.GetAgentValue("lblTitle"));
            }
            finally
            {
                AppAgentInfo.ManagerAgentID = 0;
            }
        }
    }
}
