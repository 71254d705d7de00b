/*
 * Exercises sign-in, sign-out, the verification picture, user administration, the online list,
 * logs, roles and cache clearing against the running site, mostly as the built-in admin account.
 * Site.Admin and Site.SignIn give signed-in sessions, and a bare new Site is anonymous. The tests
 * check flow-page JSON, redirect targets and status codes. Some tests change Admin_User rows
 * directly, so the order of their steps matters: a changed row shows on the pages only after a
 * cache clear.
 */
using System.Collections;
using System.Linq;
using System.Net;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Sign-in, the back-office home, users and their caches (J01, J02, J06, J07, J106, J107).
    /// </summary>
    public class UserTests
    {
        /// <summary>
        /// Creates a user through the admin form with password "secret" and real name name + "
        /// real", and answers the new user's ID. Later sign-ins use that password.
        /// </summary>
        private static string NewUser(Site admin, string name)
        {
            return admin.PostText("/integration/user/NewAction.aspx", "UserName", name, "Pwd", "secret", "RealName", name + " real");
        }

        [Fact]
        public void HomeAndDashboardsShowTheSignedInUser()
        {
            Site admin = Site.Admin();
            // Each of the three dashboards exposes the signed-in user's record under User.
            foreach (string page in new[] { "AdministrationIndex", "UserIndex", "SysIndex" })
                Assert.Equal("admin", ((IDictionary)admin.Json("/integration/flow/" + page + ".aspx")["User"])["UserName"]);
            Assert.Contains("(admin)", admin.Text("/Default/Index.aspx"));
            Assert.Equal(HttpStatusCode.OK, admin.Get("/integration/user/Index.aspx").StatusCode);
        }

        [Fact]
        public void SignInSessionKeyOrganisationAndSignOut()
        {
            Site site = new Site();
            // A wrong password answers s 0. The right password with from=1 answers s 1 as JSON
            // instead of redirecting.
            Assert.Equal("{\"s\":0,\"r\":\"\"}", site.PostText("/integration/user/LoginAction.aspx", "userName", "admin", "pwd", "wrong"));
            Assert.Equal("{\"s\":1,\"r\":\"\"}", new Site().PostText("/integration/user/LoginAction.aspx", "userName", "admin", "pwd", "admin123", "from", "1"));
            // Without from, a successful sign-in redirects to My.aspx.
            Site.AssertRedirect(site.Post("/integration/user/LoginAction.aspx", "userName", "admin", "pwd", "admin123"), "/integration/user/My.aspx");
            Assert.Equal("1", site.Json("/integration/user/My.aspx?OrgID=1")["AppID"]);
            // The key is empty here because this session has not fetched a verification picture
            // yet.
            Assert.Equal("", site.PostText("/integration/user/GetSessionKey.aspx"));
            // MD5.aspx answers a 32-character lowercase hex digest of the Pwd value.
            Assert.Equal("900150983cd24fb0d6963f7d28e17f72", site.Text("/integration/user/MD5.aspx?Pwd=abc"));
            Site.AssertRedirect(site.Get("/integration/user/SignOut.aspx"), "/integration/user/Login.aspx");
            // After sign-out, a protected page redirects to the login page and passes a ReturnURL.
            Site.AssertRedirect(site.Get("/integration/flow/UserIndex.aspx"), "/integration/user/Login.aspx?ReturnURL=");

            // TopLoginAction follows a local ReturnURL. An absolute URL to another host is
            // replaced with "/".
            Assert.Equal("/Default/Index.aspx", site.Post("/integration/user/TopLoginAction.aspx?ReturnURL=/Default/Index.aspx", "userName", "admin", "pwd", "admin123").Headers.Location.OriginalString);
            Assert.Equal("/", site.Post("/integration/user/TopLoginAction.aspx?ReturnURL=http://example.com/", "userName", "admin", "pwd", "admin123").Headers.Location.OriginalString);
        }

        [Fact]
        public void TheVerificationPictureShowsTheCodeThatPostsMustCarry()
        {
            Site admin = Site.Admin();
            byte[] picture = admin.Bytes("/ValidateImage.axd");
            // The key must be read after the picture is fetched, because fetching the picture sets
            // the code whose sum is returned.
            int key = int.Parse(admin.PostText("/integration/user/GetSessionKey.aspx"));
            // GetSessionKey answers the sum of the code's characters; the picture is read by drawing the four-digit codes of that sum.
            string code = Enumerable.Range(0, 10000).Select(n => n.ToString("0000"))
                .First(c => c.Sum(ch => ch) == key && Ralvinex.View.ValidateImage.Draw(c).SequenceEqual(picture));
            string post = "/integration/friendlink/CommonNewAction.aspx";
            // With a wrong code the friend-link post answers "-404". With the decoded code it
            // answers a 36-character ID.
            Assert.Equal("-404", admin.PostText(post, "LinkName", "coded", "code", "x"));
            Assert.Matches("^[0-9a-f-]{36}$", admin.PostText(post, "LinkName", "coded", "code", code));
        }

        [Fact]
        public void AKickedMemberMustSignInAgain()
        {
            string name = Site.Unique("kick");
            Site member = Site.Member(name, out string id), admin = Site.Admin();
            // The member is listed as online as soon as they sign in, which is the state the kick
            // must undo.
            Assert.Contains(name, admin.Text("/integration/user/Onlines.aspx"));
            // After KickUserAction answers "true", the member's existing session redirects to
            // login and the name drops off the online list.
            Assert.Equal("true", admin.Text("/integration/user/KickUserAction.aspx?ID=" + id));
            Site.AssertRedirect(member.Get("/integration/flow/UserIndex.aspx"), "/integration/user/Login.aspx?ReturnURL=");
            Assert.DoesNotContain(name, admin.Text("/integration/user/Onlines.aspx"));
            // Signing in again with the same password restores access to the protected page.
            member.Post("/integration/user/LoginAction.aspx", "userName", name, "pwd", "secret");
            Assert.Equal(HttpStatusCode.OK, member.Get("/integration/flow/UserIndex.aspx").StatusCode);
        }

        [Fact]
        public void MemberPageIsPublicAndCountsTheVisitAndOnlineUsersAreListed()
        {
            Site admin = Site.Admin();
            // The admin's ID is read from the table so that an anonymous session can open the
            // public member page.
            string id = (string)Site.Db("select ID from Admin_User where UserName = 'admin'");
            string page = new Site().Text("/integration/user/UserDetail.aspx?ID=" + id);
            Assert.Contains("<h1>管理员</h1>", page);
            // The test checks only for a count above zero, because earlier runs may already have
            // recorded visits to this user.
            Assert.True((long)Site.Db("select count(*) from Viewers where TargetID = '" + id + "'") > 0);
            Assert.Contains("\"UserName\":\"admin\"", admin.Text("/integration/user/Onlines.aspx"));
        }

        [Fact]
        public void AdministratorManagesUsers()
        {
            Site admin = Site.Admin();
            string id = NewUser(admin, "manage1");
            // Signing in as the new user proves the account works before any change is made.
            Assert.Equal(HttpStatusCode.OK, Site.SignIn("manage1", "secret").Get("/integration/flow/UserIndex.aspx").StatusCode);
            Assert.Equal("manage1 real", ((IDictionary)admin.Json("/integration/user/Edit.aspx?ID=" + id)["Admin_User"])["RealName"]);
            Assert.Equal("1", admin.PostText("/integration/user/EditAction.aspx", "ID", id, "RealName", "renamed"));
            IDictionary list = admin.Json("/integration/user/ManageList.aspx?UserName=manage1");
            Assert.Equal("renamed", ((IDictionary)((object[])list["Admin_User"])[0])["RealName"]);

            // InitPasswordAction answers the new twelve-character password itself, and the
            // following sign-in uses it.
            string password = admin.PostText("/integration/user/InitPasswordAction.aspx", "ID", id);
            Assert.Equal(12, password.Length);
            Assert.Equal(HttpStatusCode.OK, Site.SignIn("manage1", password).Get("/integration/flow/UserIndex.aspx").StatusCode);
            Assert.Equal("1", admin.Text("/integration/user/ActiveUserAction.aspx?ID=" + id + "&IsActive=0"));
            // With IsActive=0 the same credentials no longer reach the protected page. It answers
            // 302 Found instead.
            Assert.Equal(HttpStatusCode.Found, Site.SignIn("manage1", password).Get("/integration/flow/UserIndex.aspx").StatusCode);
            Assert.Equal("1", admin.Text("/integration/user/DeleteAction.aspx?ID=" + id));
            Assert.Equal(0L, Site.Db("select count(*) from Admin_User where ID = '" + id + "'"));
        }

        [Fact]
        public void ClearingCachesShowsChangedData()
        {
            Site admin = Site.Admin();
            // The row is changed outside the application, so the dashboard keeps the old name
            // until ClearAppCache runs.
            Site.Db("update Admin_User set RealName = 'cached' where UserName = 'admin'");
            Assert.NotEqual("cached", ((IDictionary)admin.Json("/integration/flow/UserIndex.aspx")["User"])["RealName"]);
            admin.Get("/integration/app/ClearAppCache.aspx");
            Assert.Equal("cached", ((IDictionary)admin.Json("/integration/flow/UserIndex.aspx")["User"])["RealName"]);
            // The name is put back, and ClearAllCache is called from an anonymous session. The
            // admin's next dashboard still shows the restored name.
            Site.Db("update Admin_User set RealName = '管理员' where UserName = 'admin'");
            new Site().Get("/integration/app/ClearAllCache.aspx");
            Assert.Equal("管理员", ((IDictionary)admin.Json("/integration/flow/UserIndex.aspx")["User"])["RealName"]);
        }

        [Fact]
        public void ApplicationLogsListLoggedActions()
        {
            Site admin = Site.Admin();
            // This post exists only to create a log entry, and its answer is not checked.
            admin.PostText("/integration/about/NewAction.aspx", "AboutTitle", "logged");
            IDictionary logs = admin.Json("/integration/app/AppLogs.aspx");
            Assert.Contains(((object[])logs["App"]).Cast<IDictionary>(), row => (string)row["Action"] == "/integration/about/NewAction.aspx");
        }

        [Fact]
        public void RolesAndCachesAreKeptPerUserAndPerApplication()
        {
            Site admin = Site.Admin();
            // The user is created with no role, so system tables answer 403 for them and 200 for
            // the admin.
            NewUser(admin, "norole");
            Site user = Site.SignIn("norole", "secret");
            Assert.Equal("norole", ((IDictionary)user.Json("/integration/flow/UserIndex.aspx")["User"])["UserName"]);
            Assert.Equal("admin", ((IDictionary)admin.Json("/integration/flow/UserIndex.aspx")["User"])["UserName"]);
            Assert.Equal(HttpStatusCode.Forbidden, user.Get("/Action/GetSystemTables.aspx").StatusCode);
            Assert.Equal(HttpStatusCode.OK, admin.Get("/Action/GetSystemTables.aspx").StatusCode);

            // insert or ignore lets the test run again when application 2 already exists.
            Site.Db("insert or ignore into Admin_ApplicationSite(ID, ParentID, SiteName, WebName) values(2, 1, 'second', 'Second site')");
            // Switching OrgID changes the application for this user's session only. The admin
            // still sees "Back end".
            user.Get("/integration/user/My.aspx?OrgID=2");
            Assert.Equal("Second site", ((IDictionary)user.Json("/integration/flow/UserIndex.aspx")["Application"])["WebName"]);
            Assert.Equal("Back end", ((IDictionary)admin.Json("/integration/flow/UserIndex.aspx")["Application"])["WebName"]);
        }
    }
}
