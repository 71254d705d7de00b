using System.Collections;
using System.Linq;
using System.Net;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The *.aspx handler: URL to controller and action, plugin stages, map keys, output.
    /// </summary>
    public class PipelineTests
    {
        [Fact]
        public void UrlsResolveIgnoringCaseAndUnknownOnesAreNotFound()
        {
            Site site = new Site();
            Assert.Equal(HttpStatusCode.OK, site.Get("/Integration/USER/login.aspx").StatusCode);
            Assert.Equal(HttpStatusCode.NotFound, site.Get("/integration/NoSuchController/Index.aspx").StatusCode);
            Assert.Equal(HttpStatusCode.NotFound, site.Get("/integration/user/NoSuchAction.aspx").StatusCode);
        }

        [Fact]
        public void PluginsRunByStageWithTheMappingAndItsDefaultStatement()
        {
            Site site = Site.Admin();
            // text output: the new id; GUID (input stage) runs before Insert (data stage)
            string id = site.PostText("/integration/about/NewAction.aspx", "AboutTitle", "pipeline", "AboutContent", "text");
            Assert.Equal(id, Site.Db("select ID from About where AboutTitle = 'pipeline'"));
            // [Get(Key = "Mapping", StatementID = "Common_")] is declared before [QueryData] yet sees its ID
            IDictionary detail = site.Json("/integration/about/CommonDetail_.aspx?ID=" + id);
            Assert.Equal("pipeline", ((IDictionary)detail["Common_"])["AboutTitle"]);
            // ManageList pages the Mapping's default statement, About
            IDictionary list = site.Json("/integration/about/ManageList.aspx?size=100");
            Assert.Contains(((IEnumerable)list["About"]).Cast<IDictionary>(), row => (string)row["ID"] == id);
            Assert.True((int)((IDictionary)list["AboutPage"])["Total"] >= 1);
        }

        [Fact]
        public void TemplateActionsRenderTheirPageAndBooleansAreText()
        {
            Site site = Site.Admin();
            string page = site.Text("/Default/Index.aspx");
            Assert.Contains("<h1>Back end</h1>", page);
            Assert.Contains("(admin)", page);
            Assert.Equal("false", site.Text("/integration/user/UserIDReady.aspx"));
        }
    }
}
