/*
 * Exercises the back-office administration pages with an administrator session from Site.Admin:
 * module actions, modules, module groups, powers and their allotment to modules, application
 * sites, the SQL console, database backup and restore, action reminders, the JSON API and the
 * developer tools. Most tests create a row through an ...Action.aspx post whose reply is the new
 * ID or a "1"/"0" status, then read it back through a page's JSON model with Site.Rows, or
 * straight from the database with Site.Db. Several also check that the request was logged in
 * Admin_Events under its full path and query. Parse handles pages that answer with bare JSON.
 * Counts from Site.Db are compared as long, and plain integer columns as int.
 */
using System;
using System.Collections;
using System.Linq;
using System.Net;
using System.Web.Script.Serialization;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Module actions, modules, groups, roles, authorisations, powers; applications, SQL console, backups,
    /// reminders and the developer tools (J15 J16 J77-J82 J94-J97 J104 J105 J108-J111 J126 J127).
    /// </summary>
    public class SystemTests
    {
        /// <summary>
        /// DeserializeObject returns dictionaries for JSON objects, object arrays for JSON arrays
        /// and numbers as int or decimal, so callers cast the result to IDictionary or object[] or
        /// hand it to Site.Rows.
        /// </summary>
        private static object Parse(string json)
        {
            return new JavaScriptSerializer().DeserializeObject(json);
        }

        [Fact]
        public void ModuleActionsAreListedEditedAndDeleted()
        {
            Site admin = Site.Admin();
            string module = Site.Unique("m");
            // Actions accept any ModuleID text, so a fresh value with no module row groups the two
            // actions for this test alone.
            string first = admin.PostText("/integration/action/NewAction.aspx", "ActionName", "List", "ActionURL", "/x/List.aspx", "ModuleID", module);
            string second = admin.PostText("/integration/action/NewAction.aspx", "ActionName", "Add", "ModuleID", module);
            Assert.Equal(2, Site.Rows(admin.Json("/integration/action/ManageList.aspx?ModuleID=" + module)["Admin_Actions"]).Length);
            // the list's Get must not blank the page rows
            Assert.Equal(2, Site.Rows(admin.Json("/integration/action/ManageList.aspx?ModuleID=" + module + "&ID=" + first)["Admin_Actions"]).Length);
            // The New page lists every action, this one included.
            Assert.Contains(Site.Rows(admin.Json("/integration/action/New.aspx")["Admin_Actions"]), r => (string)r["ID"] == first);
            Assert.Equal("1", admin.PostText("/integration/action/EditAction.aspx", "ID", first, "ActionName", "Renamed"));
            Assert.Equal("Renamed", ((IDictionary)admin.Json("/integration/action/Edit.aspx?ID=" + first)["Admin_Actions"])["ActionName"]);
            // DeleteAction takes a comma-separated ID list and answers with the count deleted: two
            // IDs give "2", and the count of zero confirms it.
            Assert.Equal("2", admin.Text("/integration/action/DeleteAction.aspx?ID=" + first + "," + second));
            Assert.Equal(0L, Site.Db("select count(*) from Admin_Actions where ModuleID = '" + module + "'"));
        }

        [Fact]
        public void ChooserListsActionsAndAddsThePickedOne()
        {
            Site admin = Site.Admin();
            string module = Site.Unique("m"), name = Site.Unique("pick");
            // The module comes from the query string and the name from the form; the reply is a
            // 32-character ID.
            string id = admin.PostText("/integration/action/ChooseShareAction.aspx?ModuleID=" + module, "ActionName", name);
            Assert.Equal(32, id.Length);
            // The chooser filters by q, so the unique name leaves one row, and the page also
            // carries a Class0 entry.
            IDictionary page = admin.Json("/integration/action/ChooseShare.aspx?q=" + name);
            Assert.Equal(module, Site.Rows(page["Admin_Actions"]).Single()["ModuleID"]);
            Assert.True(page.Contains("Class0"));
            // The event log stores the action path with its query string, and exactly one entry
            // matches.
            Assert.Equal(1L, Site.Db("select count(*) from Admin_Events where Action = '/integration/action/ChooseShareAction.aspx?ModuleID=" + module + "'"));
        }

        [Fact]
        public void ModulesAreManagedMovedAndOfferTheirActions()
        {
            Site admin = Site.Admin();
            string group = Site.Unique("g"), name = Site.Unique("mod");
            // Listing by the fresh group ID yields only the new module.
            string id = admin.PostText("/integration/module/NewAction.aspx", "ModuleName", name, "GroupID", group);
            Assert.Equal(id, Site.Rows(admin.Json("/integration/module/ManageList.aspx?GroupID=" + group)["Admin_Module"]).Single()["ID"]);
            Assert.Contains(Site.Rows(admin.Json("/integration/module/New.aspx")["Admin_Module"]), r => (string)r["ID"] == id);
            // ChooseActions nests each module's actions under Actions, so the one action added
            // shows up there.
            admin.PostText("/integration/action/NewAction.aspx", "ActionName", "Act", "ModuleID", id);
            IDictionary chosen = Site.Rows(admin.Json("/integration/module/ChooseActions.aspx")["Modules"]).Single(r => (string)r["ID"] == id);
            Assert.Equal("Act", Site.Rows(chosen["Actions"]).Single()["ActionName"]);

            Assert.Equal("1", admin.PostText("/integration/module/EditAction.aspx", "ID", id, "ModuleName", name + "x"));
            Assert.Equal(name + "x", ((IDictionary)admin.Json("/integration/module/Edit.aspx?ID=" + id)["Admin_Module"])["ModuleName"]);
            // the cached module list of the New page follows the edit
            Assert.Contains(Site.Rows(admin.Json("/integration/module/New.aspx")["Admin_Module"]), r => (string)r["ModuleName"] == name + "x");
            // Each move stores the Sort value it is sent: down with 7, then up with 6, leaves 6.
            Assert.Equal("1", admin.Text("/integration/module/ModuleDownAction.aspx?ID=" + id + "&Sort=7"));
            Assert.Equal("1", admin.Text("/integration/module/ModuleUpAction.aspx?ID=" + id + "&Sort=6"));
            Assert.Equal(6, Site.Db("select Sort from Admin_Module where ID = '" + id + "'"));
            // Deletion is confirmed by counting the row in the database.
            Assert.Equal("1", admin.Text("/integration/module/DeleteAction.aspx?ID=" + id));
            Assert.Equal(0L, Site.Db("select count(*) from Admin_Module where ID = '" + id + "'"));
        }

        [Fact]
        public void RolesAreAssignedToAModule()
        {
            Site admin = Site.Admin();
            string id = admin.PostText("/integration/module/NewAction.aspx", "ModuleName", Site.Unique("role"));
            // Roles are sent as a comma-separated list and stored as given.
            Assert.Equal(1, admin.Json("/integration/module/SetRoleAction.aspx?ID=" + id + "&Roles=admin,JB_MGR")["my_state"]);
            Assert.Equal("admin,JB_MGR", Site.Rows(admin.Json("/integration/module/SetRole.aspx")["Admin_Module"]).Single(r => (string)r["ID"] == id)["Roles"]);
        }

        [Fact]
        public void TemplatePackageFilesAreBrowsedInsideTheTemplateFolder()
        {
            Site admin = Site.Admin();
            // Each dirlist row carries a Name and a Path; the integration folder's Path opens its
            // subfolders, among them Module.
            IDictionary root = admin.Json("/integration/module/Package.aspx");
            IDictionary integration = Site.Rows(root["dirlist"]).Single(r => (string)r["Name"] == "integration");
            Assert.Contains(Site.Rows(admin.Json("/integration/module/Package.aspx?path=" + integration["Path"])["dirlist"]), r => (string)r["Name"] == "Module");
            // A path made from the parent folder plus "Old" shares its text prefix but lies
            // outside it, e.g. …/X becomes …/XOld; the page answers with the root listing, which
            // holds integration, instead of that folder.
            string outside = Uri.EscapeDataString(System.IO.Path.GetDirectoryName((string)integration["Path"]) + "Old");
            Assert.Contains(Site.Rows(admin.Json("/integration/module/Package.aspx?path=" + outside)["dirlist"]), r => (string)r["Name"] == "integration");
        }

        [Fact]
        public void JumpToTheExternalSystemCarriesUserAndAFreshFlag()
        {
            Site admin = Site.Admin();
            // Two calls in one session carry the user name and a 32-character flag that differs
            // each time.
            IDictionary first = admin.Json("/integration/module/Redirect.aspx"), second = admin.Json("/integration/module/Redirect.aspx");
            Assert.Equal("admin", first["UserName"]);
            Assert.Equal(32, ((string)first["CryptoFlag"]).Length);
            Assert.NotEqual(first["CryptoFlag"], second["CryptoFlag"]);
        }

        [Fact]
        public void ModulesAreAuthorisedToPowers()
        {
            Site admin = Site.Admin();
            string name = Site.Unique("auth");
            string module = admin.PostText("/integration/module/NewAction.aspx", "ModuleName", name);
            string power = admin.PostText("/integration/power/NewAction.aspx", "PowerName", name + "p1");
            string other = admin.PostText("/integration/power/NewAction.aspx", "PowerName", name + "p2");
            // Allotting the same power twice is refused with "0".
            Assert.Equal("1", admin.PostText("/integration/module/AuthNewAction.aspx", "ModuleID", module, "AdminPowerId", power));
            Assert.Equal("0", admin.PostText("/integration/module/AuthNewAction.aspx", "ModuleID", module, "AdminPowerId", power));
            Assert.Contains(name + "p1", admin.Text("/integration/module/AuthList.aspx?ModuleID=" + module));
            // The edit sends both powers and answers "3"; both then show on the detail page, and
            // the edit form contains the second one as a value.
            Assert.Equal("3", admin.PostText("/integration/module/AuthEditAction.aspx", "ModuleID", module, "AdminPowerId", power + "," + other));
            string detail = admin.Text("/integration/module/AuthDetail.aspx?ModuleID=" + module);
            Assert.Contains(name + "p1", detail);
            Assert.Contains(name + "p2", detail);
            Assert.Contains("value=\"" + other + "\"", admin.Text("/integration/module/AuthEdit.aspx?ModuleID=" + module));
            // Deleting one pair leaves exactly the other, which Site.Db reads as the only
            // AdminPowerId for the module.
            Assert.Equal("1", admin.Text("/integration/module/AuthDeleteAction.aspx?ModuleID=" + module + "&AdminPowerId=" + power));
            Assert.Equal(other, Site.Db("select AdminPowerId from Admin_PowerAllot where ModuleID = '" + module + "'"));
            // Each of these views lists the remaining power's name.
            foreach (string page in new[] { "AuthExport", "AuthSelect", "AuthPrint", "AuthMinDetail" })
                Assert.Contains(name + "p2", admin.Text("/integration/module/" + page + ".aspx?ModuleID=" + module));
            // The new-allotment form carries the module ID as a field value.
            Assert.Contains("value=\"" + module + "\"", admin.Text("/integration/module/AuthNew.aspx?ModuleID=" + module));
            // The delete was logged once with its full query string.
            Assert.Equal(1L, Site.Db("select count(*) from Admin_Events where Action = '/integration/module/AuthDeleteAction.aspx?ModuleID=" + module + "&AdminPowerId=" + power + "'"));
        }

        [Fact]
        public void ModuleGroupsAreManagedAndMoved()
        {
            Site admin = Site.Admin();
            // Module groups follow the same rule as modules: the stored Sort is the last value
            // sent, so 3 then 2 leaves 2.
            string id = admin.PostText("/integration/modulegroup/NewAction.aspx", "GroupName", "Content");
            Assert.Equal("1", admin.PostText("/integration/modulegroup/EditAction.aspx", "ID", id, "GroupName", "Content2"));
            Assert.Equal("Content2", ((IDictionary)admin.Json("/integration/modulegroup/Edit.aspx?ID=" + id)["Admin_ModuleGroup"])["GroupName"]);
            Assert.Equal("1", admin.Text("/integration/modulegroup/ModuleGroupDownAction.aspx?ID=" + id + "&Sort=3"));
            Assert.Equal("1", admin.Text("/integration/modulegroup/ModuleGroupUpAction.aspx?ID=" + id + "&Sort=2"));
            Assert.Equal(2, Site.Db("select Sort from Admin_ModuleGroup where ID = '" + id + "'"));
            Assert.Equal("1", admin.Text("/integration/modulegroup/DeleteAction.aspx?ID=" + id));
            Assert.Equal(0L, Site.Db("select count(*) from Admin_ModuleGroup where ID = '" + id + "'"));
        }

        [Fact]
        public void PowersAreManagedWithTheModulesToChoose()
        {
            Site admin = Site.Admin();
            string module = admin.PostText("/integration/module/NewAction.aspx", "ModuleName", Site.Unique("pm"));
            // The New page offers the existing modules, the one just made included, and the edit
            // page offers them again beside the power.
            Assert.Contains(Site.Rows(admin.Json("/integration/power/New.aspx")["Modules"]), r => (string)r["ID"] == module);
            string name = Site.Unique("power");
            string id = admin.PostText("/integration/power/NewAction.aspx", "PowerName", name);
            Assert.Contains(Site.Rows(admin.Json("/integration/power/ManageList.aspx?size=100")["Admin_Power"]), r => (string)r["ID"] == id);
            IDictionary edit = admin.Json("/integration/power/Edit.aspx?ID=" + id);
            Assert.Equal(name, ((IDictionary)edit["Admin_Power"])["PowerName"]);
            Assert.Contains(Site.Rows(edit["Modules"]), r => (string)r["ID"] == module);
            // A rename, a delete and a count of zero close the cycle.
            Assert.Equal("1", admin.PostText("/integration/power/EditAction.aspx", "ID", id, "PowerName", name + "x"));
            Assert.Equal("1", admin.Text("/integration/power/DeleteAction.aspx?ID=" + id));
            Assert.Equal(0L, Site.Db("select count(*) from Admin_Power where ID = '" + id + "'"));
        }

        [Fact]
        public void PowerProfileIsSavedAndLogged()
        {
            Site admin = Site.Admin();
            string id = admin.PostText("/integration/power/NewAction.aspx", "PowerName", Site.Unique("profile"));
            Assert.Contains(Site.Rows(admin.Json("/integration/power/PowerProfile.aspx")["Admin_Power"]), r => (string)r["ID"] == id);
            // Sort posted as text is stored as the integer 4.
            Assert.Equal("1", admin.PostText("/integration/power/PowerProfileAction.aspx", "ID", id, "Sort", "4"));
            Assert.Equal(4, Site.Db("select Sort from Admin_Power where ID = '" + id + "'"));
            // Only "more than zero" is checked, since earlier runs log the same path without a
            // query.
            Assert.True((long)Site.Db("select count(*) from Admin_Events where Action = '/integration/power/PowerProfileAction.aspx'") > 0);
        }

        [Fact]
        public void MemberPowersAreKeptApartFromAdministrationPowers()
        {
            Site admin = Site.Admin();
            string name = Site.Unique("vip");
            // PowerType 1 makes a member power, answered with a 32-character ID; it is listed on
            // the member page but not among the powers offered for organisation roles.
            string id = admin.PostText("/integration/power/MemberPowerAction.aspx", "PowerName", name, "PowerType", "1");
            Assert.Equal(32, id.Length);
            Assert.Contains(Site.Rows(admin.Json("/integration/power/MemberPower.aspx")["MemberPower"]), r => (string)r["PowerName"] == name);
            Assert.DoesNotContain(Site.Rows(admin.Json("/integration/power/SetOrgRole.aspx")["Admin_Power"]), r => (string)r["ID"] == id);
        }

        [Fact]
        public void OrganisationRolesAreSet()
        {
            Site admin = Site.Admin();
            string id = admin.PostText("/integration/power/NewAction.aspx", "PowerName", Site.Unique("org"));
            Assert.Contains(Site.Rows(admin.Json("/integration/power/SetOrgRole.aspx")["Admin_Power"]), r => (string)r["ID"] == id);
            // The action answers JSON with my_state 1 and stores OrgID as an integer.
            Assert.Equal(1, admin.Json("/integration/power/SetOrgRoleAction.aspx?ID=" + id + "&OrgID=7")["my_state"]);
            Assert.Equal(7, Site.Db("select OrgID from Admin_Power where ID = '" + id + "'"));
        }

        [Fact]
        public void ApplicationsAreManagedAndTheSiteTreeFollows()
        {
            Site admin = Site.Admin();
            string name = Site.Unique("co");
            // ParentID 1 places the site under site 1; its ID is numeric, which is why the checks
            // below compare through ToString and use it unquoted.
            string id = admin.PostText("/integration/app/NewAction.aspx", "SiteName", name, "WebName", "Company", "ParentID", "1");
            // The finally block deletes the site even when an assertion fails, and checks that the
            // delete answered "1".
            try
            {
                Assert.Equal(name, Site.Rows(admin.Json("/integration/app/ManageList.aspx?q=" + name)["Apps"]).Single()["SiteName"]);
                // AppProfile returns the site tree; the new site appears among site 1's Children.
                IDictionary tree = Site.Rows(admin.Json("/integration/app/AppProfile.aspx")["AppSites"]).Single(r => r["ID"].ToString() == "1");
                Assert.Contains(Site.Rows(tree["Children"]), r => r["ID"].ToString() == id);
                Assert.Equal("Company", ((IDictionary)admin.Json("/integration/app/Edit.aspx?ID=" + id)["App"])["WebName"]);
                Assert.Equal("1", admin.PostText("/integration/app/EditAction.aspx", "ID", id, "WebName", "Company2"));
                Assert.Equal("Company2", Site.Db("select WebName from Admin_ApplicationSite where ID = " + id));
            }
            finally
            {
                Assert.Equal("1", admin.Text("/integration/app/DeleteAction.aspx?ID=" + id));
            }
        }

        [Fact]
        public void ApplicationProfileIsSavedAndCmsGenerated()
        {
            Site admin = Site.Admin();
            IDictionary profile = admin.Json("/integration/app/AppProfile.aspx");
            // The back end's own WebName is "Back end", the same value the JSON API returns for
            // appkey=WebName.
            Assert.Equal("Back end", ((IDictionary)profile["Application"])["WebName"]);
            Assert.True(profile.Contains("Fields"));
            string id = admin.PostText("/integration/app/NewAction.aspx", "SiteName", Site.Unique("cms"));
            try
            {
                Assert.Equal("1", admin.PostText("/integration/app/AppProfileAction.aspx", "ID", id, "WebName", "Profiled"));
                Assert.Equal("1", admin.PostText("/integration/app/CMSGenerateAction.aspx", "ID", id, "SavedFileDirectory", "~/cms/"));
                // || is SQLite string concatenation, so both saved columns are checked in one
                // value: "Profiled" + "~/cms/".
                Assert.Equal("Profiled~/cms/", Site.Db("select WebName || SavedFileDirectory from Admin_ApplicationSite where ID = " + id));
            }
            finally
            {
                // Cleanup here ignores the reply.
                admin.Text("/integration/app/DeleteAction.aspx?ID=" + id);
            }
        }

        [Fact]
        public void SqlConsoleRunsQueriesAndReportsBadOnes()
        {
            Site admin = Site.Admin();
            // The query is escaped into the URL, and rows come back under Tables.Table.
            IDictionary page = admin.Json("/integration/app/DoSql.aspx?action=sql&sql=" + Uri.EscapeDataString("select UserName from Admin_User where UserName = 'admin'"));
            Assert.Equal("admin", Site.Rows(((IDictionary)page["Tables"])["Table"]).Single()["UserName"]);
            // TableList maps each table name to a column name: ID for Admin_Module.
            Assert.Equal("ID", ((IDictionary)page["TableList"])["Admin_Module"]);
            // Malformed SQL such as selec yields a message rather than a server error.
            Assert.Equal("错误的sql语句", admin.Json("/integration/app/DoSql.aspx?action=sql&sql=selec")["message"]);
        }

        [Fact]
        public void DatabaseIsBackedUpIntoTheApplicationsBackupFolderAndRestoredFromIt()
        {
            Site admin = Site.Admin();
            // The tag exists before the backup, so a restore must bring it back.
            string kept = admin.PostText("/integration/tag/NewAction.aspx", "TagName", Site.Unique("kept"));
            int before = Site.Rows(admin.Json("/integration/app/DatabaseRestore.aspx")["fileList"]).Length;
            // The backup post needs no fields; afterwards the list has one more file, and the
            // newest by name is taken as that backup.
            admin.PostText("/integration/app/DatabaseOptionsAction.aspx");
            IDictionary backup = Site.Rows(admin.Json("/integration/app/DatabaseRestore.aspx")["fileList"]).OrderBy(r => (string)r["Name"]).Last();
            Assert.Equal(before + 1, Site.Rows(admin.Json("/integration/app/DatabaseRestore.aspx")["fileList"]).Length);
            Assert.EndsWith(".bak", (string)backup["Name"]);
            // The first 15 bytes of an SQLite database file spell "SQLite format 3", so the backup
            // is a copy of the database file.
            byte[] head = new byte[15];
            using (System.IO.FileStream file = System.IO.File.OpenRead((string)backup["Path"]))
                file.Read(head, 0, head.Length);
            Assert.Equal("SQLite format 3", System.Text.Encoding.ASCII.GetString(head));
            // restores the backup just taken, so only this test's later rows are undone
            admin.Text("/integration/tag/DeleteAction.aspx?ID=" + kept);
            // Between the backup and the restore, the kept tag is deleted and another tag is
            // added.
            string added = admin.PostText("/integration/tag/NewAction.aspx", "TagName", Site.Unique("added"));
            // A name not in the backup folder, made by prefixing x, is refused with "0" and
            // changes nothing: the kept tag is still gone.
            Assert.Equal("0", admin.Text("/integration/app/DatabaseRestoreAction.aspx?Name=x" + backup["Name"]));
            Assert.Equal(0L, Site.Db("select count(*) from Admin_Tags where ID = '" + kept + "'"));
            // Restoring the real file brings back the kept tag and drops the one added after the
            // backup.
            Assert.Equal("1", admin.Text("/integration/app/DatabaseRestoreAction.aspx?Name=" + backup["Name"]));
            Assert.Equal(1L, Site.Db("select count(*) from Admin_Tags where ID = '" + kept + "'"));
            Assert.Equal(0L, Site.Db("select count(*) from Admin_Tags where ID = '" + added + "'"));
        }

        [Fact]
        public void Md5ToolPageOpensForTheSignedInUser()
        {
            // The signed-in administrator sees its own user; an anonymous session is redirected.
            Assert.Equal("admin", ((IDictionary)Site.Admin().Json("/integration/app/MD5.aspx")["User"])["UserName"]);
            Assert.Equal(HttpStatusCode.Found, new Site().Get("/integration/app/MD5.aspx").StatusCode);
        }

        [Fact]
        public void ActionRemindersAreConfiguredListedEditedAndDeleted()
        {
            Site admin = Site.Admin();
            // member is assigned through the out parameter of Site.Member below.
            string trigger = "~/integration/tag/NewAction.aspx", member, tag = Site.Unique("tag");
            // The action answers with every reminder as a JSON array; TriggerAction is the
            // app-relative path the reminder watches, and $!TagName in the template is filled from
            // the triggering post.
            object[] all = (object[])Parse(admin.PostText("/integration/app/ActionRemindAction.aspx", "TriggerAction", trigger, "TemplatePath", "New $!TagName", "AdminId", "a1"));
            IDictionary added = Site.Rows(all).Single(r => (string)r["TriggerAction"] == trigger);
            // Reminder IDs are numeric, so they are compared as text.
            string id = added["ID"].ToString();
            // GetRemindAction finds reminders by trigger path, and exactly one matches here.
            Assert.Equal("New $!TagName", Site.Rows(Parse(admin.Text("/integration/app/GetRemindAction.aspx?TriggerAction=" + Uri.EscapeDataString(trigger)))).Single()["TemplatePath"]);
            Assert.Contains(Site.Rows(admin.Json("/integration/app/RemindManage.aspx")["RemindModules"]), r => r["ID"].ToString() == id);
            Site reader = Site.Member(Site.Unique("r"), out member);
            // The edit makes the new member the reminder's AdminId, replacing a1.
            Assert.Equal(1, ((IDictionary)Parse(admin.PostText("/integration/app/RemindEditAction.aspx", "ID", id, "AdminId", member)))["my_state"]);
            Assert.Equal(member, ((IDictionary)admin.Json("/integration/app/RemindEdit.aspx?ID=" + id)["RemindModules"])["AdminId"]);
            // the edited reminder fires at the next trigger: one message to the admin it names
            admin.PostText("/integration/tag/NewAction.aspx", "TagName", tag);
            // The new member's inbox holds just the reminder message, its template filled with the
            // posted tag name.
            Assert.Equal("New " + tag, reader.Rows("/integration/message/Inbox.aspx", "Common").Single()["Context"]);
            // Deleting a reminder leaves the application sites untouched and removes only its own
            // row.
            long sites = (long)Site.Db("select count(*) from Admin_ApplicationSite");
            Assert.Equal(1, admin.Json("/integration/app/RemindDeleteAction.aspx?ID=" + id)["my_state"]);
            Assert.Equal(sites, Site.Db("select count(*) from Admin_ApplicationSite"));
            Assert.Equal(0L, Site.Db("select count(*) from Admin_RemindModules where ID = " + id));
        }

        [Fact]
        public void JsonApiAnswersMapStatementsApplicationSettingsAndContextObjects()
        {
            Site admin = Site.Admin();
            string name = Site.Unique("json");
            string id = admin.PostText("/integration/module/NewAction.aspx", "ModuleName", name);
            // key names a mapped statement; with method=get and an ID it answers one object, and
            // without them a list.
            Assert.Equal(name, ((IDictionary)Parse(admin.Text("/Action/GetJson.aspx?key=Jobmate.Admin_Module.Admin_Module&method=get&ID=" + id)))["ModuleName"]);
            Assert.Contains(Site.Rows(Parse(admin.Text("/Action/GetJson.aspx?key=Jobmate.Admin_Module.Modules"))), r => (string)r["ID"] == id);
            // appkey answers with the setting as a JSON string, quotes included.
            Assert.Equal("\"Back end\"", admin.Text("/Action/GetJson.aspx?appkey=WebName"));
            // obj=User answers JSON when result=1 is given, and otherwise text that lists the
            // fields as name: value.
            Assert.Equal("admin", ((IDictionary)Parse(admin.Text("/Action/GetJson.aspx?obj=User&result=1")))["UserName"]);
            Assert.Contains("UserName: admin", admin.Text("/Action/GetJson.aspx?obj=User"));
            // An anonymous session is redirected.
            Assert.Equal(HttpStatusCode.Found, new Site().Get("/Action/GetJson.aspx?appkey=WebName").StatusCode);
        }

        [Fact]
        public void DeveloperToolsBrowseFoldersListTablesAndExportAModule()
        {
            Site admin = Site.Admin();
            // Each folder row has an ID; passing it back as id lists that folder's children.
            string folder = (string)Site.Rows(admin.Json("/Action/GetSystemDirectory.aspx")["dirlist"]).Single(r => (string)r["Name"] == "integration")["ID"];
            Assert.Contains(Site.Rows(admin.Json("/Action/GetSystemDirectory.aspx?id=" + folder)["dirlist"]), r => (string)r["Name"] == "Module");
            // t=dal switches to another tree, which holds a Zenrilia folder.
            Assert.Contains(Site.Rows(admin.Json("/Action/GetSystemDirectory.aspx?t=dal")["dirlist"]), r => (string)r["Name"] == "Zenrilia");
            Assert.Contains("Admin_PowerAllot", admin.Text("/Action/GetSystemTables.aspx"));

            // The module gets an action, a tag and a form field, all linked through ModuleID, and
            // the export must include each of them.
            string module = admin.PostText("/integration/module/NewAction.aspx", "ModuleName", Site.Unique("export"));
            admin.PostText("/integration/action/NewAction.aspx", "ActionName", "Exported", "ModuleID", module);
            admin.PostText("/integration/tag/NewAction.aspx", "TagName", "ExportedTag", "ModuleID", module);
            admin.PostText("/integration/formfield/NewAction.aspx", "FieldName", "ExportedField", "ModuleID", module);
            // The export answers SQL text for the administrator but is forbidden to a member.
            string sql = admin.Text("/Action/GetSystemModules.aspx?ID=" + module);
            Assert.Equal(HttpStatusCode.Forbidden, Site.Member(Site.Unique("dev"), out string _).Get("/Action/GetSystemModules.aspx?ID=" + module).StatusCode);
            Assert.Contains("insert into Admin_Module(", sql);
            Assert.Contains("'Exported'", sql);
            Assert.Contains("'ExportedTag'", sql);
            Assert.Contains("'ExportedField'", sql);
            // The script includes an allotment insert for a fixed power ID, whatever module was
            // exported.
            Assert.Contains("insert into Admin_PowerAllot values('d461c842-cef5-42a1-bc64-9d9800fe751f','", sql);
            // The module's own ID never appears in the script.
            Assert.DoesNotContain(module, sql);
        }
    }
}
