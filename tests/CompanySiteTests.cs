/*
 * Tests over HTTP how the administrator manages company-site formats, menus, modules and
 * templates, and how members' company mini-sites render with them. NewFormat creates a format with
 * a unique name on the company/plain path and the given default modules; templates, modules and
 * members are then built on top of it. PlainFormat is the ID of a format that must already exist.
 * The default-format test hands the default back to PlainFormat, so the site keeps it as its
 * default afterwards. Company pages live under /integration/company/ and take the company's user
 * name in the query string.
 */
using System.Collections;
using System.Linq;
using System.Net;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Company mini-sites and their formats, menus, modules and templates (J26 J40-J42 J112-J114 J118 J119).
    /// </summary>
    public class CompanySiteTests
    {
        /// <summary>
        /// ID of a format already in the database. It is used as a template's FormatID and as the
        /// format restored as default.
        /// </summary>
        private const string PlainFormat = "b8e0a6f2-3c1d-4e5f-8a9b-0c1d2e3f4a5b";

        /// <summary>
        /// Returns the new format's ID as answered by NewAction. modules is a comma-separated list
        /// of module keys, such as "Products,Demands", or empty for none.
        /// </summary>
        private static string NewFormat(Site admin, string modules)
        {
            return admin.PostText("/integration/format/NewAction.aspx", "FormatName", Site.Unique("f"), "FormatPath", "company/plain", "DefaultModules", modules);
        }

        [Fact]
        public void AdministratorManagesFormats()
        {
            Site admin = Site.Admin();
            string id = NewFormat(admin, "");
            Assert.Equal("1", admin.PostText("/integration/format/EditAction.aspx", "ID", id, "FormatName", "renamed"));
            Assert.Equal("renamed", Site.Row(admin.Json("/integration/format/Edit.aspx?ID=" + id), "Formats")["FormatName"]);
            // size=1000 makes the list page large enough to hold the new row, however many formats
            // already exist.
            Assert.Contains(Site.Rows(admin.Json("/integration/format/ManageList.aspx?size=1000"), "Formats"), r => (string)r["ID"] == id);
            Assert.Equal("1", admin.Text("/integration/format/DeleteAction.aspx?ID=" + id));
        }

        [Fact]
        public void AdministratorSetsTheDefaultModulesOfAFormat()
        {
            Site admin = Site.Admin();
            string id = NewFormat(admin, "");
            Assert.Contains(Site.Rows(admin.Json("/integration/format/SetDefaultModules.aspx"), "Formats"), r => (string)r["ID"] == id);
            // DefaultModules is stored as the same comma-separated text that was posted.
            Assert.Equal("1", admin.PostText("/integration/format/SetDefaultModulesAction.aspx", "ID", id, "DefaultModules", "News,Demands"));
            Assert.Equal("News,Demands", Site.Db("select DefaultModules from Admin_T_Format where ID = '" + id + "'"));
        }

        [Fact]
        public void TheFormatChosenForTheSiteIsTheOnlyOneAndServesCompaniesWithoutATemplate()
        {
            Site admin = Site.Admin();
            string id = NewFormat(admin, ""), me;
            Site member = TradeTests.Member(Site.Unique("nf"), out me);
            admin.PostText("/integration/format/SelectTemplateAction.aspx", "ID", id, "IsDefault", "1");
            // Making a format the default clears the flag on all others: group_concat over the
            // default rows yields this ID alone.
            Assert.Equal(id, Site.Db("select group_concat(ID) from Admin_T_Format where IsDefault = 1"));
            Assert.Contains(Site.Rows(admin.Json("/integration/format/SelectFormat.aspx"), "Formats"), r => (string)r["ID"] == id && (bool)r["IsDefault"]);
            // A member with no template of its own is served the default format, and the member's
            // template page reports that format's name.
            Assert.Equal(Site.Db("select FormatName from Admin_T_Format where ID = '" + id + "'"), Site.Row(member.Json("/integration/template/SelectTemplate.aspx"), "Template")["FormatName"]);
            admin.PostText("/integration/format/SelectTemplateAction.aspx", "ID", PlainFormat, "IsDefault", "1");
            // Making PlainFormat the default again turns this format's IsDefault back to false.
            Assert.Equal(false, Site.Db("select IsDefault from Admin_T_Format where ID = '" + id + "'"));
            // an ID that names no format changes nothing
            Assert.Equal("0", admin.PostText("/integration/format/SelectTemplateAction.aspx", "ID", Site.Unique("none"), "IsDefault", "1"));
            // So PlainFormat is still the only default.
            Assert.Equal(PlainFormat, Site.Db("select group_concat(ID) from Admin_T_Format where IsDefault = 1"));
        }

        [Fact]
        public void AdministratorManagesMenusAndChoosesThoseTheSitesShow()
        {
            Site admin = Site.Admin();
            string name = Site.Unique("menu");
            string id = admin.PostText("/integration/tmenu/NewAction.aspx", "MenuName", name, "MenuAction", "About");
            Assert.Equal("1", admin.PostText("/integration/tmenu/EditAction.aspx", "ID", id, "Sort", "9"));
            Assert.Equal(9, Site.Row(admin.Json("/integration/tmenu/Edit.aspx?ID=" + id), "Menus")["Sort"]);
            Assert.Contains(Site.Rows(admin.Json("/integration/tmenu/ManageList.aspx?size=1000"), "Menus"), r => (string)r["ID"] == id);
            // A new menu starts hidden, and SelectMenu reports IsShow false for it.
            Assert.False((bool)Site.Rows(admin.Json("/integration/tmenu/SelectMenu.aspx"), "Menus").Single(r => (string)r["ID"] == id)["IsShow"]);
            // SelectMenuAction answers with JSON whose my_state is 1.
            Assert.Contains("\"my_state\":1", admin.PostText("/integration/tmenu/SelectMenuAction.aspx", "ID", id, "IsShow", "1"));
            // Once shown, the menu's name appears on the company About page.
            Assert.Contains(name, admin.Text("/integration/company/About.aspx"));
            Assert.Equal("1", admin.Text("/integration/tmenu/DeleteAction.aspx?ID=" + id));
        }

        [Fact]
        public void AdministratorManagesModules()
        {
            Site admin = Site.Admin();
            string key = Site.Unique("K");
            // The key is unique per run. Location decides which area lists the module, which the
            // two filtered lists below check.
            string id = admin.PostText("/integration/tmodule/NewAction.aspx", "ModuleName", "m", "ModuleKey", key, "Location", "right");
            Assert.Equal("1", admin.PostText("/integration/tmodule/EditAction.aspx", "ID", id, "Sort", "4"));
            Assert.Equal(4, Site.Row(admin.Json("/integration/tmodule/Edit.aspx?ID=" + id), "Modules")["Sort"]);
            // ck_t_module_Location filters the list by location: the module appears under right
            // and is absent under top.
            Assert.Contains(Site.Rows(admin.Json("/integration/tmodule/ManageList.aspx?size=1000&ck_t_module_Location=right"), "Modules"), r => (string)r["ID"] == id);
            Assert.DoesNotContain(Site.Rows(admin.Json("/integration/tmodule/ManageList.aspx?size=1000&ck_t_module_Location=top"), "Modules"), r => (string)r["ID"] == id);
            Assert.Equal("1", admin.Text("/integration/tmodule/DeleteAction.aspx?ID=" + id));
            Assert.Equal(0L, Site.Db("select count(*) from Admin_T_Module where ID = '" + id + "'"));
        }

        [Fact]
        public void AdministratorManagesTemplatesAndCompaniesChooseOne()
        {
            Site admin = Site.Admin();
            // The template belongs to PlainFormat, so members later see its FormatPath as
            // company/plain.
            string id = admin.PostText("/integration/template/NewAction.aspx", "TemplateName", "blue", "FormatID", PlainFormat);
            Assert.Equal("1", admin.PostText("/integration/template/EditAction.aspx", "ID", id, "TemplateName", "red"));
            Assert.Equal("red", Site.Row(admin.Json("/integration/template/Edit.aspx?ID=" + id), "Templates")["TemplateName"]);
            Assert.Contains(Site.Rows(admin.Json("/integration/template/ManageList.aspx?size=1000"), "Templates"), r => (string)r["ID"] == id);
            string me;
            Site member = TradeTests.Member(Site.Unique("tp"), out me);
            // The state query value is echoed back as my_state, which is checked below as "2".
            IDictionary choose = member.Json("/integration/template/SelectTemplate.aspx?size=1000&state=2");
            Assert.Contains(Site.Rows(choose, "Templates"), r => (string)r["ID"] == id && (string)r["FormatPath"] == "company/plain");
            Assert.Equal("2", choose["my_state"]);
            Assert.Equal("1", member.PostText("/integration/template/SelectTemplateAction.aspx", "TemplateID", id));
            // After choosing, the member's template page returns the chosen template under its
            // edited name.
            Assert.Equal("red", Site.Row(member.Json("/integration/template/SelectTemplate.aspx"), "Template")["TemplateName"]);
            Assert.Equal("1", admin.Text("/integration/template/DeleteAction.aspx?ID=" + id));
        }

        [Fact]
        public void AnEmptyTemplateIsRefusedAndNotSaved()
        {
            string me;
            Site member = Site.Member(Site.Unique("et"), out me);
            // An empty TemplateID is answered with 400 Bad Request, and the member's stored
            // TemplateID stays database null.
            Assert.Equal(HttpStatusCode.BadRequest, member.Post("/integration/template/SelectTemplateAction.aspx", "TemplateID", "").StatusCode);
            Assert.Equal(System.DBNull.Value, Site.Db("select TemplateID from Admin_User where ID = '" + me + "'"));
        }

        [Fact]
        public void CompanySitesShowTheirModulesAndPagesInTheirTemplate()
        {
            Site admin = Site.Admin();
            // The format lists Products and Demands as defaults. Three modules follow with those
            // keys, Products twice at different locations.
            string format = NewFormat(admin, "Products,Demands"), company = Site.Unique("co"), me;
            admin.PostText("/integration/tmodule/NewAction.aspx", "ModuleName", "products", "ModuleKey", "Products", "Location", "left");
            admin.PostText("/integration/tmodule/NewAction.aspx", "ModuleName", "demands", "ModuleKey", "Demands", "Location", "middle");
            admin.PostText("/integration/tmodule/NewAction.aspx", "ModuleName", "products again", "ModuleKey", "Products", "Location", "right");
            string template = admin.PostText("/integration/template/NewAction.aspx", "TemplateName", "site", "FormatID", format);
            Site member = TradeTests.Member(company, out me);
            member.PostText("/integration/template/SelectTemplateAction.aspx", "TemplateID", template);
            string demand = member.PostText("/integration/demand/CommonNewAction.aspx", "Title", "wanted steel", "Price", "9");
            string product = Site.Unique("p");
            // The product is inserted directly with the member as owner, so it counts among that
            // company's products.
            Site.Db("insert into Products(ID, UserID, ProductName, Price) values('" + product + "', '" + me + "', 'bolt', 2.5)");

            string c = "/integration/company/";
            string page = admin.Text(c + "Index.aspx?username=" + company);
            // Each location renders as a div of that class holding the module's heading and list.
            // Links carry username and ID, with & written as &amp; in the HTML.
            Assert.Contains("<div class=\"left\">\n<h2>产品</h2><ul><li><a href=\"ProductDetail.aspx?username=" + company + "&amp;ID=" + product + "\">bolt", page);
            Assert.Contains("<div class=\"middle\">\n\n<h2>供求</h2><ul><li><a href=\"DemandDetail.aspx?username=" + company + "&amp;ID=" + demand + "\">wanted steel", page);
            // The second Products module renders its heading at right as well, so one key can
            // appear in more than one location.
            Assert.Contains("<div class=\"right\">\n<h2>产品</h2>", page);
            Assert.Contains("bolt", admin.Text(c + "ProductList.aspx?username=" + company));
            Assert.Contains("<p>2.5</p>", admin.Text(c + "ProductDetail.aspx?username=" + company + "&ID=" + product));
            Assert.Contains("wanted steel", admin.Text(c + "DemandList.aspx?username=" + company));
            // The admin's demand list does not show this company's demand, so demand lists are per
            // company.
            Assert.DoesNotContain("wanted steel", admin.Text(c + "DemandList.aspx?username=admin"));
            Assert.Contains("<p>9</p>", admin.Text(c + "DemandDetail.aspx?username=" + company + "&ID=" + demand));
            // Every other company page must contain the company name followed by " Ltd".
            foreach (string other in new[] { "About", "NewsList", "NewsDetail", "Topics", "Topic", "QualificationList", "Credit", "GuestBook", "Contact" })
                Assert.Contains(company + " Ltd", admin.Text(c + other + ".aspx?username=" + company));
        }

        [Fact]
        public void EachVisitToACompanysPagesCountsForThatCompany()
        {
            string company = Site.Unique("cv"), me;
            Site member = Site.Member(company, out me);
            // A single visit to the index is counted, so the Credit page then shows 1.
            member.Text("/integration/company/Index.aspx?username=" + company);
            Assert.Contains("<p>1</p>", member.Text("/integration/company/Credit.aspx?username=" + company));
        }

        [Fact]
        public void CompanySitesNeedASignInAndAKnownCompany()
        {
            Site admin = Site.Admin();
            // An anonymous visitor is redirected to the login page. Site.Url is stripped so that
            // only the path is compared.
            Assert.StartsWith("/integration/user/Login.aspx", new Site().Get("/integration/company/Index.aspx?username=admin").Headers.Location.OriginalString.Replace(Site.Url, ""));
            // an unknown company leads to the application's home page
            string home = admin.Get("/integration/company/Index.aspx?username=" + Site.Unique("none")).Headers.Location.OriginalString.Replace(Site.Url, "");
            Assert.Equal("/", home);
            // an empty company name keeps the host whole
            Assert.Equal("/", admin.Get("/integration/company/Index.aspx?username=").Headers.Location.OriginalString.Replace(Site.Url, ""));
            // Following the home page's own redirect must end in a page answering 200.
            Assert.Equal(HttpStatusCode.OK, admin.Get(admin.Get(home).Headers.Location.OriginalString.Replace(Site.Url, "")).StatusCode);
            // a company name longer than the host name is looked up like any other
            Assert.Equal(HttpStatusCode.Found, admin.Get("/integration/company/Contact.aspx?username=" + Site.Unique("averyveryverylongcompany")).StatusCode);
        }
    }
}
