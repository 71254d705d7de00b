/*
 * Drives the trade pages over HTTP and checks both the JSON they return and the table rows they
 * leave. Sessions come in three kinds: the administrator, newly created members and anonymous
 * visitors. Every test creates its own rows from Site.Unique identifiers, so no test relies on
 * rows left by another. The helpers Member, Db and Product handle member creation, id substitution
 * and product seeding. Action endpoints answer plain text: the new record's ID on creation, "1" on
 * success, "0" when the row is gone or the caller does not own it, and "-1" when a repeat post is
 * refused.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Bids, demands, inquiries, jobs and applications, orders, witkey tasks (J20 J27-J29 J63 J66-J69 J87-J89 J125).
    /// </summary>
    public class TradeTests
    {
        /// <summary>
        /// Builds a member session through Site.Member with a real name and a company name derived
        /// from the user name, so name "x" gives company "x Ltd". The user's ID comes back through
        /// id, and later asserts use it to check ownership.
        /// </summary>
        internal static Site Member(string name, out string id)
        {
            return Site.Member(name, out id, "RealName", name + " Ltd");
        }

        private static object Db(string sql, string id)
        {
            return Site.Db(sql.Replace("@id", "'" + id + "'"));
        }

        [Fact]
        public void MembersBidOnATargetAndTheOwnerRepliesAndDeletes()
        {
            // The target is a fresh unique ID, so the per-target list can hold only this test's
            // bid.
            string target = Site.Unique("t"), me;
            Site bidder = Member(Site.Unique("bid"), out me), admin = Site.Admin();
            // The response body of the bid action is the new bid's ID, and every later check uses
            // it as the key.
            string id = bidder.PostText("/integration/bidding/CommonNewLongAction_.aspx", "TargetID", target, "Title", "offer", "Price", "80");
            // The bid appears in its author's own list but not in the administrator's own list.
            // The administrator still finds it when listing bids by target.
            Assert.Equal(id, Site.Rows(bidder.Json("/integration/bidding/MyBidding.aspx"), "Biddings").Single()["ID"]);
            Assert.DoesNotContain(Site.Rows(admin.Json("/integration/bidding/MyBidding.aspx"), "Biddings"), r => (string)r["ID"] == id);
            Assert.Equal(id, Site.Rows(admin.Json("/integration/bidding/CustomerBiddingList.aspx?TargetID=" + target), "Biddings").Single()["ID"]);

            // One stored reply must show in two places: the bidder's detail page and the
            // administrator's reply page.
            Assert.Equal("1", admin.PostText("/integration/bidding/BiddingReplayAction.aspx", "ID", id, "Replay", "deal"));
            Assert.Equal("deal", Site.Row(bidder.Json("/integration/bidding/BiddingDetail.aspx?ID=" + id), "Biddings")["Replay"]);
            Assert.Equal("deal", Site.Row(admin.Json("/integration/bidding/BiddingReplay.aspx?ID=" + id), "Biddings")["Replay"]);
            // BiddingFromDeleteAction removes the bid and answers "1". BiddingDeleteAction on the
            // same ID afterwards answers "0" because the row is already gone.
            Assert.Equal("1", admin.Text("/integration/bidding/BiddingFromDeleteAction.aspx?ID=" + id));
            Assert.Equal("0", admin.Text("/integration/bidding/BiddingDeleteAction.aspx?ID=" + id));
        }

        [Fact]
        public void AdministratorManagesDemandsWithClassesAndTags()
        {
            Site admin = Site.Admin();
            string cls = Site.Unique("c");
            // The class row is inserted directly so that the new-demand page has to list it under
            // ClassTree.
            Site.Db("insert into Classes(ID, ClassName, PostType) values('" + cls + "', 'Metal', 0)");
            Assert.Contains(Site.Rows(admin.Json("/integration/demand/New.aspx"), "ClassTree"), r => (string)r["ID"] == cls);
            // Tags are posted as one comma-separated string and read back as separate TagName rows
            // with the space trimmed. "iron, steel" gives exactly iron and steel, in that order.
            string id = admin.PostText("/integration/demand/NewAction.aspx", "Title", "steel", "ClassID", cls, "Tags", "iron, steel");
            Assert.Equal(new[] { "iron", "steel" }, Site.Rows(admin.Json("/integration/demand/Edit.aspx?ID=" + id), "Tags").Select(r => r["TagName"]));
            // The edit changes the title to copper and sends the single tag cu. Filtering
            // ManageList by the class then yields just this demand, with the new title.
            Assert.Equal("1", admin.PostText("/integration/demand/EditAction.aspx", "ID", id, "Title", "copper", "Tags", "cu"));
            Assert.Equal("copper", Site.Rows(admin.Json("/integration/demand/ManageList.aspx?ClassID=" + cls), "Demands").Single()["Title"]);
            Assert.Equal("1", admin.Text("/integration/demand/DeleteAction.aspx?ID=" + id));
            // A count of zero after the delete shows the row itself was removed.
            Assert.Equal(0L, Db("select count(*) from Demands where ID = @id", id));
        }

        [Fact]
        public void OperatingOnADemandSetsItsStateAndOptionOneRemovesItWithItsImages()
        {
            Site admin = Site.Admin();
            string kept = admin.PostText("/integration/demand/NewLongAction.aspx", "Title", "kept");
            string gone = admin.PostText("/integration/demand/NewLongAction.aspx", "Title", "gone");
            // Goes up four folders from the test binaries to reach the web project's upload
            // folder, which is where a ~/upload/ image URL must point on disk.
            string upload = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "web", "upload");
            string file = Path.Combine(Directory.CreateDirectory(upload).FullName, gone + ".jpg");
            File.WriteAllText(file, "image");
            // Both demands get an image row pointing at the same file. The test can then show that
            // option 2 leaves rows and file alone while option 1 removes them.
            foreach (string target in new[] { kept, gone })
                Site.Db("insert into Images(ID, TargetID, ImageURL) values('" + Site.Unique("i") + "', '" + target + "', '~/upload/" + gone + ".jpg')");

            // options=2 sets the demand's State to 2 and keeps its image row and the file.
            Assert.Equal("1", admin.Text("/integration/demand/OperatorAction.aspx?ID=" + kept + "&options=2"));
            Assert.Equal(2, Db("select State from Demands where ID = @id", kept));
            Assert.Equal(1L, Db("select count(*) from Images where TargetID = @id", kept));
            Assert.True(File.Exists(file));
            // options=1 deletes the demand, its image rows and the image file.
            Assert.Equal("1", admin.Text("/integration/demand/OperatorAction.aspx?ID=" + gone + "&options=1"));
            Assert.Equal(0L, Db("select count(*) from Demands where ID = @id", gone));
            Assert.Equal(0L, Db("select count(*) from Images where TargetID = @id", gone));
            Assert.False(File.Exists(file));
        }

        [Fact]
        public void MembersKeepTheirOwnDemandsAndCannotPostTwiceWithinThirtySeconds()
        {
            string me;
            Site member = Member(Site.Unique("dm"), out me), admin = Site.Admin();
            string id = member.PostText("/integration/demand/CommonNewAction.aspx", "Title", "mine", "Price", "5");
            // The second post comes right after the first, inside the thirty-second limit, and
            // answers "-1". The next post goes through CommonNewLongAction and is accepted.
            Assert.Equal("-1", member.PostText("/integration/demand/CommonNewAction.aspx", "Title", "again"));
            string other = member.PostText("/integration/demand/CommonNewLongAction.aspx", "Title", "long");
            // The long form records the signed-in member as the demand's owner.
            Assert.Equal(me, Db("select UserID from Demands where ID = @id", other));
            // Both ID lists are sorted before the comparison, because this test does not check the
            // page's order.
            Assert.Equal(new[] { id, other }.OrderBy(x => x), Site.Rows(member.Json("/integration/demand/CommonManageList.aspx"), "Common").Select(r => (string)r["ID"]).OrderBy(x => x));
            Assert.Equal("mine", Site.Row(member.Json("/integration/demand/CommonEdit.aspx?ID=" + id), "Common")["Title"]);

            // The administrator does not own this demand, so both the Common edit and the Common
            // delete answer "0" for them.
            Assert.Equal("0", admin.PostText("/integration/demand/CommonEditAction.aspx", "ID", id, "Title", "taken"));
            Assert.Equal("0", admin.Text("/integration/demand/CommonDeleteAction.aspx?ID=" + id));
            // This edit sends only Price, so Title keeps "mine" while the price becomes 7.
            Assert.Equal("1", member.PostText("/integration/demand/CommonEditAction.aspx", "ID", id, "Price", "7"));
            Assert.Equal("mine", Db("select Title from Demands where ID = @id", id));
            // Convert.ToDecimal lets the check pass whatever numeric type the stored price is read
            // back as.
            Assert.Equal(7m, Convert.ToDecimal(Db("select Price from Demands where ID = @id", id)));
            Assert.Equal("1", member.Text("/integration/demand/CommonDeleteAction.aspx?ID=" + id));
        }

        [Fact]
        public void AnyonePostsADemandAndMembersBrowseAndViewIt()
        {
            Site admin = Site.Admin();
            // A bare Site has no sign-in, so the demand is stored with a null UserID. ifnull turns
            // that null into an empty string for the comparison.
            string id = new Site().PostText("/integration/demand/CommonNewAction_.aspx", "Title", "public", "Contact", "tel");
            Assert.Equal("", Db("select ifnull(UserID, '') from Demands where ID = @id", id));
            // size=1000 makes the page large enough to include this row among rows left by earlier
            // runs.
            Assert.Contains(Site.Rows(admin.Json("/integration/demand/CommonManageList_.aspx?size=1000"), "Common_"), r => (string)r["ID"] == id);
            Assert.Equal("OK", admin.Json("/integration/demand/CommonNew_.aspx")["my_state"]);
            // Opening CommonDetail_ records exactly one Viewers row for the demand.
            Assert.Equal("public", Site.Row(admin.Json("/integration/demand/CommonDetail_.aspx?ID=" + id), "Common_")["Title"]);
            Assert.Equal(1L, Db("select count(*) from Viewers where TargetID = @id", id));
            // An unknown ID yields a page that sends the browser back instead of showing a demand.
            Assert.Contains("history.back()", admin.Text("/integration/demand/CommonDetail_.aspx?ID=" + Site.Unique("none")));

            // A reply post and a topic are inserted directly so that the full Detail page has one
            // of each to return.
            Site.Db("insert into Posts(ID, TargetID, Content) values('" + Site.Unique("p") + "', '" + id + "', 'reply')");
            Site.Db("insert into Topics(ID, TargetID, Title) values('" + Site.Unique("t") + "', '" + id + "', 'talk')");
            IDictionary detail = admin.Json("/integration/demand/Detail.aspx?ID=" + id);
            Assert.Equal("public", Site.Row(detail, "Demands")["Title"]);
            Assert.Equal("reply", Site.Rows(detail, "Post").Single()["Content"]);
            Assert.Equal("talk", Site.Row(detail, "Topic")["Title"]);
            Assert.Empty(Site.Rows(detail, "Commend"));
            // Total is 2: one view came from CommonDetail_ and one from this Detail request.
            Assert.Equal(2, Site.Row(detail, "ViewerPage")["Total"]);
        }

        [Fact]
        public void CustomersInquireAndStaffReplyAndDelete()
        {
            Site admin = Site.Admin();
            string target = Site.Unique("p");
            // A unique target keeps the per-target customer list down to this inquiry alone.
            string id = admin.PostText("/integration/inquire/CommonNewLongAction_.aspx", "TargetID", target, "Title", "price?", "Content", "how much");
            // size=1000 keeps this inquiry on the page despite the administrator's older
            // inquiries.
            Assert.Contains(Site.Rows(admin.Json("/integration/inquire/MyInquire.aspx?size=1000"), "Inquires"), r => (string)r["ID"] == id);
            Assert.Equal(id, Site.Rows(admin.Json("/integration/inquire/CustomerInquireList.aspx?TargetID=" + target), "Inquires").Single()["ID"]);
            Assert.Equal("1", admin.PostText("/integration/inquire/InquireReplayAction.aspx", "ID", id, "Replay", "10 yuan"));
            Assert.Equal("10 yuan", Site.Row(admin.Json("/integration/inquire/InquireDetail.aspx?ID=" + id), "Inquires")["Replay"]);
            Assert.Equal("how much", Site.Row(admin.Json("/integration/inquire/InquireReplay.aspx?ID=" + id), "Inquires")["Content"]);
            // InquireDeleteAction removes the inquiry. InquireFromDeleteAction on the same ID then
            // answers "0" because nothing is left to delete.
            Assert.Equal("1", admin.Text("/integration/inquire/InquireDeleteAction.aspx?ID=" + id));
            Assert.Equal("0", admin.Text("/integration/inquire/InquireFromDeleteAction.aspx?ID=" + id));
        }

        [Fact]
        public void AdministratorManagesJobPostingsThatMembersList()
        {
            Site admin = Site.Admin();
            string name = Site.Unique("welder");
            // JobNumber is posted as text, and after the edit the Edit page reads it back as the
            // number 3.
            string id = admin.PostText("/integration/job/NewAction.aspx", "JobName", name, "JobNumber", "2");
            Assert.Equal("1", admin.PostText("/integration/job/EditAction.aspx", "ID", id, "JobNumber", "3"));
            Assert.Equal(3, Site.Row(admin.Json("/integration/job/Edit.aspx?ID=" + id), "Jobs")["JobNumber"]);
            // Filtering ManageList by the unique job name narrows it to this single job.
            Assert.Equal(id, Site.Rows(admin.Json("/integration/job/ManageList.aspx?JobName=" + name), "Jobs").Single()["ID"]);
            Assert.Contains(Site.Rows(admin.Json("/integration/job/List.aspx?size=1000"), "Jobs"), r => (string)r["ID"] == id);
            Assert.Equal("1", admin.Text("/integration/job/DeleteAction.aspx?ID=" + id));
        }

        [Fact]
        public void VisitorsApplyForAJobAndTheAdministratorReviewsApplications()
        {
            Site admin = Site.Admin(), visitor = new Site();
            string job = admin.PostText("/integration/job/NewLongAction.aspx", "JobName", "clerk");
            // Without apply=1 the apply form returns the job's row under Job. With apply=1 that
            // key is missing.
            Assert.Equal("clerk", Site.Row(admin.Json("/integration/jobapply/CommonNew_.aspx?JobID=" + job), "Job")["JobName"]);
            Assert.False(admin.Json("/integration/jobapply/CommonNew_.aspx?apply=1&JobID=" + job).Contains("Job"));
            string id = visitor.PostText("/integration/jobapply/CommonNewLongAction_.aspx", "JobID", job, "RealName", "Li", "Content", "cv");
            // A second application from the same visitor session to the same job answers "-1".
            Assert.Equal("-1", visitor.PostText("/integration/jobapply/CommonNewLongAction_.aspx", "JobID", job, "RealName", "Li"));
            IDictionary row = Site.Rows(admin.Json("/integration/jobapply/ManageList.aspx?JobID=" + job), "JobApply").Single();
            // Each application row carries its job's JobName next to the applicant's RealName.
            Assert.Equal(new object[] { id, "clerk", "Li" }, new[] { row["ID"], row["JobName"], row["RealName"] });
            Assert.Equal("cv", Site.Row(admin.Json("/integration/jobapply/Detail.aspx?ID=" + id), "JobApply")["Content"]);
            Assert.Equal("1", admin.Text("/integration/jobapply/DeleteAction.aspx?ID=" + id));
        }

        /// <summary>
        /// Inserts a product for seller at a fixed price of 2.5 and returns its new unique ID,
        /// which the order tests put in CartID.
        /// </summary>
        private static string Product(string seller, string name)
        {
            string id = Site.Unique("p");
            Site.Db("insert into Products(ID, UserID, ProductName, Price) values('" + id + "', '" + seller + "', '" + name + "', 2.5)");
            return id;
        }

        [Fact]
        public void BuyersOrderProductsAndSeeTheirPurchasesWhileSellersSeeTheirSales()
        {
            string buyerID, sellerID;
            Site buyer = Member(Site.Unique("buy"), out buyerID), seller = Member(Site.Unique("sell"), out sellerID);
            string bolt = Product(sellerID, "bolt"), nut = Product(sellerID, "nut");
            Assert.Equal("bolt", Site.Row(buyer.Json("/integration/order/CommonNew.aspx?ID=" + bolt), "Product")["ProductName"]);
            // CartID and CartAmout are parallel comma-separated lists. Here bolt,nut with 3,4
            // orders 3 bolts and 4 nuts in one order.
            string first = buyer.PostText("/integration/order/CommonNewAction.aspx", "CartID", bolt + "," + nut, "CartAmout", "3,4");
            string second = buyer.PostText("/integration/order/CommonNewAction.aspx", "CartID", bolt, "CartAmout", "7");
            // The || operator joins the two columns, so one comparison checks both: the buyer is
            // stored as UserID and the products' seller as SellerID.
            Assert.Equal(buyerID + sellerID, Db("select UserID || SellerID from Orders where ID = @id", first));

            IDictionary[] bought = Site.Rows(buyer.Json("/integration/order/BuyManageList.aspx"), "Common");
            Assert.Equal(new[] { first, second }.OrderBy(x => x), bought.Select(r => (string)r["ID"]).OrderBy(x => x));
            // the same product in two orders keeps each order's amount
            Assert.Equal("3,4", string.Join(",", Site.Rows(bought.Single(r => (string)r["ID"] == first), "Products").Select(p => p["Amount"])));
            Assert.Equal("7", Site.Rows(bought.Single(r => (string)r["ID"] == second), "Products").Single()["Amount"]);
            // The seller's sales list holds both orders. The buyer has sold nothing, so their
            // sales list is empty.
            Assert.Equal(2, Site.Rows(seller.Json("/integration/order/SaleManageList.aspx"), "Common").Length);
            Assert.Empty(Site.Rows(buyer.Json("/integration/order/SaleManageList.aspx"), "Common"));
        }

        [Fact]
        public void BuyersPayAndSellersConfirmThePaymentThenBuyersConfirmCompletion()
        {
            string buyerID, sellerID;
            Site buyer = Member(Site.Unique("pay"), out buyerID), seller = Member(Site.Unique("get"), out sellerID);
            string bolt = Product(sellerID, "bolt");
            string id = buyer.PostText("/integration/order/CommonNewAction.aspx", "CartID", bolt, "CartAmout", "1");
            // A new order starts in State 0.
            Assert.Equal(0, Site.Row(buyer.Json("/integration/order/Payment.aspx?ID=" + id), "Common")["State"]);
            // The state moves 0 → 1 when the buyer pays, which also fills PayTime. It goes to 2
            // when the seller confirms payment and to 3 when the buyer confirms completion. Each
            // step is sent by the party that owns it.
            Assert.Equal("1", buyer.PostText("/integration/order/PaymentAction.aspx", "ID", id, "State", "1"));
            Assert.Equal(1L, Db("select PayTime is not null from Orders where ID = @id", id));
            Assert.Equal("1", seller.Text("/integration/order/ConfrimPaymentAction.aspx?ID=" + id + "&State=2"));
            Assert.Equal(2, Site.Row(seller.Json("/integration/order/Detail.aspx?ID=" + id), "Orders")["State"]);
            Assert.Equal("1", buyer.Text("/integration/order/ConfrimCompleteAction.aspx?ID=" + id + "&State=3"));
            Assert.Equal(3, Db("select State from Orders where ID = @id", id));
            Assert.Equal("bolt", Site.Rows(buyer.Json("/integration/order/OrderDetail.aspx?ID=" + id), "Orders").Single()["ProductName"]);
        }

        [Fact]
        public void VisitorsPostOneWitkeyTask()
        {
            string title = Site.Unique("logo");
            string id = new Site().PostText("/integration/withkey/CommonNewAction_.aspx", "Title", title, "Reward", "500");
            // group_concat over all tasks with this unique title must equal the single ID, which
            // shows exactly one task was stored.
            Assert.Equal(id, Site.Db("select group_concat(ID) from WitkeyTasks where Title = '" + title + "'"));
        }
    }
}
