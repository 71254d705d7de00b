/*
 * Integration tests for ads, ad blocks, ad types, about entries, activities, information, news,
 * tags, visitor logs and votes. Each test acts as an administrator through Site.Admin, as a member
 * with a chosen role through Site.Member, or as an anonymous new Site, drives the pages over HTTP
 * and checks the returned JSON or HTML and the rows Site.Db reads back. Site.Unique names keep
 * each test's rows apart, so Single and exact counts can be used. Anonymous visitors are sent to
 * the login page, members may change only their own rows, and an unknown ID gives a page that
 * calls history.back().
 */
using System;
using System.Collections;
using System.Linq;
using System.Net;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Ads, about us, activities, information, news, tags, visitor logs and votes
    /// (J10-J14, J17, J18, J61, J62, J84-J86, J116, J117, J122-J124).
    /// </summary>
    public class ContentTests
    {
        [Fact]
        public void AdministratorManagesAds()
        {
            Site admin = Site.Admin();
            string block = Site.Unique("b");
            // The ad name holds an apostrophe, a comma and a closing parenthesis, and it must be
            // stored and listed back unchanged.
            string id = admin.PostText("/integration/ad/NewAction.aspx", "ADName", "O'Brien, ) ad", "ADBlockID", block, "LinkURL", "http://example.com/");
            Assert.Equal("O'Brien, ) ad", admin.Rows("/integration/ad/ManageList.aspx?ADBlockID=" + block, "AD").Single()["ADName"]);
            // The New page carries no AD row, so Row is expected to give null there.
            Assert.Null(admin.Row("/integration/ad/New.aspx", "AD"));
            Assert.Equal("1", admin.PostText("/integration/ad/EditAction.aspx", "ID", id, "ADName", "Bob's ad"));
            Assert.Equal("Bob's ad", admin.Row("/integration/ad/Edit.aspx?ID=" + id, "AD")["ADName"]);
            // GetJs echoes the form parameter back to a signed-in administrator, while a new Site
            // with no sign-in is redirected to the login page.
            Assert.Equal("AD", admin.Json("/integration/ad/GetJs.aspx?form=AD")["form"]);
            Site.AssertRedirect(new Site().Get("/integration/ad/GetJs.aspx"), "/integration/user/Login.aspx");
            Assert.Equal("1", admin.Text("/integration/ad/DeleteAction.aspx?ID=" + id));
            Assert.Equal(0L, Site.Db("select count(*) from AD where ID = '" + id + "'"));
        }

        [Fact]
        public void AdministratorManagesAdBlocks()
        {
            Site admin = Site.Admin();
            string name = Site.Unique("block");
            string id = admin.PostText("/integration/adblock/NewAction.aspx", "BlockName", name, "Width", "300", "Height", "50");
            Assert.Contains(admin.Rows("/integration/adblock/New.aspx", "ADBlocks"), row => (string)row["BlockName"] == name);
            Assert.Equal(300, admin.Row("/integration/adblock/Edit.aspx?ID=" + id, "ADBlocks")["Width"]);
            Assert.Equal("1", admin.PostText("/integration/adblock/EditAction.aspx", "ID", id, "Width", "468"));
            // The list is asked for with size=200 and must hold the block with its new width of
            // 468, read as an int, under its string ID.
            Assert.Contains(admin.Rows("/integration/adblock/ManageList.aspx?size=200", "ADBlocks"), row => (int)row["Width"] == 468 && (string)row["ID"] == id);
            Assert.Equal("1", admin.Text("/integration/adblock/DeleteAction.aspx?ID=" + id));
            Assert.Equal(0L, Site.Db("select count(*) from ADBlocks where ID = '" + id + "'"));
        }

        [Fact]
        public void AdministratorManagesAdTypesFilteringTheListByItsPrefix()
        {
            Site admin = Site.Admin();
            string name = Site.Unique("type");
            string id = admin.PostText("/integration/adtype/NewAction.aspx", "ADTypeName", name);
            Assert.Equal(name, Site.Db("select ADTypeName from ADType where ID = '" + id + "'"));
            // ck_ad_type_name filters the list by name prefix: the exact name finds the one new
            // type, and after the rename to name plus x, a filter of name plus y finds nothing.
            Assert.Equal(id, admin.Rows("/integration/adtype/ManageList.aspx?ck_ad_type_name=" + name, "ADType").Single()["ID"]);
            Assert.Equal(name, ((IDictionary)admin.Json("/integration/adtype/Edit.aspx?ID=" + id)["ADType"])["ADTypeName"]);
            Assert.Equal("1", admin.PostText("/integration/adtype/EditAction.aspx", "ID", id, "ADTypeName", name + "x"));
            Assert.Empty(admin.Rows("/integration/adtype/ManageList.aspx?ck_ad_type_name=" + name + "y", "ADType"));
            Assert.Equal("1", admin.Text("/integration/adtype/DeleteAction.aspx?ID=" + id));
            Assert.Equal(0L, Site.Db("select count(*) from ADType where ID = '" + id + "'"));
        }

        [Fact]
        public void AdministratorManagesAboutEntries()
        {
            Site admin = Site.Admin();
            string id = admin.PostText("/integration/about/NewLongAction.aspx", "AboutTitle", "about", "AboutContent", "<p>us</p>");
            // NewLongAction returns a numeric ID that must parse as a long greater than zero.
            Assert.True(long.Parse(id) > 0);
            // The HTML content is stored and returned as it was sent, tags included.
            Assert.Equal("<p>us</p>", admin.Row("/integration/about/Edit.aspx?ID=" + id, "About")["AboutContent"]);
            Assert.Equal("1", admin.PostText("/integration/about/EditAction.aspx", "ID", id, "AboutContent", "we"));
            Assert.Contains(admin.Rows("/integration/about/ManageList.aspx?size=200", "About"), row => (string)row["ID"] == id && (string)row["AboutContent"] == "we");
            Assert.Equal("1", admin.Text("/integration/about/DeleteAction.aspx?ID=" + id));
            Assert.Equal(0L, Site.Db("select count(*) from About where ID = '" + id + "'"));
        }

        [Fact]
        public void AboutPageNeedsSignInAndGoesBackWhenMissing()
        {
            Site admin = Site.Admin();
            string id = admin.PostText("/integration/about/NewAction.aspx", "AboutTitle", "read", "AboutContent", "text");
            // An anonymous request for the detail page is redirected to login with a ReturnURL
            // parameter attached; the signed-in administrator gets the entry under Common_.
            Site.AssertRedirect(new Site().Get("/integration/about/CommonDetail_.aspx?ID=" + id), "/integration/user/Login.aspx?ReturnURL=");
            Assert.Equal("text", admin.Row("/integration/about/CommonDetail_.aspx?ID=" + id, "Common_")["AboutContent"]);
            Assert.Contains("history.back()", admin.Text("/integration/about/CommonDetail_.aspx?ID=missing"));
        }

        [Fact]
        public void AdministratorManagesActivitiesAndTheirTags()
        {
            Site admin = Site.Admin();
            string cls = Site.Unique("c");
            // The tag text is split on the full-width comma, spaces and the slash, so x， y/z
            // becomes the three tags x, y and z.
            string id = admin.PostText("/integration/active/NewLongAction.aspx", "ActiveName", "run", "ClassID", cls, "Tags", "x， y/z");
            // The subquery orders tags by ID, so group_concat reads the names back joined by
            // commas in the order they were stored.
            Assert.Equal("x,y,z", Site.Db("select group_concat(TagName) from (select TagName from Tags where TargetID = '" + id + "' order by ID)"));
            // Rows created by the administrator carry this fixed UserID; the news and visitor-log
            // tests expect the same value.
            Assert.Equal("5f1c2a9e-0d3b-4c6a-9e21-7a4b8c0d1e2f", Site.Db("select UserID from Actives where ID = '" + id + "'"));
            IDictionary edit = admin.Json("/integration/active/Edit.aspx?ID=" + id);
            Assert.Equal("run", ((IDictionary)edit["Actives"])["ActiveName"]);
            Assert.Equal(3, ((object[])edit["Tags"]).Length);
            Assert.NotNull(admin.Json("/integration/active/New.aspx")["ClassTree"]);
            // Editing with Tags w replaces the earlier three tags instead of adding to them.
            Assert.Equal("1", admin.PostText("/integration/active/EditAction.aspx", "ID", id, "ActiveName", "walk", "Tags", "w"));
            Assert.Equal("w", Site.Db("select group_concat(TagName) from Tags where TargetID = '" + id + "'"));
            Assert.Equal("walk", admin.Rows("/integration/active/ManageList.aspx?ClassID=" + cls, "Actives").Single()["ActiveName"]);
            Assert.Equal("1", admin.Text("/integration/active/DeleteAction.aspx?ID=" + id));
            Assert.Equal(0L, Site.Db("select count(*) from Actives where ID = '" + id + "'"));
        }

        [Fact]
        public void ActivityCreateNeedsASignInAndEditAnID()
        {
            Site admin = Site.Admin();
            // An anonymous post to NewAction is redirected to login, while the administrator's
            // post returns the new ID, which the SQL below uses as quoted text.
            Site.AssertRedirect(new Site().Post("/integration/active/NewAction.aspx", "ActiveName", "x"), "/integration/user/Login.aspx");
            string guid = admin.PostText("/integration/active/NewAction.aspx", "ActiveName", "guid");
            Assert.Equal("guid", Site.Db("select ActiveName from Actives where ID = '" + guid + "'"));
            Assert.Equal("1", admin.PostText("/integration/active/EditAction.aspx", "ID", guid, "ActiveName", "edited"));
            // An EditAction post without an ID returns this error message and changes nothing, so
            // the row keeps the name edited.
            Assert.Equal("식별자가 전송되지 않았습니다.", admin.PostText("/integration/active/EditAction.aspx", "ActiveName", "no"));
            Assert.Equal("edited", Site.Db("select ActiveName from Actives where ID = '" + guid + "'"));
        }

        [Fact]
        public void MembersBrowseActivities()
        {
            Site admin = Site.Admin();
            string cls = Site.Unique("c");
            string id = admin.PostText("/integration/active/NewLongAction.aspx", "ActiveName", "latest", "ClassID", cls);
            string member;
            // Site.Member gives a signed-in member session created with an empty Roles value and
            // returns the member's ID through the out parameter.
            Site site = Site.Member(Site.Unique("m"), out member, "Roles", "");
            // ActiveIndex shows the newest activity; ordering by CreateTime and then rowid, both
            // descending, gives one expected answer even when rows share a creation time.
            Assert.Equal(Site.Db("select ID from Actives order by CreateTime desc, rowid desc limit 1"), site.Row("/integration/active/ActiveIndex.aspx", "Actives")["ID"]);
            Assert.Equal(id, site.Rows("/integration/active/CommonManageList_.aspx?ClassID=" + cls, "Common_").Single()["ID"]);
            Assert.Equal("latest", site.Row("/integration/active/CommonDetail_.aspx?ID=" + id, "Common_")["ActiveName"]);
            // ID 0 matches no activity, so the detail page answers with a script that calls
            // history.back().
            Assert.Contains("history.back()", site.Text("/integration/active/CommonDetail_.aspx?ID=0"));
        }

        [Fact]
        public void MembersPostInformationAndAdministratorsManageIt()
        {
            string userid;
            // The member is given a role that may post information; the administrator's own post
            // to info/NewAction is refused with this message.
            Site member = Site.Member(Site.Unique("m"), out userid, "Roles", "高级会员");
            Site admin = Site.Admin();
            string cls = Site.Unique("c");
            Assert.Equal("无权使用!", admin.PostText("/integration/info/NewAction.aspx", "Title", "no", "ClassID", cls));
            // The member's NewAction answers with JSON whose my_state field holds the new
            // information ID, parsed here with JavaScriptSerializer.
            IDictionary created = (IDictionary)new System.Web.Script.Serialization.JavaScriptSerializer().DeserializeObject(
                member.PostText("/integration/info/NewAction.aspx", "Title", "info", "ClassID", cls, "Content", "<b>hi</b>", "Tags_", "a b"));
            string id = (string)created["my_state"];
            Assert.Equal(userid, Site.Db("select UserID from Infos where ID = '" + id + "'"));
            // Tags_ a b is split on the space into the tags a and b, stored against the
            // information ID and owned by the member who posted it.
            Assert.Equal("a,b", Site.Db("select group_concat(TagName) from Tags where TargetID = '" + id + "'"));
            Assert.Equal("<b>hi</b>", admin.Row("/integration/info/Edit.aspx?ID=" + id, "Infos")["Content"]);
            // The administrator's edit with Tags_ c replaces both earlier tags.
            Assert.Equal("1", admin.PostText("/integration/info/EditAction.aspx", "ID", id, "Title", "edited", "Tags_", "c"));
            Assert.Equal("c", Site.Db("select group_concat(TagName) from Tags where TargetID = '" + id + "'"));
            Assert.Equal("edited", admin.Rows("/integration/info/ManageList.aspx?ClassID=" + cls, "Infos").Single()["Title"]);
            Assert.Equal("1", admin.Text("/integration/info/DeleteAction.aspx?ID=" + id));
            Assert.Equal(0L, Site.Db("select count(*) from Infos where ID = '" + id + "'"));
        }

        [Fact]
        public void InformationContentKeepsLocalImagesAndSavesRemoteOnes()
        {
            string userid;
            Site member = Site.Member(Site.Unique("m"), out userid, "Roles", "企业");
            byte[] png = FileTests.Png(8, 8);
            string remote = Site.Url.Replace("127.0.0.1", "localhost") + FileTests.Upload(member, "/integration/user/UploadImageAction.aspx", "r.png", png);
            string content = "<img src=\"/a.png\"><img alt=\"r\" src=\"" + remote + "\">";
            string id = (string)((IDictionary)new System.Web.Script.Serialization.JavaScriptSerializer().DeserializeObject(
                member.PostText("/integration/info/NewAction.aspx", "Title", "img", "Content", content)))["my_state"];
            string saved = (string)Site.Db("select Content from Infos where ID = '" + id + "'");
            // The saved content keeps /a.png untouched and rewrites the absolute src to a file
            // under /upload/users/ followed by the member's ID.
            Assert.StartsWith("<img src=\"/a.png\"><img alt=\"r\" src=\"/upload/users/" + userid + "/", saved);
            // The path runs from /upload/ to just before the last two characters, the closing
            // quote and > of the second img; for content ending src="/upload/users/u/f.png"> it
            // gives /upload/users/u/f.png.
            string file = saved.Substring(saved.IndexOf("/upload/"), saved.Length - saved.IndexOf("/upload/") - 2);
            // Fetching that path must return exactly the uploaded bytes, so the remote image was
            // saved byte for byte.
            Assert.Equal(png, member.Bytes(file));
        }

        [Fact]
        public void InformationIsListedAsJsonAndPagesAndVisitsAreLogged()
        {
            string userid;
            Site member = Site.Member(Site.Unique("m"), out userid, "Roles", "投资人");
            string cls = Site.Unique("c");
            string id = (string)((IDictionary)new System.Web.Script.Serialization.JavaScriptSerializer().DeserializeObject(
                member.PostText("/integration/info/NewAction.aspx", "Title", "public", "ClassID", cls, "Content", "body")))["my_state"];
            // GetListToJson answers an anonymous Site with a JSON array containing the new ID, and
            // with [] for a class that has no information.
            Assert.Contains("\"ID\":\"" + id + "\"", new Site().Text("/integration/info/GetListToJson.aspx?ClassID=" + cls));
            Assert.Equal("[]", new Site().Text("/integration/info/GetListToJson.aspx?ClassID=none"));
            Assert.Contains("CommonDetail_.aspx?ID=" + id + "\">public</a>", member.Text("/integration/info/CommonManageList_.aspx?ClassID=" + cls));
            Assert.Contains("<h1>public</h1>", member.Text("/integration/info/CommonDetail_.aspx?ID=" + id));
            // Opening the detail page as the member records a Viewers row whose UserID is that
            // member.
            Assert.Equal(userid, Site.Db("select UserID from Viewers where TargetID = '" + id + "'"));
        }

        [Fact]
        public void AdministratorManagesNewsWithTagsAndState()
        {
            Site admin = Site.Admin();
            string cls = Site.Unique("c");
            // Tags p q gives two tags, which Edit returns in its Tags array.
            string id = admin.PostText("/integration/news/NewAction.aspx", "Title", "news", "ClassID", cls, "Tags", "p q");
            Assert.Equal("5f1c2a9e-0d3b-4c6a-9e21-7a4b8c0d1e2f", Site.Db("select UserID from News where ID = '" + id + "'"));
            Assert.Equal(id, admin.Rows("/integration/news/ManageList.aspx?ClassID=" + cls, "News").Single()["ID"]);
            Assert.NotNull(admin.Json("/integration/news/New.aspx")["ClassTree"]);
            IDictionary edit = admin.Json("/integration/news/Edit.aspx?ID=" + id);
            Assert.Equal("news", ((IDictionary)edit["News"])["Title"]);
            Assert.Equal(2, ((object[])edit["Tags"]).Length);
            Assert.Equal("1", admin.PostText("/integration/news/EditAction.aspx", "ID", id, "Title", "edited", "Tags", "r"));
            Assert.Equal("r", Site.Db("select group_concat(TagName) from Tags where TargetID = '" + id + "'"));
            // OperatorAction sets State from the query; ToString is used because State may come
            // back from the database as a number.
            Assert.Equal("1", admin.Text("/integration/news/OperatorAction.aspx?ID=" + id + "&State=1"));
            Assert.Equal("1", Site.Db("select State from News where ID = '" + id + "'").ToString());
            string longId = admin.PostText("/integration/news/NewLongAction.aspx", "Title", "long", "Tags", "s");
            Assert.True(long.Parse(longId) > 0);
            // Deleting a news item also deletes its tags, so both counts fall to zero.
            Assert.Equal("1", admin.Text("/integration/news/DeleteAction.aspx?ID=" + longId));
            Assert.Equal(0L, Site.Db("select count(*) from News where ID = '" + longId + "'"));
            Assert.Equal(0L, Site.Db("select count(*) from Tags where TargetID = '" + longId + "'"));
        }

        [Fact]
        public void MembersManageOnlyTheirOwnNewsAndCannotPostTwiceIn30Seconds()
        {
            string userid;
            Site member = Site.Member(Site.Unique("m"), out userid, "Roles", "");
            Site admin = Site.Admin();
            // CommonNewAction stores the signed-in member as UserID. A second post straight after
            // is refused with -1, and no row titled again is saved.
            string id = member.PostText("/integration/news/CommonNewAction.aspx", "Title", "mine", "Tags", "t");
            Assert.Equal(userid, Site.Db("select UserID from News where ID = '" + id + "'"));
            Assert.Equal("-1", member.PostText("/integration/news/CommonNewAction.aspx", "Title", "again"));
            Assert.Equal(0L, Site.Db("select count(*) from News where Title = 'again' and UserID = '" + userid + "'"));
            // CommonNewLongAction still succeeds right after, so CommonManageList holds the
            // member's two news items, mine and long.
            string longId = member.PostText("/integration/news/CommonNewLongAction.aspx", "Title", "long", "Tags", "u");
            Assert.Equal(2, member.Rows("/integration/news/CommonManageList.aspx", "Common").Length);
            Assert.NotNull(member.Json("/integration/news/CommonNew.aspx")["ClassTree"]);
            Assert.Equal("mine", member.Row("/integration/news/CommonEdit.aspx?ID=" + id, "Common")["Title"]);
            // The administrator gets no Common row for the member's news, and its CommonEditAction
            // returns 0 and leaves the tags at t, so the Common pages act only on the signed-in
            // user's own rows.
            Assert.Null(admin.Row("/integration/news/CommonEdit.aspx?ID=" + id, "Common"));
            Assert.Equal("0", admin.PostText("/integration/news/CommonEditAction.aspx", "ID", id, "Title", "taken", "Tags", "x"));
            Assert.Equal("t", Site.Db("select group_concat(TagName) from Tags where TargetID = '" + id + "'"));
            Assert.Equal("1", member.PostText("/integration/news/CommonEditAction.aspx", "ID", id, "Title", "changed"));
            Assert.Equal("changed", Site.Db("select Title from News where ID = '" + id + "'"));
            // The administrator's delete returns 0 and the tag stays; only the owner's delete
            // returns 1 and also removes the tag.
            Assert.Equal("0", admin.Text("/integration/news/CommonDeleteAction.aspx?ID=" + longId));
            Assert.Equal(1L, Site.Db("select count(*) from Tags where TargetID = '" + longId + "'"));
            Assert.Equal("1", member.Text("/integration/news/CommonDeleteAction.aspx?ID=" + longId));
            Assert.Equal(0L, Site.Db("select count(*) from Tags where TargetID = '" + longId + "'"));
        }

        [Fact]
        public void ReadersSeeNewsByListTagAndSubjectAndVisitsAreLogged()
        {
            Site admin = Site.Admin();
            string cls = Site.Unique("c"), tag = Site.Unique("t");
            string id = admin.PostText("/integration/news/NewAction.aspx", "Title", "read", "ClassID", cls, "Tags", tag);
            Assert.Equal(id, admin.Rows("/integration/news/CommonManageList_.aspx?ClassID=" + cls, "Common_").Single()["ID"]);
            IDictionary detail = admin.Json("/integration/news/CommonDetail_.aspx?ID=" + id);
            Assert.Equal("read", ((IDictionary)detail["Common_"])["Title"]);
            Assert.Equal(tag, ((IDictionary)((object[])detail["Tags"])[0])["TagName"]);
            // Opening the detail page logs exactly one Viewers row for the news ID.
            Assert.Equal(1L, Site.Db("select count(*) from Viewers where TargetID = '" + id + "'"));
            Assert.Contains("history.back()", admin.Text("/integration/news/CommonDetail_.aspx?ID=missing"));

            // TagView lists the news that carry the tag, reports commend_count as the int 1, and
            // logs a Viewers row with TableKey Tags, the tag name as TargetID and PostType 01.
            IDictionary view = admin.Json("/integration/news/TagView.aspx?TagName=" + tag);
            Assert.Equal(id, ((IDictionary)((object[])view["News"])[0])["ID"]);
            Assert.Equal(1, view["commend_count"]);
            Assert.Equal("01", Site.Db("select PostType from Viewers where TableKey = 'Tags' and TargetID = '" + tag + "'"));
            // SubjectList returns the news of the class together with the category tree.
            IDictionary subjects = admin.Json("/integration/news/SubjectList.aspx?ClassID=" + cls);
            Assert.Equal(id, ((IDictionary)((object[])subjects["News"])[0])["ID"]);
            Assert.NotNull(subjects["ClassTree"]);
        }

        [Fact]
        public void AdministratorManagesModuleTagsAndListsAModulesItemsByType()
        {
            Site admin = Site.Admin();
            string module = Site.Unique("mod");
            string id = admin.PostText("/integration/tag/NewAction.aspx", "TagName", "tag", "ModuleID", module);
            Assert.Equal("tag", admin.Row("/integration/tag/Edit.aspx?ID=" + id, "Admin_Tags")["TagName"]);
            Assert.NotNull(admin.Json("/integration/tag/New.aspx")["User"]);
            Assert.Equal("1", admin.PostText("/integration/tag/EditAction.aspx", "ID", id, "TagName", "renamed"));
            Assert.Equal("renamed", admin.Rows("/integration/tag/ManageList.aspx?ModuleID=" + module, "Admin_Tags").Single()["TagName"]);
            Assert.Equal("1", admin.Text("/integration/tag/DeleteAction.aspx?ID=" + id));
            Assert.Equal(0L, Site.Db("select count(*) from Admin_Tags where ID = '" + id + "'"));

            // The position in this array matches the type number GetItems takes, so tables[type -
            // 1] gives type 1 Admin_FormFields and type 5 Admin_OrderRecords.
            string[] tables = { "Admin_FormFields", "Admin_ListFields", "Admin_SearchFields", "Admin_LimitRecords", "Admin_OrderRecords" };
            for (int type = 1; type <= 5; type++)
            {
                // A row is written straight into the table with FieldName f plus the type number,
                // for example f3 into Admin_LimitRecords, and GetItems for that type and module
                // must return only that row.
                Site.Db("insert into " + tables[type - 1] + "(ID, ModuleID, FieldName) values('" + Guid.NewGuid() + "', '" + module + "', 'f" + type + "')");
                Assert.Equal("f" + type, admin.Rows("/integration/tag/GetItems.aspx?type=" + type + "&ModuleID=" + module, "list").Single()["FieldName"]);
            }
        }

        [Fact]
        public void VisitorLogsListEveryVisitAndAMembersOwnVisitors()
        {
            string userid;
            Site member = Site.Member(Site.Unique("m"), out userid, "Roles", "");
            Site admin = Site.Admin();
            // The administrator opening the member's detail page logs a visit that has the member
            // as TargetID and the administrator's fixed UserID.
            admin.Text("/integration/user/UserDetail.aspx?ID=" + userid);
            IDictionary visit = admin.Rows("/integration/viewer/ManageList.aspx?TargetID=" + userid, "Viewers").Single();
            Assert.Equal("5f1c2a9e-0d3b-4c6a-9e21-7a4b8c0d1e2f", visit["UserID"]);
            // CommonManageList_ lists only visits to the signed-in user: the member sees this
            // visit, while the administrator passing the member's ID as TargetID still does not
            // get it, so the query string cannot widen the list.
            Assert.Equal(userid, member.Rows("/integration/viewer/CommonManageList_.aspx", "Common_").Single()["TargetID"]);
            Assert.DoesNotContain(admin.Rows("/integration/viewer/CommonManageList_.aspx?TargetID=" + userid, "Common_"), row => (string)row["TargetID"] == userid);
        }

        [Fact]
        public void AdministratorManagesVotes()
        {
            Site admin = Site.Admin();
            string id = admin.PostText("/integration/vote/NewAction.aspx", "Title", "poll", "VoteTotal", "2");
            // VoteTotal must come back as the int 2.
            Assert.Equal(2, admin.Row("/integration/vote/Edit.aspx?ID=" + id, "Votes")["VoteTotal"]);
            Assert.NotNull(admin.Json("/integration/vote/New.aspx")["User"]);
            Assert.Equal("1", admin.PostText("/integration/vote/EditAction.aspx", "ID", id, "Title", "poll2"));
            Assert.Contains(admin.Rows("/integration/vote/ManageList.aspx?size=200", "Votes"), row => (string)row["Title"] == "poll2");
            Assert.Equal("1", admin.Text("/integration/vote/DeleteAction.aspx?ID=" + id));
            Assert.Equal(0L, Site.Db("select count(*) from Votes where ID = '" + id + "'"));
        }

        [Fact]
        public void AnswersAreJoinedUpToVoteTotalKeepingTheGaps()
        {
            Site admin = Site.Admin();
            string id = admin.PostText("/integration/vote/NewAction.aspx", "Title", "ballot", "VoteTotal", "3");
            string userid;
            Site member = Site.Member(Site.Unique("m"), out userid, "Roles", "");
            Assert.Equal("ballot", admin.Row("/integration/vote/CommonEdit.aspx?ID=" + id, "Votes")["Title"]);
            // Answers are joined with | from Answer1 up to AnswerN, where N is VoteTotal. Answer2
            // is missing, so its place stays empty and the result is Yes||No; Answer4 lies beyond
            // VoteTotal 3 and is dropped.
            Assert.Equal("1", admin.PostText("/integration/vote/CommonEditAction.aspx", "ID", id, "VoteTotal", "3", "Answer1", "Yes", "Answer3", "No", "Answer4", "Maybe"));
            Assert.Equal("Yes||No", member.Row("/integration/vote/CommonDetail_.aspx?ID=" + id, "Common_")["Answer"]);
            // A GET to CommonEdit_ with VoteTotal 2 joins A|B the same way and also saves it, as
            // the database check that follows shows.
            IDictionary wizard = member.Json("/integration/vote/CommonEdit_.aspx?ID=" + id + "&VoteTotal=2&Answer1=A&Answer2=B");
            Assert.Equal("A|B", wizard["Answer"]);
            Assert.Equal("A|B", Site.Db("select Answer from Votes where ID = '" + id + "'"));
            // Posting only the ID, with no VoteTotal and no answers, leaves the stored Answer as
            // empty text.
            Assert.Equal("1", admin.PostText("/integration/vote/CommonEditAction.aspx", "ID", id));
            Assert.Equal("", Site.Db("select Answer from Votes where ID = '" + id + "'"));
            Assert.Contains("history.back()", member.Text("/integration/vote/CommonDetail_.aspx?ID=missing"));
        }
    }
}
