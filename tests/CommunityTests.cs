/*
 * Drives the community features end to end over HTTP through the Site helper: recommendations,
 * posts, topics, qualifications, evaluations, exams, guestbook entries and products. Most tests
 * rest on three helpers. Manage takes the administrator through new, edit, list, an optional flag
 * operation and delete for one controller. Mine takes a freshly signed-in member through the same
 * cycle on rows the member owns. Column reads one stored value straight from the database to
 * confirm what an action saved. Every marker value comes from Site.Unique, so rows from different
 * tests and runs never meet in a filtered list or count. Actions are judged by their plain-text
 * answers: "1" means one row changed, "0" means nothing was done, and "-1" means a repeat was
 * refused.
 */
using System;
using System.Collections;
using System.Linq;
using System.Net;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Recommendations, evaluations, exams, guestbook, posts, products, qualifications and topics
    /// (J24 J25 J33-J35 J54-J56 J91-J93 J98-J102 J120 J121).
    /// </summary>
    public class CommunityTests
    {
        /// <summary>
        /// Returns the raw stored value of one column for the row with this ID, as an object.
        /// Callers compare it with a string, or append "" first to get the text form of a numeric
        /// flag.
        /// </summary>
        private static object Column(string table, string column, string id)
        {
            return Site.Db("select " + column + " from " + table + " where ID = '" + id + "'");
        }

        /// <summary>
        /// A new member (with the AdminManager role the member post actions ask for), signed in.
        /// </summary>
        private static Site Member(out string id)
        {
            // Each call makes and signs in a distinct member under a unique name. The trailing
            // pair fills the Roles field, and the new member's ID comes back through id.
            return Site.Member(Site.Unique("m"), out id, "Roles", "AdminManager");
        }

        /// <summary>
        /// The administrator's list/new/edit/operate/delete of one controller.
        /// </summary>
        private static void Manage(string controller, string table, string name, string flag)
        {
            Site admin = Site.Admin();
            // mark goes into the name field, so filtering the list by that field later finds
            // exactly this row and no row from another test.
            string path = "/integration/" + controller + "/", mark = Site.Unique("");
            Assert.Equal(HttpStatusCode.OK, admin.Get(path + "New.aspx").StatusCode);
            // NewAction answers with the new row's ID as text, and every later step here addresses
            // the row by that ID.
            string id = admin.PostText(path + "NewAction.aspx", name, mark, "Content", "new");
            Assert.Equal(mark, admin.Row(path + "Edit.aspx?ID=" + id, table)[name]);
            // EditAction answers with the number of rows it changed, so "1" confirms that exactly
            // this row was updated.
            Assert.Equal("1", admin.PostText(path + "EditAction.aspx", "ID", id, "Content", "edited"));
            // Filtering by the unique mark must yield a single row whose Content already shows the
            // edit, which proves that the list and the edit reach the same record.
            Assert.Equal("edited", Assert.Single(admin.Rows(path + "ManageList.aspx?" + name + "=" + mark, table))["Content"]);
            // A null flag skips this step; otherwise the flag column, such as IsCommend or IsTop,
            // is switched on through OperatorAction.
            if (flag != null)
            {
                Assert.Equal("1", admin.Text(path + "OperatorAction.aspx?ID=" + id + "&" + flag + "=1"));
                // Appending "" turns the stored flag into its text form, so it can be compared
                // with "1".
                Assert.Equal("1", Column(table, flag, id) + "");
            }
            Assert.Equal("1", admin.Text(path + "DeleteAction.aspx?ID=" + id));
            // count(*) comes back as a long, hence 0L; zero proves the row is gone from the table.
            Assert.Equal(0L, Site.Db("select count(*) from " + table + " where ID = '" + id + "'"));
        }

        /// <summary>
        /// A member's own rows: new, list, edit, delete.
        /// </summary>
        private static string Mine(string controller, string table, string name, string newAction)
        {
            string userId, path = "/integration/" + controller + "/", mark = Site.Unique("");
            Site member = Member(out userId);
            // The member's new form must load, which needs the role that Member sets.
            Assert.Equal(HttpStatusCode.OK, member.Get(path + "CommonNew.aspx").StatusCode);
            // The new action is a parameter because posts use CommonNewLongAction.aspx. Only the
            // name field is sent, and the answer is the new row's ID.
            string id = member.PostText(path + newAction, name, mark);
            // The owner is filled in by the server, not taken from the request: the stored UserID
            // must be the signed-in member's ID.
            Assert.Equal(userId, Column(table, "UserID", id));
            Assert.Equal(mark, member.Row(path + "CommonEdit.aspx?ID=" + id, "Common")[name]);
            Assert.Equal("1", member.PostText(path + "CommonEditAction.aspx", "ID", id, "Content", "edited"));
            // The member's own list is not filtered, yet it must hold exactly one row. This works
            // because the member is brand new and owns nothing else.
            Assert.Equal("edited", Assert.Single(member.Rows(path + "CommonManageList.aspx", "Common"))["Content"]);
            Assert.Equal("1", member.Text(path + "CommonDeleteAction.aspx?ID=" + id));
            Assert.Equal(0L, Site.Db("select count(*) from " + table + " where ID = '" + id + "'"));
            // The ID is returned so that a caller can check its form; the posts test parses it as
            // a number.
            return id;
        }

        [Fact]
        public void AdministratorManagesRecommendations()
        {
            Manage("commend", "Commends", "Title", "IsCommend");
        }

        [Fact]
        public void MemberManagesOwnRecommendations()
        {
            Mine("commend", "Commends", "Title", "CommonNewAction.aspx");
        }

        [Fact]
        public void AdministratorManagesPosts()
        {
            Manage("post", "Posts", "Title", "IsTop");
            // NewLongAction answers with a numeric ID. It is parsed as a long, and the count then
            // confirms that a row exists under that ID.
            long id = long.Parse(Site.Admin().PostText("/integration/post/NewLongAction.aspx", "Title", Site.Unique("")));
            Assert.Equal(1L, Site.Db("select count(*) from Posts where ID = '" + id + "'"));
        }

        [Fact]
        public void MemberManagesOwnPosts()
        {
            // The member's post ID must parse as a positive long.
            Assert.True(long.Parse(Mine("post", "Posts", "Title", "CommonNewLongAction.aspx")) > 0);
        }

        [Fact]
        public void PublicThreadsAndQuickPost()
        {
            // thread is a fresh TargetID, so every post counted or listed under it belongs to this
            // test.
            string thread = Site.Unique(""), userId;
            Site member = Member(out userId);
            // The quick-post action groups posts by TargetID and stores the signed-in member as
            // the author.
            string id = member.PostText("/integration/post/CommonNewAction_.aspx", "TargetID", thread, "Title", "quick", "Content", "first!");
            Assert.Equal(userId, Column("Posts", "UserID", id));
            Assert.Equal(1L, Site.Db("select count(*) from Posts where TargetID = '" + thread + "'"));
            // The public list is filtered by TargetID and returns its rows under the "Common_"
            // key, not "Common".
            Assert.Equal("first!", Assert.Single(member.Rows("/integration/post/CommonManageList_.aspx?TargetID=" + thread, "Common_"))["Content"]);
            // The threads page shows this post as its title, a colon and its content.
            Assert.Contains("quick: first!", member.Text("/integration/post/GetThreads.aspx"));
        }

        [Fact]
        public void AdministratorManagesTopics()
        {
            Manage("topics", "Topics", "Title", "IsCommend");
        }

        [Fact]
        public void MemberManagesOwnTopics()
        {
            Mine("topics", "Topics", "Title", "CommonNewAction.aspx");
            // After the shared cycle has deleted its own topic, a fresh member creates another
            // topic through the other new action and must find its title on the detail page.
            string userId, mark = Site.Unique("");
            Site member = Member(out userId);
            string id = member.PostText("/integration/topics/CommonNewNotSessionAction.aspx", "Title", mark);
            Assert.Equal(mark, member.Row("/integration/topics/CommonDetail.aspx?ID=" + id, "Common")["Title"]);
        }

        [Fact]
        public void AdministratorManagesQualifications()
        {
            // A null flag makes Manage skip the OperatorAction step for this controller.
            Manage("qualification", "Qualifications", "QualificationName", null);
        }

        [Fact]
        public void MemberManagesOwnQualifications()
        {
            Mine("qualification", "Qualifications", "QualificationName", "CommonNewAction.aspx");
        }

        [Fact]
        public void EvaluateACompanyOrAPerson()
        {
            string target = Site.Unique("");
            Site admin = Site.Admin();
            // A fresh target has no evaluations yet, so the company summary starts with Total 0.
            Assert.Equal(0, admin.Row("/integration/evaluation/B2CEval.aspx?TargetID=" + target, "Common")["Total"]);
            string id = admin.PostText("/integration/evaluation/CommonNewAction.aspx", "TargetID", target, "Score", "4", "Content", "fine");
            // A second evaluation of the same target is marked BuyEvaluate. The two summaries
            // below keep the two rows apart.
            Site.Admin().PostText("/integration/evaluation/CommonNewAction.aspx", "TargetID", target, "Score", "2", "BuyEvaluate", "1");
            // The stored evaluator is the signed-in administrator, whose ID is looked up by user
            // name.
            Assert.Equal(Site.Db("select ID from Admin_User where UserName = 'admin'"), Column("Evaluations", "UserID", id));
            IDictionary company = admin.Row("/integration/evaluation/B2CEval.aspx?TargetID=" + target, "Common");
            IDictionary person = admin.Row("/integration/evaluation/C2BEval.aspx?TargetID=" + target, "Common");
            // B2CEval sees only the ordinary evaluation (Total 1, Score 4), and C2BEval sees only
            // the BuyEvaluate one (Total 1, Score 2).
            Assert.Equal(new object[] { 1, 4, 1, 2 }, new[] { company["Total"], company["Score"], person["Total"], person["Score"] });
        }

        [Fact]
        public void ViewEvaluationsAsBuyerAndAsSeller()
        {
            string target = Site.Unique("");
            Site.Admin().PostText("/integration/evaluation/CommonNewAction.aspx", "TargetID", target, "Score", "5", "Content", "seller");
            Site.Admin().PostText("/integration/evaluation/CommonNewAction.aspx", "TargetID", target, "Score", "1", "Content", "buyer", "BuyEvaluate", "1");
            // An anonymous Site reads both lists, so these pages need no sign-in.
            Site site = new Site();
            // SaleEvaluation returns only the row without BuyEvaluate, and BuyEvaluation returns
            // only the row with it, each exactly once for this target.
            Assert.Equal("seller", Assert.Single(site.Rows("/integration/evaluation/SaleEvaluation.aspx?TargetID=" + target, "Common"))["Content"]);
            Assert.Equal("buyer", Assert.Single(site.Rows("/integration/evaluation/BuyEvaluation.aspx?TargetID=" + target, "Common"))["Content"]);
        }

        [Fact]
        public void TakeAnExamAndGetItGraded()
        {
            string exam = Site.Unique("");
            // The questions are inserted in the order 2, 1, 3 but carry Sort values 1 to 3.
            // Because answers come back as A, C, D, the grader must order questions by Sort, not
            // by insertion.
            Site.Db("insert into Exam_Questions(ID, ExamID, Question, OptionAnswer, Sort) values('" + exam + "2', '" + exam + "', 'b', 'C', 2), ('" + exam + "1', '" + exam + "', 'a', 'A', 1), ('" + exam + "3', '" + exam + "', 'c', 'D', 3)");
            string path = "/integration/exam/CompleteExamAction.aspx";
            // The answers A, B, D are checked against the keys A, C, D. Questions 1 and 3 match,
            // so the message holds the counts 3 and 2, and answers lists the correct keys in Sort
            // order.
            Assert.Equal("{answers:[\"A\",\"C\",\"D\"],msg:\"总计：3题，答对2题\"}", Site.Admin().PostText(path, "ExamID", exam, "OptionAnswer1", "A", "OptionAnswer2", "B", "OptionAnswer3", "D"));
            // An exam ID with no questions gives an empty answers array and two zero counts rather
            // than an error.
            Assert.Equal("{answers:[],msg:\"总计：0题，答对0题\"}", Site.Admin().PostText(path, "ExamID", "none" + exam, "OptionAnswer1", "A"));
            // Without a signed-in user the action redirects with 302 Found instead of grading.
            Assert.Equal(HttpStatusCode.Found, new Site().Post(path, "ExamID", exam).StatusCode);
            // A missing answer for question 2 counts as wrong: A and D still match, so the correct
            // count stays 2.
            Assert.EndsWith("答对2题\"}", Site.Admin().PostText(path, "ExamID", exam, "OptionAnswer1", "A", "OptionAnswer3", "D"));
        }

        /// <summary>
        /// Signs a guestbook entry through the public action as a visitor named guest, with Content
        /// set to the title followed by " text". It returns the action's answer, which is the new
        /// ID or "-1" for a refused repeat.
        /// </summary>
        private static string Sign(Site site, string target, string title)
        {
            return site.PostText("/integration/guestbook/CommonNewAction_.aspx", "TargetID", target, "UserName", "guest", "Title", title, "Content", title + " text");
        }

        [Fact]
        public void AdministratorManagesGuestbook()
        {
            // An anonymous visitor signs the entry, so the administrator finds it only through the
            // unique TargetID filter.
            string target = Site.Unique(""), id = Sign(new Site(), target, "hello");
            Site admin = Site.Admin();
            Assert.Equal("hello", Assert.Single(admin.Rows("/integration/guestbook/ManageList.aspx?TargetID=" + target, "GuestBooks"))["Title"]);
            Assert.Equal("hello text", admin.Row("/integration/guestbook/Edit.aspx?ID=" + id, "GuestBooks")["Content"]);
            // The reply is sent through EditAction with only the Reply field, and the stored
            // column is then read directly.
            Assert.Equal("1", admin.PostText("/integration/guestbook/EditAction.aspx", "ID", id, "Reply", "noted"));
            Assert.Equal("noted", Column("GuestBooks", "Reply", id));
            Assert.Equal("1", admin.Text("/integration/guestbook/DeleteAction.aspx?ID=" + id));
            // Counting by TargetID instead of ID confirms that no entry for this target is left.
            Assert.Equal(0L, Site.Db("select count(*) from GuestBooks where TargetID = '" + target + "'"));
        }

        [Fact]
        public void MemberAnswersOwnGuestbook()
        {
            string userId;
            Site member = Member(out userId);
            // Using the member's own ID as TargetID puts the entry in that member's guestbook.
            // That is why the member's unfiltered list then shows it alone.
            string id = Sign(new Site(), userId, "question");
            Assert.Equal("question", Assert.Single(member.Rows("/integration/guestbook/CommonManageList.aspx", "Common"))["Title"]);
            Assert.Equal("question text", member.Row("/integration/guestbook/CommonEdit.aspx?ID=" + id, "Common")["Content"]);
            Assert.Equal("1", member.PostText("/integration/guestbook/CommonEditAction.aspx", "ID", id, "Reply", "answer"));
            Assert.Equal("answer", Column("GuestBooks", "Reply", id));
            Assert.Equal("1", member.Text("/integration/guestbook/CommonDeleteAction.aspx?ID=" + id));
            Assert.Equal(0L, Site.Db("select count(*) from GuestBooks where ID = '" + id + "'"));
        }

        [Fact]
        public void PublicGuestbookSignReadList()
        {
            string target = Site.Unique("");
            Site admin = Site.Admin();
            // The public sign form carries the TargetID from the query string as a field value.
            Assert.Contains("value=\"" + target + "\"", admin.Text("/integration/guestbook/CommonNew_.aspx?TargetID=" + target));
            string id = Sign(new Site(), target, "first");
            // The long variant answers with a numeric ID, which is parsed and counted like the
            // post one.
            long longId = long.Parse(new Site().PostText("/integration/guestbook/CommonNewLongAction_.aspx", "TargetID", target, "Title", "second"));
            Assert.Equal(1L, Site.Db("select count(*) from GuestBooks where ID = '" + longId + "'"));
            string list = admin.Text("/integration/guestbook/CommonManageList_.aspx?TargetID=" + target);
            // The public list links each title to its detail page by ID.
            Assert.Contains("CommonDetail_.aspx?ID=" + id + "\">first</a>", list);
            Assert.Contains("second", list);
            // The detail page is requested twice, here and on the next line, before its page is
            // expected to show 2.
            admin.Get("/integration/guestbook/CommonDetail_.aspx?ID=" + id);
            string detail = admin.Text("/integration/guestbook/CommonDetail_.aspx?ID=" + id);
            Assert.Contains("<div>first text</div>", detail);
            Assert.Contains("<p>2</p>", detail);
        }

        [Fact]
        public void AdministratorManagesProducts()
        {
            string cls = Site.Unique(""), name = Site.Unique("");
            // Two classes are added: a top class with a null ParentID and a child pointing at it.
            // The class tree must therefore nest the child under the top class.
            Site.Db("insert into Classes(ID, ParentID, ClassName, PostType) values('" + cls + "', null, 'top', 1), ('" + cls + "c', '" + cls + "', 'child', 1)");
            Site admin = Site.Admin();
            Assert.NotEmpty(admin.Rows("/integration/product/New.aspx", "ClassTree"));
            IDictionary[] tree = admin.Rows("/integration/product/ManageList.aspx", "ClassTree");
            // The tree node with the top class's ID holds a Children array whose first element is
            // the child class.
            Assert.Equal("child", ((IDictionary)((object[])tree.First(c => (string)c["ID"] == cls)["Children"])[0])["ClassName"]);
            // Tags are sent as one comma-separated string; the edit page returns them as separate
            // tag rows in the same order.
            string id = admin.PostText("/integration/product/NewAction.aspx", "ClassID", cls, "ProductName", name, "Price", "12.50", "Tags", "red,big");
            string other = admin.PostText("/integration/product/NewLongAction.aspx", "ClassID", cls, "ProductName", name + "b");
            // The price "12.50" comes back as the decimal 12.5. Single with a predicate requires
            // exactly one row with this ID in the filtered list.
            Assert.Equal(12.5m, Assert.Single(admin.Rows("/integration/product/ManageList.aspx?ProductName=" + name + "&ClassID=" + cls, "Products"), p => (string)p["ID"] == id)["Price"]);
            IDictionary edit = admin.Json("/integration/product/Edit.aspx?ID=" + id);
            Assert.Equal(name, ((IDictionary)edit["Products"])["ProductName"]);
            Assert.Equal("red,big", string.Join(",", ((object[])edit["Tags"]).Cast<IDictionary>().Select(t => t["TagName"])));
            // Both the update and the detail lists of the edit page start with the other product
            // created in the same class.
            Assert.Equal(other, ((IDictionary)((object[])edit["update"])[0])["ID"]);
            Assert.Equal(other, ((IDictionary)((object[])edit["detail"])[0])["ID"]);
            // OperatorAction accepts a comma-separated ID list and answers with the number of rows
            // changed, here 2 for both products.
            Assert.Equal("2", admin.Text("/integration/product/OperatorAction.aspx?ID=" + id + "," + other + "&Status=1"));
            Assert.Equal(2L, Site.Db("select count(*) from Products where Status = 1 and ClassID = '" + cls + "'"));
            Assert.Equal("1", admin.Text("/integration/product/DeleteAction.aspx?ID=" + id));
            Assert.Equal(0L, Site.Db("select count(*) from Products where ID = '" + id + "'"));
        }

        [Fact]
        public void MemberManagesOwnProducts()
        {
            Mine("product", "Products", "ProductName", "CommonNewAction.aspx");
        }

        /// <summary>
        /// Returns the first row of the array stored under key in a JSON page. It throws when the
        /// array is empty, so it is only used where a row was just created.
        /// </summary>
        private static IDictionary First(IDictionary page, string key)
        {
            return (IDictionary)((object[])page[key])[0];
        }

        [Fact]
        public void PublicProductsViewCommentListSearchAndJson()
        {
            string cls = Site.Unique(""), name = Site.Unique(""), userId;
            Site.Db("insert into Classes(ID, ClassName, PostType) values('" + cls + "', 'public', 1)");
            Site admin = Site.Admin(), member = Member(out userId);
            string id = admin.PostText("/integration/product/NewAction.aspx", "ClassID", cls, "ProductName", name, "Tags", "new");
            // The recommendation, post, topic and image that follow all target the product ID, and
            // the detail page gathers each of them.
            member.PostText("/integration/commend/CommonNewAction.aspx", "TargetID", id, "Title", "nice");
            member.PostText("/integration/post/CommonNewAction_.aspx", "TargetID", id, "Title", "asked");
            admin.PostText("/integration/topics/NewAction.aspx", "TargetID", id, "Title", "topic");
            // The image row is written straight to the table and reuses the product ID as its own
            // ID.
            Site.Db("insert into Images(ID, TargetID, ImageURL) values('" + id + "', '" + id + "', 'a.jpg')");
            IDictionary detail = member.Json("/integration/product/Detail.aspx?ID=" + id);
            Assert.Equal(name, ((IDictionary)detail["Products"])["ProductName"]);
            Assert.Equal("topic", ((IDictionary)detail["Topic"])["Title"]);
            Assert.Equal(new object[] { "nice", "asked", "a.jpg", "new" },
                new[] { First(detail, "Commend")["Title"], First(detail, "Post")["Title"], First(detail, "Image")["ImageURL"], First(detail, "Tags")["TagName"] });
            // Opening the detail as the member records exactly one Viewers row for this product
            // and member.
            Assert.Equal(1L, Site.Db("select count(*) from Viewers where TargetID = '" + id + "' and UserID = '" + userId + "'"));

            Assert.Equal("OK", member.Json("/integration/product/CommonNew_.aspx")["my_state"]);
            // An anonymous visitor may create a product through CommonNewAction_, and CommendImage
            // is stored as sent.
            string comment = new Site().PostText("/integration/product/CommonNewAction_.aspx", "ProductName", name + "r", "CommendImage", "c.jpg");
            Assert.Equal("c.jpg", Column("Products", "CommendImage", comment));
            Assert.Equal(name, member.Row("/integration/product/CommonDetail_.aspx?ID=" + id, "Common_")["ProductName"]);
            // The filtered public list holds only the product made above. The anonymous product
            // has a different name and no class.
            Assert.Single(member.Rows("/integration/product/CommonManageList_.aspx?ProductName=" + name + "&ClassID=" + cls, "Common_"));
            Assert.Equal(name, member.Json("/integration/product/AdvanceSearch.aspx?ProductName=" + name)["ProductName"]);
            // Both JSON feeds are read anonymously: one lists the products of a class, the other
            // lists the classes, including the new one.
            Assert.Contains("\"ProductName\":\"" + name + "\"", new Site().Text("/integration/product/GetListToJson.aspx?ClassID=" + cls));
            Assert.Contains("\"ID\":\"" + cls + "\"", new Site().Text("/integration/product/GetCateToJson.aspx"));
        }

        [Fact]
        public void MembersCannotReadChangeOrDeleteOthersRows()
        {
            string owner, other;
            Site mine = Member(out owner), theirs = Member(out other);
            // Each controller repeats the same ownership checks between the same two fresh
            // members.
            foreach (string controller in new[] { "commend", "topics", "qualification", "product" })
            {
                string path = "/integration/" + controller + "/";
                // An anonymous post to a member action is redirected with 302 instead of creating
                // a row.
                Assert.Equal(HttpStatusCode.Found, new Site().Post(path + "CommonNewAction.aspx", "Content", "anonymous").StatusCode);
                string id = mine.PostText(path + "CommonNewAction.aspx", "Content", "private");
                // For the other member, the edit page gives a null Common row and the list an
                // empty array, so foreign rows are invisible.
                Assert.Null(theirs.Json(path + "CommonEdit.aspx?ID=" + id)["Common"]);
                Assert.Empty((object[])theirs.Json(path + "CommonManageList.aspx")["Common"]);
                // An edit or delete by the other member changes no row and answers "0".
                Assert.Equal("0", theirs.PostText(path + "CommonEditAction.aspx", "ID", id, "Content", "taken"));
                Assert.Equal("0", theirs.Text(path + "CommonDeleteAction.aspx?ID=" + id));
                // The owner's row still holds its original Content, which proves that neither the
                // edit nor the delete took effect.
                Assert.Equal("private", mine.Row(path + "CommonEdit.aspx?ID=" + id, "Common")["Content"]);
            }
            // This guestbook entry targets the owner's ID, so only the owner may list, answer or
            // delete it.
            string entry = Sign(new Site(), owner, "for the owner");
            Assert.Empty((object[])theirs.Json("/integration/guestbook/CommonManageList.aspx")["Common"]);
            Assert.Equal("0", theirs.PostText("/integration/guestbook/CommonEditAction.aspx", "ID", entry, "Reply", "x"));
            Assert.Equal("0", theirs.Text("/integration/guestbook/CommonDeleteAction.aspx?ID=" + entry));
        }

        [Fact]
        public void RepeatPostsWithinThirtySecondsAreRefused()
        {
            string target = Site.Unique(""), userId;
            Site guest = new Site(), member = Member(out userId);
            // The first entry from a guest session is accepted, a second from the same session
            // right after answers "-1", and a new session is accepted again, which leaves two
            // rows.
            Assert.NotEqual("-1", Sign(guest, target, "one"));
            Assert.Equal("-1", Sign(guest, target, "two"));
            Assert.NotEqual("-1", Sign(new Site(), target, "three"));
            Assert.Equal(2L, Site.Db("select count(*) from GuestBooks where TargetID = '" + target + "'"));
            // Posts follow the same rule for a signed-in member: the first is stored and the
            // repeat is refused.
            Assert.NotEqual("-1", member.PostText("/integration/post/CommonNewAction_.aspx", "TargetID", target, "Title", "a"));
            Assert.Equal("-1", member.PostText("/integration/post/CommonNewAction_.aspx", "TargetID", target, "Title", "b"));
            Assert.Equal(1L, Site.Db("select count(*) from Posts where TargetID = '" + target + "'"));
        }

        [Fact]
        public void MissingOrWithdrawnRecordsSendTheVisitorBack()
        {
            Site admin = Site.Admin();
            // A guestbook detail for an ID that matches no row answers with a page that runs
            // history.back().
            Assert.Contains("history.back()", admin.Text("/integration/guestbook/CommonDetail_.aspx?ID=" + Site.Unique("")));
            string name = Site.Unique(""), id = admin.PostText("/integration/product/NewAction.aspx", "ProductName", name);
            // Setting Status to 1 withdraws the product from public pages: its detail sends the
            // visitor back, and the public list no longer shows it.
            Assert.Equal("1", admin.Text("/integration/product/OperatorAction.aspx?ID=" + id + "&Status=1"));
            Assert.Contains("history.back()", admin.Text("/integration/product/CommonDetail_.aspx?ID=" + id));
            Assert.Empty(admin.Rows("/integration/product/CommonManageList_.aspx?ProductName=" + name, "Common_"));
            // Setting Status back to 0 makes the detail public again.
            admin.Get("/integration/product/OperatorAction.aspx?ID=" + id + "&Status=0");
            Assert.Equal(name, admin.Row("/integration/product/CommonDetail_.aspx?ID=" + id, "Common_")["ProductName"]);
        }
    }
}
