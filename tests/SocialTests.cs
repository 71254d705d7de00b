/*
 * Checks the social pages (friends, friend links, link exchange requests, groups, invitations and
 * messages) through Site sessions, with members from MemberTests.NewMember and back-office
 * sessions from Site.Admin. Creation posts answer with the new row's ID, updates and deletions
 * with "1" or "0", and each result is read back through list pages (Rows takes the name of the
 * array to read), detail pages (Json) or Site.Db. A recurring rule is ownership: another member's
 * session gets "0" or a null record for rows it does not own, while the owner succeeds. Because
 * every test uses fresh members, lists scoped to them hold exactly the rows the test made, which
 * is what the Single calls rely on.
 */
using System.Collections;
using System.Linq;
using System.Web.Script.Serialization;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Friends, friend links, link exchange, groups, invitations and messages (J43-J53 J65 J74-J76).
    /// </summary>
    public class SocialTests
    {
        [Fact]
        public void AddAFriendAndListFriends()
        {
            MemberTests.NewMember(Site.Unique("friend"), out string friend);
            Site member = MemberTests.NewMember(Site.Unique("owner"), out string owner);
            // The reply is the friendship row's ID, owned by the posting member.
            string id = member.PostText("/integration/friend/NewAction.aspx", "FriendID", friend);
            Assert.Equal(owner, Site.Db("select UserID from Friends where ID = '" + id + "'"));
            // The owner is new, so the list holds only this friend.
            Assert.Equal(friend, member.Rows("/integration/friend/CommonManageList.aspx", "Common").Single()["FriendID"]);
        }

        [Fact]
        public void AdministratorManagesFriendLinks()
        {
            Site admin = Site.Admin();
            // The reply is the new link's ID, used for the edit, the listing and the final delete.
            string id = admin.PostText("/integration/friendlink/NewAction.aspx", "LinkName", "Example", "LinkURL", "http://example.com");
            Assert.Equal("Example", ((IDictionary)admin.Json("/integration/friendlink/Edit.aspx?ID=" + id)["FriendLinks"])["LinkName"]);
            Assert.Equal("1", admin.PostText("/integration/friendlink/EditAction.aspx", "ID", id, "LinkName", "Renamed"));
            Assert.Contains(admin.Rows("/integration/friendlink/ManageList.aspx?size=100", "FriendLinks"), r => (string)r["LinkName"] == "Renamed");
            Assert.Equal("1", admin.Text("/integration/friendlink/DeleteAction.aspx?ID=" + id));
        }

        [Fact]
        public void MembersKeepTheirOwnLinksAndThePublicListShowsTheSitesLinks()
        {
            string name = Site.Unique("link");
            Site member = MemberTests.NewMember(Site.Unique("links"), out string owner);
            // A link with a URL and one posted through the long form with just a name both count,
            // giving two rows for this new member.
            string id = member.PostText("/integration/friendlink/CommonNewAction.aspx", "LinkName", name, "LinkURL", "http://" + name);
            member.PostText("/integration/friendlink/CommonNewLongAction.aspx", "LinkName", name + "2");
            Assert.Equal(2, member.Rows("/integration/friendlink/CommonManageList.aspx", "Common").Length);
            Assert.Equal("1", member.PostText("/integration/friendlink/CommonEditAction.aspx", "ID", id, "LinkName", name + "b"));
            Assert.Equal(name + "b", ((IDictionary)member.Json("/integration/friendlink/CommonEdit.aspx?ID=" + id)["Common"])["LinkName"]);
            // The underscore variant of the list renders HTML, with the stored URL in the anchor
            // and the edited name as its text.
            Assert.Contains("<a href=\"http://" + name + "\">" + name + "b</a>", member.Text("/integration/friendlink/CommonManageList_.aspx?size=100"));

            Site other = MemberTests.NewMember(Site.Unique("other"), out string otherId);
            // Another member can neither edit nor delete the link, while the owner's delete
            // succeeds.
            Assert.Equal("0", other.PostText("/integration/friendlink/CommonEditAction.aspx", "ID", id, "LinkName", "taken"));
            Assert.Equal("0", other.Text("/integration/friendlink/CommonDeleteAction.aspx?ID=" + id));
            Assert.Equal("1", member.Text("/integration/friendlink/CommonDeleteAction.aspx?ID=" + id));
        }

        [Fact]
        public void LinkExchangeRequests()
        {
            Site visitor = new Site();
            // An anonymous visitor files a request; the posted State of 1 is not kept, as the
            // stored 0 shows.
            string id = visitor.PostText("/integration/friendlinkchange/CommonNewAction_.aspx", "SiteName", "Partner", "SiteURL", "http://p.example.com", "State", "1");
            // A second request from the same session is refused with "-1".
            Assert.Equal("-1", visitor.PostText("/integration/friendlinkchange/CommonNewAction_.aspx", "SiteName", "Again"));
            Site admin = Site.Admin();
            // The administrator's form posts to the same action the visitor used.
            Assert.Contains("CommonNewAction_.aspx", admin.Text("/integration/friendlinkchange/CommonNew_.aspx"));
            Assert.Equal(0, ((IDictionary)admin.Json("/integration/friendlinkchange/Edit.aspx?ID=" + id)["FriendLinkChanges"])["State"]);
            // OperatorAction sets the state, and the list filtered to State 1 then includes the
            // request.
            Assert.Equal("1", admin.Text("/integration/friendlinkchange/OperatorAction.aspx?ID=" + id + "&State=1"));
            Assert.Contains(admin.Rows("/integration/friendlinkchange/ManageList.aspx?State=1&size=100", "FriendLinkChanges"), r => (string)r["ID"] == id);
            Assert.Equal("1", admin.PostText("/integration/friendlinkchange/EditAction.aspx", "ID", id, "Remark", "ok"));
            Assert.Equal("1", admin.Text("/integration/friendlinkchange/DeleteAction.aspx?ID=" + id));
        }

        [Fact]
        public void AdministratorManagesGroups()
        {
            Site admin = Site.Admin();
            // The reply is the group's ID; the edit changes only Descript, which is read back from
            // the edit page.
            string id = admin.PostText("/integration/group/NewLongAction.aspx", "GroupName", "Managed");
            Assert.Equal("1", admin.PostText("/integration/group/EditAction.aspx", "ID", id, "Descript", "About"));
            Assert.Equal("About", ((IDictionary)admin.Json("/integration/group/Edit.aspx?ID=" + id)["Groups"])["Descript"]);
            Assert.Contains(admin.Rows("/integration/group/ManageList.aspx?size=100", "Groups"), r => (string)r["ID"] == id);
            Assert.Equal("1", admin.Text("/integration/group/DeleteAction.aspx?ID=" + id));
        }

        [Fact]
        public void GroupSettingsApplicationsTopicsAndMembers()
        {
            Site owner = MemberTests.NewMember(Site.Unique("gowner"), out string ownerId);
            // A member creates the group and so can change its settings.
            string group = owner.PostText("/integration/group/CommonNewLongAction.aspx", "GroupName", "Readers");
            Assert.Equal("1", owner.PostText("/integration/group/SettingAction.aspx", "ID", group, "Descript", "Books"));
            Assert.Equal("Books", ((IDictionary)owner.Json("/integration/group/Setting.aspx?ID=" + group)["Groups"])["Descript"]);

            Site member = MemberTests.NewMember(Site.Unique("gmember"), out string memberId);
            Assert.Equal("Readers", ((IDictionary)member.Json("/integration/group/Apply.aspx?ID=" + group)["Groups"])["GroupName"]);
            // The reply is the application's ID, which both Join and the member delete use.
            string application = member.PostText("/integration/group/ApplyAction.aspx", "GroupID", group);
            // The applicant opening Join does nothing: the row stays unapproved until the owner
            // opens the same page, which answers with its success text and sets IsPass.
            member.Get("/integration/group/Join.aspx?ID=" + application);
            Assert.Equal(false, owner.Rows("/integration/groupuser/CommonManageList.aspx?GroupID=" + group, "Common").Single()["IsPass"]);
            Assert.Contains("加入成功", owner.Text("/integration/group/Join.aspx?ID=" + application));
            IDictionary row = owner.Rows("/integration/groupuser/CommonManageList.aspx?GroupID=" + group, "Common").Single();
            Assert.Equal(memberId, row["UserID"]);
            Assert.Equal(true, row["IsPass"]);

            // A topic is stored as a group row whose ParentID is the group, so listing by ParentID
            // yields just this topic.
            Assert.Equal("Readers", ((IDictionary)member.Json("/integration/group/NewTopic.aspx?ID=" + group)["Groups"])["GroupName"]);
            member.PostText("/integration/group/NewTopicAction.aspx", "ParentID", group, "GroupName", "Hello", "Descript", "First");
            Assert.Equal("Hello", owner.Rows("/integration/group/ManageList.aspx?ParentID=" + group, "Groups").Single()["GroupName"]);
            // Deleting by the application's ID removes the membership row.
            Assert.Equal("1", owner.Text("/integration/groupuser/CommonDeleteAction.aspx?ID=" + application));
            Assert.Empty(owner.Rows("/integration/groupuser/CommonManageList.aspx?GroupID=" + group, "Common"));
        }

        [Fact]
        public void AcceptAnInvitationOnce()
        {
            string id = Site.Unique("invite");
            // The invitation row is inserted directly; the first anonymous accept answers "1", a
            // repeat answers "0", and IsAccept ends as 1.
            Site.Db("insert into InviteInfos(ID, UserID, Email) values('" + id + "', 'inviter', 'i@example.com')");
            Assert.Equal("1", new Site().Text("/integration/invite/AcceptAction.aspx?ID=" + id));
            Assert.Equal("0", new Site().Text("/integration/invite/AcceptAction.aspx?ID=" + id));
            Assert.Equal(1, System.Convert.ToInt32(Site.Db("select IsAccept from InviteInfos where ID = '" + id + "'")));
        }

        [Fact]
        public void PrivateMessagesInboxOutboxReadAndDelete()
        {
            Site sender = MemberTests.NewMember(Site.Unique("sender"), out string senderId);
            Site reader = MemberTests.NewMember(Site.Unique("reader"), out string readerId);
            // The reply is the recipient's ID, not the message's, so the message ID is read from
            // the database; the reader is new, so exactly one message is addressed to it.
            Assert.Equal(readerId, sender.PostText("/integration/message/CommonNewAction.aspx", "ToID", readerId, "Title", "Hi", "Context", "Hello"));
            string id = (string)Site.Db("select ID from Messages where ToID = '" + readerId + "'");
            // The message shows in the sender's sent box only, and as unread in the reader's
            // inbox.
            Assert.Equal("Hi", sender.Rows("/integration/message/SendBox.aspx", "Common").Single()["Title"]);
            Assert.Empty(sender.Rows("/integration/message/Inbox.aspx", "Common"));
            Assert.Equal(false, reader.Rows("/integration/message/Inbox.aspx", "Common").Single()["IsRead"]);

            Site stranger = MemberTests.NewMember(Site.Unique("stranger"), out string strangerId);
            // A third member gets no record and a "0" for the delete.
            Assert.Null(stranger.Json("/integration/message/CommonDetail.aspx?ID=" + id)["Common"]);
            Assert.Equal("0", stranger.Text("/integration/message/CommonDeleteAction1.aspx?ID=" + id));
            // Opening the detail as the recipient marks the message read.
            Assert.Equal("Hello", ((IDictionary)reader.Json("/integration/message/CommonDetail.aspx?ID=" + id)["Common"])["Context"]);
            Assert.Equal(true, reader.Rows("/integration/message/Inbox.aspx", "Common").Single()["IsRead"]);
            // The sender reads it through the CommonDetail1 page.
            Assert.Equal("Hi", ((IDictionary)sender.Json("/integration/message/CommonDetail1.aspx?ID=" + id)["Common"])["Title"]);
            // The recipient's delete removes it from the inbox.
            Assert.Equal("1", reader.Text("/integration/message/CommonDeleteAction.aspx?ID=" + id));
            Assert.Empty(reader.Rows("/integration/message/Inbox.aspx", "Common"));
        }

        [Fact]
        public void BackOfficeMessagesAndUnreadNotifications()
        {
            Site admin = Site.Admin();
            Site member = MemberTests.NewMember(Site.Unique("notified"), out string memberId);
            // The reply is the message's ID.
            string id = admin.PostText("/integration/message/NewAction.aspx", "ToID", memberId, "Title", "Notice");
            Assert.Equal(memberId, Site.Db("select ToID from Messages where ID = '" + id + "'"));

            // total is the administrator's unread count; the member's message to the admin user
            // raises it by one.
            int unread = (int)admin.Json("/integration/message/GetMessage.aspx")["total"];
            string title = Site.Unique("to admin");
            member.PostText("/integration/message/CommonNewAction.aspx", "ToID", (string)Site.Db("select ID from Admin_User where UserName = 'admin'"), "Title", title);
            Assert.Equal(unread + 1, admin.Json("/integration/message/GetMessage.aspx")["total"]);
            // GetMessages answers with a bare JSON array, so it is parsed here rather than read
            // through Json.
            object[] latest = (object[])new JavaScriptSerializer().DeserializeObject(admin.Text("/integration/message/GetMessages.aspx"));
            IDictionary message = latest.Cast<IDictionary>().Single(m => (string)m["Title"] == title);
            // Opening the message as the administrator marks it read, and the count falls back.
            admin.Get("/integration/message/CommonDetail.aspx?ID=" + message["ID"]);
            Assert.Equal(unread, admin.Json("/integration/message/GetMessage.aspx")["total"]);
            // Members are refused the unread count.
            Assert.Equal(System.Net.HttpStatusCode.Forbidden, member.Get("/integration/message/GetMessage.aspx").StatusCode);
        }
    }
}
