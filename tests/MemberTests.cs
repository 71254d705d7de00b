/*
 * Drives the member pages of the web application over HTTP and checks each outcome both in the
 * responses and directly in the database through Site.Db. Every Site instance is its own browser
 * session, so a test can act as the member, an anonymous visitor or a second reader side by side.
 * Mail and payment answers pass through the web project's App_Data folder: LastMail reads back the
 * newest .eml file the server dropped for an address, and Pay writes a .paid file that the server
 * then reads. NewMember is shared with the other test classes, and each test creates its own
 * users, so no test depends on another's rows.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Members: registration, password recovery, profile, employee numbers, balance and points (J03 J04 J05 J08 J09 J64).
    /// </summary>
    public class MemberTests
    {
        /// <summary>
        /// Four steps up from the test binaries reach the folder that holds both tests and web,
        /// assuming the binaries sit three folders below tests (as in bin/Debug/&lt;target&gt;);
        /// the server must write its mail and read its payment files in this same App_Data for the
        /// tests to meet them.
        /// </summary>
        private static readonly string appData = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "web", "App_Data");

        /// <summary>
        /// A user made by the administrator (e-mail = name) and a browser signed in as it.
        /// </summary>
        internal static Site NewMember(string name, out string id)
        {
            // The trailing pair sets Email to the user name, which is what lets LastMail(name)
            // find this member's mail; the recovery test signs such users in with "secret".
            return Site.Member(name, out id, "Email", name);
        }

        private static bool SignedIn(string name, string password)
        {
            // A fresh session signs in and then opens the member home page; only a 200 counts,
            // since a session that is not signed in is answered there with a redirect (Found), as
            // the verification test shows.
            return Site.SignIn(name, password).Get("/integration/flow/UserIndex.aspx").StatusCode == HttpStatusCode.OK;
        }

        /// <summary>
        /// The body of the last mail dropped for an address.
        /// </summary>
        private static string LastMail(string to)
        {
            // Files are sorted oldest first so Last picks the newest one addressed to this user;
            // if none matches, Last throws and the test fails.
            string mail = new DirectoryInfo(Path.Combine(appData, "mail")).GetFiles("*.eml").OrderBy(f => f.LastWriteTimeUtc)
                .Select(f => File.ReadAllText(f.FullName)).Last(text => text.Contains("To: " + to));
            // Headers end at the first blank line, so element 1 of the split is the body, read as
            // one base64 block and decoded as UTF-8; a body with further blank lines would only
            // have its first block decoded.
            return Encoding.UTF8.GetString(Convert.FromBase64String(Regex.Split(mail, "\r?\n\r?\n")[1]));
        }

        private static string Register(Site site, string name)
        {
            // Registers with the password "pw"; the reply is the new user's ID, or "-1" when this
            // session has already registered, as the second test shows.
            return site.PostText("/integration/user/RegisterAction.aspx", "UserName", name, "Pwd", "pw", "PwdConfirm", "pw", "Email", name);
        }

        [Fact]
        public void RegisterAndVerifyByMail()
        {
            string name = Site.Unique("reg") + "@example.com";
            Site site = new Site();
            string id = Register(site, name);
            // A new registration starts unverified.
            Assert.Equal(0, Convert.ToInt32(Site.Db("select IsVerify from Admin_User where ID = '" + id + "'")));
            Assert.Equal(HttpStatusCode.Found, site.Get("/integration/user/RegMailSubmit.aspx?ip=1&mail=" + name).StatusCode);
            Assert.Equal("http://mail.example.com", site.Json("/integration/user/RegComplete.aspx?mail=" + name)["mailType"]);

            // Takes the path and query of the link in the mail, dropping the host so it runs
            // against the test server, and turns &amp; back into & so the query parameters
            // separate.
            string link = Regex.Match(LastMail(name), "href=\"http://[^/]+([^\"]+)\"").Groups[1].Value.Replace("&amp;", "&");
            // A session with no cookies follows the link; success both marks the user verified and
            // signs that session in as the new user.
            Site reader = new Site();
            Assert.Equal(1, reader.Json(link)["my_state"]);
            Assert.Equal(name, ((IDictionary)reader.Json("/integration/flow/UserIndex.aspx")["User"])["UserName"]);
            Assert.Equal(1, Convert.ToInt32(Site.Db("select IsVerify from Admin_User where ID = '" + id + "'")));
            Assert.True(SignedIn(name, "pw"));
        }

        [Fact]
        public void VerificationNeedsItsCodeOnceAndChecksReadTheUsers()
        {
            string name = Site.Unique("reg") + "@example.com";
            Site site = new Site();
            string id = Register(site, name);
            // A second registration from the same session is refused with "-1", so the later
            // checks only see the first user.
            Assert.Equal("-1", Register(site, Site.Unique("reg") + "@example.com"));
            // Without ip the mail page answers with text instead of a redirect; only the marker
            // shown is checked.
            Assert.Contains("5次", site.Text("/integration/user/RegMailSubmit.aspx?mail=" + name));

            string verify = "/integration/user/RegVerify.aspx?ID=" + id + "&verifycode=";
            Site reader = new Site();
            // A wrong code sends the reader back towards Register.aspx and leaves it signed out,
            // which the redirect from the member home page confirms.
            Assert.Contains("Register.aspx", reader.Text(verify + "wrong"));
            Assert.Equal(HttpStatusCode.Found, reader.Get("/integration/flow/UserIndex.aspx").StatusCode);
            verify += Site.Db("select VerifyCode from Admin_User where ID = '" + id + "'");
            Assert.Equal(1, reader.Json(verify)["my_state"]);
            // The same correct link opened in another fresh session fails, so a code verifies only
            // once.
            Assert.Contains("Register.aspx", new Site().Text(verify));

            // UserIDReady answers "true" for a taken name; UserReady answers "true" only for a
            // free e-mail and UserNotReady the reverse, all reading the Admin_User row just
            // written.
            Assert.Equal("true", site.Text("/integration/user/UserIDReady.aspx?UserName=" + name));
            Assert.Equal("false", site.Text("/integration/user/UserIDReady.aspx?UserName=" + Site.Unique("free")));
            Assert.Equal("false", site.Text("/integration/user/UserReady.aspx?Email=" + name));
            Assert.Equal("true", site.Text("/integration/user/UserNotReady.aspx?Email=" + name));
            Assert.Equal("true", site.Text("/integration/user/UserReady.aspx?Email=" + Site.Unique("free")));
        }

        [Fact]
        public void RecoverThePasswordWithTheSecurityQuestion()
        {
            string name = Site.Unique("forget") + "@example.com";
            Site member = NewMember(name, out string id);
            string answer = "/integration/user/MyAnswerUpdateAction.aspx";
            // With no question stored yet, empty current values pass and the new question pair
            // with the answer Rex is saved.
            Assert.Equal("1", member.PostText(answer, "Question", "", "Answer", "", "NewQuestion", "1", "NewQuestion2", "Pet?", "NewAnswer", "Rex"));
            // Changing it needs the stored answer; Max is wrong, so the reply is "0" and Rex
            // stays, as the next check shows.
            Assert.Equal("0", member.PostText(answer, "Question", "1", "Question2", "Pet?", "Answer", "Max", "NewQuestion", "a", "NewAnswer", "b"));
            Assert.Equal("1", member.PostText("/integration/user/MyAnswerAction.aspx", "Question", "1", "Question2", "Pet?", "Answer", "Rex"));
            Assert.Equal("0", member.PostText("/integration/user/MyAnswerAction.aspx", "Question", "1", "Question2", "Pet?", "Answer", "Max"));

            Site visitor = new Site();
            string forget = "/integration/user/ForgetAction.aspx";
            // A wrong answer gives "0" and leaves the old password working.
            Assert.Equal("0", visitor.PostText(forget, "UserName", name, "Question", "1", "Question2", "Pet?", "Answer", "Max"));
            Assert.True(SignedIn(name, "secret"));
            Assert.Equal("1", visitor.PostText(forget, "UserName", name, "Question", "1", "Question2", "Pet?", "Answer", "Rex"));
            // A right answer mails a new password; the first run of twelve digits in the body is
            // taken as it, and the old password stops working.
            string password = Regex.Match(LastMail(name), @"\d{12}").Value;
            Assert.True(SignedIn(name, password));
            Assert.False(SignedIn(name, "secret"));
        }

        [Fact]
        public void ProfileSettingsAndActivityLog()
        {
            Site member = NewMember(Site.Unique("profile"), out string id);
            // Settings go through action pages that answer "1" and are read back from the matching
            // view; AppID comes back as a JSON number, hence 2 and not "2".
            Assert.Equal("1", member.PostText("/integration/user/UserProfileAction.aspx", "RealName", "New name"));
            Assert.Equal("New name", ((IDictionary)member.Json("/integration/user/UserProfile.aspx")["UserProfile"])["RealName"]);
            Assert.Equal("1", member.PostText("/integration/user/SettingAction.aspx", "AppID", "2"));
            Assert.Equal(2, ((IDictionary)member.Json("/integration/user/Setting.aspx")["Setting"])["AppID"]);
            // An anonymous session gets a null profile rather than an error.
            Assert.Null(new Site().Json("/integration/user/UserProfile.aspx")["UserProfile"]);

            // Any action request by the member is logged; the new member has exactly one entry, so
            // Single holds, and its Action is the request path without the host.
            member.PostText("/integration/friendlink/CommonNewLongAction.aspx", "LinkName", "logged");
            IDictionary log = (IDictionary)((object[])member.Json("/integration/user/UserLogs.aspx")["UserLogs"]).Single();
            Assert.Equal("/integration/friendlink/CommonNewLongAction.aspx", log["Action"]);
        }

        [Fact]
        public void EmployeeNumbers()
        {
            Site member = NewMember(Site.Unique("staff"), out string id);
            // The next number is one above the current highest across all users.
            int next = Convert.ToInt32(member.Text("/integration/user/GetEmployeeMaxNO.aspx")) + 1;
            // "true" means the number is still free; after joining, it answers "false" and the
            // number becomes the new highest.
            Assert.Equal("true", member.Text("/integration/user/EmployeeNOExsitAction.aspx?EmployeeNO=" + next));
            member.PostText("/integration/user/JoinEmployeeAction.aspx", "EmployeeNO", next.ToString());
            Assert.Equal(next.ToString(), member.Text("/integration/user/GetEmployeeMaxNO.aspx"));
            Assert.Equal("false", member.Text("/integration/user/EmployeeNOExsitAction.aspx?EmployeeNO=" + next));
            Assert.Equal(next, Convert.ToInt32(Site.Db("select EmployeeNO from Admin_User where ID = '" + id + "'")));
        }

        /// <summary>
        /// The payment service's answer for a notice: paid, with these values.
        /// </summary>
        private static void Pay(string notice, params string[] lines)
        {
            // CreateDirectory does nothing if the folder exists; WriteAllLines replaces any
            // earlier answer for the same notice, one key=value pair per line.
            Directory.CreateDirectory(Path.Combine(appData, "payment"));
            File.WriteAllLines(Path.Combine(appData, "payment", notice + ".paid"), lines);
        }

        [Fact]
        public void RechargeAndPaymentNotices()
        {
            NewMember(Site.Unique("payer"), out string id);
            Site site = new Site();
            // A direct recharge answers with the credited user's ID, and with an empty reply for
            // an unknown identity.
            Assert.Equal(id, site.PostText("/integration/user/RechargeAction.aspx", "identity", id, "Money", "10.5"));
            Assert.Equal("", site.PostText("/integration/user/RechargeAction.aspx", "identity", "nobody", "Money", "1"));

            string notice = Site.Unique("n"), recharge = "/integration/user/OutRechargeAction.aspx";
            // Before any .paid file exists the notice is refused and its 99 is never credited.
            Assert.Equal("false", site.PostText(recharge, "notice", notice, "identity", id, "Money", "99"));
            // The userid line here differs from the member's ID, yet the notice below is accepted;
            // the amount and target come from the file, so the post needs only the notice.
            Pay(notice, "identity=" + id, "Money=4.5", "userid=b07c70ba-fdc2-4a89-8fb3-9e0c009ab29a");
            Assert.Equal("true", site.PostText(recharge, "notice", notice));
            string other = Site.Unique("n");
            Pay(other, "identity=" + id, "Money=100", "userid=" + id);
            // This second notice, whose userid is the member's own ID, is refused.
            Assert.Equal("false", site.PostText(recharge, "notice", other));
            // The balance is 10.5 + 4.5 = 15: neither the 99 nor the 100 reached it.
            Assert.Equal(15m, Convert.ToDecimal(Site.Db("select Money from Admin_User where ID = '" + id + "'")));
        }

        [Fact]
        public void PointsRulesAwardPointsOnTheirAddress()
        {
            Site admin = Site.Admin();
            string url = "/integration/user/AddIntegralAction.aspx?rule=" + Site.Unique("r");
            // The rule's address is app-relative (the ~ prefix) and awards 5 points; with an
            // interval of 60, a second visit right away earns nothing. The reply is the rule's ID.
            string rule = admin.PostText("/integration/integral/NewAction.aspx", "IntegralURL", "~" + url, "Integral", "5", "TimeInterval", "60");
            // size=100 asks for a larger page so the new rule is on it.
            Assert.Contains(((object[])admin.Json("/integration/integral/ManageList.aspx?size=100")["IntegralRules"]).Cast<IDictionary>(), r => (string)r["ID"] == rule);
            Assert.Equal(5, ((IDictionary)admin.Json("/integration/integral/Edit.aspx?ID=" + rule)["IntegralRules"])["Integral"]);

            Site member = NewMember(Site.Unique("points"), out string id);
            // A non-empty reply means points were awarded; the immediate repeat gets an empty one.
            Assert.NotEqual("", member.Text(url));
            Assert.Equal("", member.Text(url));
            // With no interval but an upper limit of 10, one more award of 5 reaches the limit, so
            // the next visit gets nothing and the log sums to 5 + 5 = 10.
            Assert.Equal("1", admin.PostText("/integration/integral/EditAction.aspx", "ID", rule, "TimeInterval", "0", "UpperLimit", "10"));
            Assert.NotEqual("", member.Text(url));
            Assert.Equal("", member.Text(url));
            Assert.Equal(10, Convert.ToInt32(Site.Db("select sum(Integral) from IntegralLogs where UserID = '" + id + "'")));
            // The rule is deleted so its address awards nothing afterwards.
            Assert.Equal("1", admin.Text("/integration/integral/DeleteAction.aspx?ID=" + rule));
        }
    }
}
