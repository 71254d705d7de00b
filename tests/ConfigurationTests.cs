/*
 * Integration tests that drive the site's category, custom-field and module-configuration pages
 * over HTTP through Site sessions. Each test checks the outcome both in the JSON or text a page
 * returns and directly in the database through Site.Db. Every test creates its own data under a
 * random PostType or a Site.Unique name, so rows left by other tests do not disturb the lookups
 * and trees it compares. The two helpers read the row arrays the pages return: Find picks one row
 * by a column value, and Names flattens a category tree into a string a single assertion can
 * compare.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Net;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Categories, custom fields and module configuration: J21-J23, J36-J39, J70-J73, J83, J90, J103, J115.
    /// </summary>
    public class ConfigurationTests
    {
        /// <summary>
        /// Folder where a custom field of Type 1 is expected to write its widget template. It is
        /// reached by going four levels up from the test binaries' base directory and then into
        /// web/Templates/integration/field/widget, so the test output folder must stay at that
        /// depth.
        /// </summary>
        private static readonly string widgets = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "web", "Templates", "integration", "field", "widget");

        /// <summary>
        /// Returns the first row whose column equals value, or null when none does. value.Equals is
        /// called on the expected string, so a null or non-string cell compares false instead of
        /// throwing. Every element of rows must be an IDictionary or the cast throws.
        /// </summary>
        private static IDictionary Find(object[] rows, string column, string value)
        {
            return rows.Cast<IDictionary>().FirstOrDefault(r => value.Equals(r[column]));
        }

        /// <summary>
        /// Writes each node as its ClassName followed by its children's names in parentheses,
        /// recursing through the Children array, and joins siblings with commas in the order the
        /// page sent them. For example, root holding a (with child a1) and b gives
        /// root(a(a1()),b()). An empty array gives an empty string, which is why leaves end in ().
        /// </summary>
        private static string Names(object[] tree)
        {
            return string.Join(",", tree.Cast<IDictionary>().Select(c => c["ClassName"] + "(" + Names((object[])c["Children"]) + ")"));
        }

        [Fact]
        public void CategoryTreeIsBuiltMovedAndDeletedWithItsBranch()
        {
            Site admin = Site.Admin();
            // Next's upper bound is exclusive, so the PostType is between 1000 and 999999; a type
            // of its own keeps this tree apart from other categories in the Classes table.
            string type = new Random().Next(1000, 1000000).ToString();
            // Each NewAction post returns the new category's ID as text. a and b are children of
            // root with Sort 1 and 2, and a1 is added under a.
            string root = admin.PostText("/integration/class/NewAction.aspx", "ClassName", "root", "PostType", type);
            string a = admin.PostText("/integration/class/NewAction.aspx", "ClassName", "a", "PostType", type, "ParentID", root, "Sort", "1");
            string b = admin.PostText("/integration/class/NewAction.aspx", "ClassName", "b", "PostType", type, "ParentID", root, "Sort", "2");
            admin.PostText("/integration/class/NewAction.aspx", "ClassName", "a1", "PostType", type, "ParentID", a);
            string list = "/integration/class/ManageList.aspx?PostType=" + type;
            // The expected string shows that siblings come back ordered by Sort and that children
            // are nested under their parent.
            Assert.Equal("root(a(a1()),b())", Names(admin.Rows(list, "ClassTree")));
            // Every create is expected to be logged in Admin_Events under its action path; the
            // check requires at least four rows because the table may also hold entries from other
            // runs.
            Assert.True((long)Site.Db("select count(*) from Admin_Events where Action like '/integration/class/NewAction.aspx%'") >= 4);

            Assert.Equal("b", ((IDictionary)admin.Json("/integration/class/Edit.aspx?ID=" + b)["Classes"])["ClassName"]);
            Assert.Equal("1", admin.PostText("/integration/class/EditAction.aspx", "ID", b, "ClassName", "b2"));
            // After b is given Sort 0 and a is given Sort 5, b (renamed b2) must come before a in
            // the tree, while a keeps its child a1.
            Assert.Equal("1", admin.Text("/integration/class/ClassUpAction.aspx?ID=" + b + "&Sort=0"));
            Assert.Equal("1", admin.Text("/integration/class/ClassDownAction.aspx?ID=" + a + "&Sort=5"));
            Assert.Equal("root(b2(),a(a1()))", Names(admin.Rows(list, "ClassTree")));

            // Deleting the root returns the number of rows removed: 4 here, for root, a, a1 and
            // b2. No category of this PostType remains afterwards, so a branch goes with its
            // parent.
            Assert.Equal("4", admin.Text("/integration/class/DeleteAction.aspx?ID=" + root));
            Assert.Equal(0L, Site.Db("select count(*) from Classes where PostType = " + type));
        }

        [Fact]
        public void CommonCategoriesAreManaged()
        {
            Site admin = Site.Admin();
            string type = new Random().Next(1000, 1000000).ToString();
            // The Common pages handle a single-level category; the new form is expected to offer
            // an ID in _NewClassID before anything is saved.
            Assert.NotNull(admin.Json("/integration/class/CommonNew.aspx?PostType=" + type)["_NewClassID"]);
            string id = admin.PostText("/integration/class/CommonNewAction.aspx", "ClassName", "study", "PostType", type);
            Assert.Equal("study()", Names(admin.Rows("/integration/class/CommonManageList.aspx?PostType=" + type, "ClassTree")));
            Assert.Equal("study", ((IDictionary)admin.Json("/integration/class/CommonEdit.aspx?ID=" + id)["Common"])["ClassName"]);
            Assert.Equal("1", admin.PostText("/integration/class/CommonEditAction.aspx", "ID", id, "ClassName", "studies"));
            Assert.Equal("1", admin.Text("/integration/class/CommonClassUpAction.aspx?ID=" + id + "&Sort=7"));
            // The posted Sort is stored on the row, which is checked by concatenating ClassName
            // and Sort in SQL: studies with Sort 7 gives studies7.
            Assert.Equal("studies7", Site.Db("select ClassName || Sort from Classes where ID = '" + id + "'"));
            Assert.Equal("1", admin.Text("/integration/class/CommonClassDownAction.aspx?ID=" + id + "&Sort=8"));
            Assert.Equal("1", admin.Text("/integration/class/CommonDeleteAction.aspx?ID=" + id));
            Assert.Equal(0L, Site.Db("select count(*) from Classes where ID = '" + id + "'"));
        }

        [Fact]
        public void PickersShowTheTreeOfTheRequestedType()
        {
            Site admin = Site.Admin();
            string type = new Random().Next(1000, 1000000).ToString();
            string root = admin.PostText("/integration/class/NewAction.aspx", "ClassName", "pick", "PostType", type);
            admin.PostText("/integration/class/NewAction.aspx", "ClassName", "leaf", "PostType", type, "ParentID", root);
            Assert.Equal("pick(leaf())", Names(admin.Rows("/integration/class/SelectClass.aspx?PostType=" + type, "ClassTree")));
            // SelectClass is asked for by the administrator, while SelectTreeValue is asked for by
            // a new Site with no sign-in, so this picker must also answer anonymous visitors with
            // the same tree.
            Assert.Equal("pick(leaf())", Names(new Site().Rows("/integration/class/SelectTreeValue.aspx?PostType=" + type, "ClassTree")));
        }

        [Fact]
        public void CustomFieldsWriteTheirWidgets()
        {
            Site admin = Site.Admin();
            string name = Site.Unique("Prop");
            // PostType 0 is the shared type that the field pages list under the Class0 key.
            string classID = admin.PostText("/integration/class/NewAction.aspx", "ClassName", name, "PostType", "0");
            Assert.NotNull(Find(admin.Rows("/integration/field/New.aspx", "Class0"), "ID", classID));
            // With Type 1 the field writes a widget file named after PropertyName, holding an
            // input with the default value; the file is read back from disk.
            string id = admin.PostText("/integration/field/NewAction.aspx", "ClassID", classID, "PropertyName", name, "FieldName", "Colour", "DefaultValue", "red", "Type", "1");
            string widget = Path.Combine(widgets, name + ".shtml");
            Assert.Contains("name=\"" + name + "\" value=\"red\"", File.ReadAllText(widget));
            // A second field on the same class, sent without Type or DefaultValue. FieldToJson
            // keyed by the class ID must name both field IDs, while keying it by the property name
            // gives empty text.
            string other = admin.PostText("/integration/field/NewAction.aspx", "ClassID", classID, "PropertyName", name + "b", "FieldName", "SiteName");
            string json = admin.Text("/integration/field/FieldToJson.aspx?key=" + classID);
            Assert.True(json.Contains(id) && json.Contains(other), json);
            Assert.Equal("", admin.Text("/integration/field/FieldToJson.aspx?key=" + name));
            // GetJson looked up by the SiteName key is expected to answer with a JSON array.
            Assert.StartsWith("[", admin.Text("/Action/GetJson.aspx?appkey=SiteName&result=1"));

            Assert.Equal("red", Find(admin.Rows("/integration/field/ManageList.aspx?ClassID=" + classID, "Fields"), "ID", id)["DefaultValue"]);
            Assert.Equal(name, ((IDictionary)admin.Json("/integration/field/Edit.aspx?ID=" + id)["Fields"])["PropertyName"]);
            // Editing with a new DefaultValue rewrites the same widget file, so red is replaced by
            // blue.
            Assert.Equal("1", admin.PostText("/integration/field/EditAction.aspx", "ID", id, "PropertyName", name, "FieldName", "Colour", "DefaultValue", "blue", "Type", "1"));
            Assert.Contains("value=\"blue\"", File.ReadAllText(widget));
            // FieldManageList is expected to echo the ParentClassID it was given back in its JSON.
            Assert.Equal("7", admin.Json("/integration/field/FieldManageList.aspx?ParentClassID=7")["ParentClassID"]);
            // Deleting takes the PropertyName as well as the ID, and removes both the widget file
            // and the field from the class's JSON.
            Assert.Equal("1", admin.Text("/integration/field/DeleteAction.aspx?ID=" + id + "&PropertyName=" + name));
            Assert.False(File.Exists(widget));
            Assert.DoesNotContain(id, admin.Text("/integration/field/FieldToJson.aspx?key=" + classID));

            // Common fields are stored in Admin_Config rather than under a class, and the new row
            // is expected to carry AppID 1.
            string app = admin.PostText("/integration/field/CommonNewAction.aspx", "PropertyName", name, "DefaultValue", "on");
            Assert.Equal(1, Site.Db("select AppID from Admin_Config where ID = '" + app + "'"));
            Assert.Equal("1", admin.PostText("/integration/field/CommonEditAction.aspx", "ID", app, "DefaultValue", "off"));
            Assert.Equal("off", Site.Db("select DefaultValue from Admin_Config where ID = '" + app + "'"));
            Assert.Equal("1", admin.Text("/integration/field/CommonDeleteAction.aspx?ID=" + app));
        }

        [Fact]
        public void WidgetsStayInTheirFolder()
        {
            Site admin = Site.Admin();
            string name = Site.Unique("Escape");
            // A PropertyName that starts with ../ must not produce a widget one folder above the
            // widget folder.
            admin.PostText("/integration/field/NewAction.aspx", "PropertyName", "../" + name, "FieldName", "x", "Type", "1");
            Assert.False(File.Exists(Path.Combine(widgets, "..", name + ".shtml")));
            // With Type 0 no widget file is written, even for an ordinary name.
            admin.PostText("/integration/field/NewAction.aspx", "PropertyName", name, "FieldName", "x", "Type", "0");
            Assert.False(File.Exists(Path.Combine(widgets, name + ".shtml")));
        }

        [Fact]
        public void ClassListsFollowTheirTypeAndEdits()
        {
            Site admin = Site.Admin();
            string name = Site.Unique("cached");
            string id = admin.PostText("/integration/class/NewAction.aspx", "ClassName", name, "PostType", "0");
            // A page without a PostType fills the shared type-0 list first.
            Assert.NotNull(Find(admin.Rows("/integration/listfield/New.aspx", "Class0"), "ID", id));
            Assert.NotNull(Find(admin.Rows("/integration/field/New.aspx", "Class0"), "ID", id));
            // After the rename, the next field/New.aspx list must already show the new name, so a
            // type-0 list filled by an earlier request cannot stay stale after an edit.
            admin.PostText("/integration/class/EditAction.aspx", "ID", id, "ClassName", name + "!", "PostType", "0");
            Assert.Equal(name + "!", Find(admin.Rows("/integration/field/New.aspx", "Class0"), "ID", id)["ClassName"]);
        }

        /// <summary>
        /// Each row gives the controller folder, the key under which ManageList and Edit return
        /// rows, the database table, the column set on create, and a column and value set on edit.
        /// level is the one case where the response key, Levels, differs from the table,
        /// Admin_Levels.
        /// </summary>
        [Theory]
        [InlineData("fieldlimit", "Admin_FieldLimits", "Admin_FieldLimits", "FieldName", "Roles", "admin")]
        [InlineData("flow", "Admin_Flows", "Admin_Flows", "FlowName", "Steps", "a,b")]
        [InlineData("formfield", "Admin_FormFields", "Admin_FormFields", "FieldName", "FieldTitle", "T")]
        [InlineData("level", "Levels", "Admin_Levels", "LevelName", "Remark", "r")]
        [InlineData("limitrecord", "Admin_LimitRecords", "Admin_LimitRecords", "RecordName", "LimitValue", "v")]
        [InlineData("listfield", "Admin_ListFields", "Admin_ListFields", "FieldName", "Width", "120")]
        [InlineData("nav", "Admin_Nav", "Admin_Nav", "NavName", "ClassID", "c1")]
        [InlineData("orderrecord", "Admin_OrderRecords", "Admin_OrderRecords", "RecordName", "OrderWay", "asc")]
        [InlineData("searchfield", "Admin_SearchFields", "Admin_SearchFields", "FieldName", "Operator", "like")]
        [InlineData("tablefun", "Admin_TableFun", "Admin_TableFun", "Fields", "FunBlockName", "block")]
        public void RecordsAreListedCreatedEditedAndDeleted(string controller, string statement, string table, string column, string editColumn, string editValue)
        {
            Site admin = Site.Admin();
            string path = "/integration/" + controller + "/", name = Site.Unique("n");
            // Counting the table before create, after create and after delete shows that create
            // adds exactly one row and delete removes it again.
            long before = (long)Site.Db("select count(*) from " + table);
            Assert.Equal(HttpStatusCode.OK, admin.Get(path + "New.aspx").StatusCode);
            string id = admin.PostText(path + "NewAction.aspx", column, name, "Sort", "3");
            // The list is asked for with size=100, and the new row is found in it by ID and must
            // hold the created name.
            Assert.Equal(name, Find(admin.Rows(path + "ManageList.aspx?size=100", statement), "ID", id)[column]);
            Assert.Equal(name, ((IDictionary)admin.Json(path + "Edit.aspx?ID=" + id)[statement])[column]);
            Assert.Equal("1", admin.PostText(path + "EditAction.aspx", "ID", id, editColumn, editValue));
            // ToString is applied because the edited column may come back from the database as a
            // number, while editValue is always a string.
            Assert.Equal(editValue, Site.Db("select " + editColumn + " from " + table + " where ID = '" + id + "'").ToString());
            Assert.Equal(before + 1, Site.Db("select count(*) from " + table));
            Assert.Equal("1", admin.Text(path + "DeleteAction.aspx?ID=" + id));
            Assert.Equal(before, Site.Db("select count(*) from " + table));
        }

        [Theory]
        [InlineData("formfield", "Admin_FormFields")]
        [InlineData("listfield", "Admin_ListFields")]
        [InlineData("searchfield", "Admin_SearchFields")]
        [InlineData("limitrecord", "Admin_LimitRecords")]
        [InlineData("orderrecord", "Admin_OrderRecords")]
        public void SharedItemsAreChosenIntoAModule(string controller, string table)
        {
            Site admin = Site.Admin();
            string module = Site.Unique("m");
            // ChooseShareAction adds an item named Title to the fresh module and returns a
            // 32-character ID for it.
            string id = admin.PostText("/integration/" + controller + "/ChooseShareAction.aspx", "ModuleID", module, "FieldName", "Title");
            Assert.Equal(32, id.Length);
            // Single requires exactly one row for the new module name, so one choose call adds one
            // row and no more.
            IDictionary row = (IDictionary)admin.Rows("/integration/" + controller + "/ChooseShare.aspx?ModuleID=" + module, table).Single();
            Assert.Equal(id, row["ID"]);
            Assert.Equal("Title", row["FieldName"]);
        }

        [Fact]
        public void ModuleFieldsFeedListAndSearchFieldsAndTablesGiveTheirColumns()
        {
            Site admin = Site.Admin();
            string module = Site.Unique("m");
            // A form field added to a module must be the only ModuleFormFields entry on both the
            // list-field and search-field New pages.
            string field = admin.PostText("/integration/formfield/NewAction.aspx", "ModuleID", module, "FieldName", "Title");
            Assert.Equal(field, ((IDictionary)admin.Rows("/integration/listfield/New.aspx?ModuleID=" + module, "ModuleFormFields").Single())["ID"]);
            Assert.Equal(field, ((IDictionary)admin.Rows("/integration/searchfield/New.aspx?ModuleID=" + module, "ModuleFormFields").Single())["ID"]);
            // GetTableFields writes one option element per column of the named table, and empty
            // text for a table that does not exist.
            string options = admin.Text("/integration/searchfield/GetTableFields.aspx?Table=Admin_Nav");
            Assert.Contains("<option value=\"NavName\">NavName</option>", options);
            // formfield/New.aspx carries each table's columns under a key made of the table name
            // followed by __FIELDS__, which Site.Rows turns into rows that have a Name.
            Assert.Contains(Site.Rows(admin.Row("/integration/formfield/New.aspx", "Tables")["Admin_Nav__FIELDS__"]), c => (string)c["Name"] == "NavName");
            Assert.Equal("", admin.Text("/integration/searchfield/GetTableFields.aspx?Table=Nothing"));

            // Opening orderrecord/New.aspx must not insert a row by itself, which comparing the
            // count before and after the request shows.
            long orders = (long)Site.Db("select count(*) from Admin_OrderRecords");
            admin.Get("/integration/orderrecord/New.aspx");
            Assert.Equal(orders, Site.Db("select count(*) from Admin_OrderRecords"));
        }

        [Fact]
        public void LevelProfileIsForAdministrators()
        {
            Site admin = Site.Admin();
            // NewLongAction returns the new level's ID. LevelProfile must list MinIntegral as the
            // integer 100, because comparing with the int 100 fails for any other numeric type.
            string id = admin.PostText("/integration/level/NewLongAction.aspx", "LevelName", Site.Unique("gold"), "MinIntegral", "100");
            Assert.Equal(100, Find(admin.Rows("/integration/level/LevelProfile.aspx", "Levels"), "ID", id)["MinIntegral"]);
            Assert.Equal("1", admin.PostText("/integration/level/LevelProfileAction.aspx", "ID", id, "MaxIntegral", "500"));
            Assert.Equal(500, Site.Db("select MaxIntegral from Admin_Levels where ID = '" + id + "'"));

            // A plain member is created with a password and then signed in through LoginAction on
            // a new Site, so that its requests come from that member.
            string user = Site.Unique("member");
            admin.PostText("/integration/user/NewAction.aspx", "UserName", user, "Pwd", "secret");
            Site member = new Site();
            member.Post("/integration/user/LoginAction.aspx", "userName", user, "pwd", "secret");
            // The member's post must be refused with 403 Forbidden and leave MaxIntegral at 500,
            // so LevelProfileAction acts for administrators only.
            Assert.Equal(HttpStatusCode.Forbidden, member.Post("/integration/level/LevelProfileAction.aspx", "ID", id, "MaxIntegral", "1").StatusCode);
            Assert.Equal(500, Site.Db("select MaxIntegral from Admin_Levels where ID = '" + id + "'"));
        }
    }
}
