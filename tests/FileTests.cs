/*
 * Tests the site's upload, editor, conversion, image, album and attachment pages over HTTP, using
 * a Site client that is signed in as the admin or left anonymous. Each test uploads files through
 * an action page and reads back the URL or ID the page answers. It then checks that URL or ID
 * against the file on disk under the web folder, against rows queried through Site.Db, and against
 * the site's own list and JSON pages. Names and targets carry fresh GUID parts so that rows from
 * other tests and earlier runs do not disturb exact counts.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Uploads, the rich editor, office conversion, images, albums, photos and attachments
    /// (J05 avatar, J19, J30, J31, J32, J57, J58, J59, J60).
    /// </summary>
    public class FileTests
    {
        /// <summary>
        /// The signed-in admin's user ID; uploads are expected under /upload/users/ followed by
        /// this value.
        /// </summary>
        private const string AdminID = "5f1c2a9e-0d3b-4c6a-9e21-7a4b8c0d1e2f";
        /// <summary>
        /// Climbs four folders up from the test output folder to the web site's root, where
        /// uploaded files land.
        /// </summary>
        private static readonly string web = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "web");

        /// <summary>
        /// The file a site address names.
        /// </summary>
        private static string OnDisk(string url)
        {
            // TrimStart strips every leading '~' and '/', so "~/upload/a.png" and "/upload/a.png"
            // both resolve under the web root.
            return Path.Combine(web, url.TrimStart('~', '/'));
        }

        /// <summary>
        /// A red PNG of the given size.
        /// </summary>
        internal static byte[] Png(int width, int height)
        {
            using (System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(width, height))
            using (MemoryStream stream = new MemoryStream())
            {
                // Only pixel (0,0) is set; the rest of the bitmap keeps its initial colour, which
                // is enough for a valid image of the requested size.
                bitmap.SetPixel(0, 0, System.Drawing.Color.Red);
                bitmap.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
                return stream.ToArray();
            }
        }

        private static int WidthOf(string url)
        {
            // Disposing the image releases the lock that Image.FromFile holds on the file.
            using (System.Drawing.Image image = System.Drawing.Image.FromFile(OnDisk(url)))
                return image.Width;
        }

        /// <summary>
        /// A Word-readable document (rich text) holding the given words.
        /// </summary>
        private static byte[] Doc(string words)
        {
            // The words are inserted raw, so RTF control words in them (such as \b and \b0) take
            // effect.
            return Encoding.ASCII.GetBytes("{\\rtf1\\ansi " + words + "}");
        }

        internal static string Upload(Site site, string path, string fileName, byte[] bytes, params string[] pairs)
        {
            // Sends the bytes as form field "upfile" with the pairs as extra name/value fields,
            // and blocks on .Result to return the response body, usually the stored file's URL.
            return site.PostFile(path, "upfile", fileName, bytes, pairs).Content.ReadAsStringAsync().Result;
        }

        [Fact]
        public void AvatarAndOtherControllersSaveTheUploadedImageInTheSite()
        {
            Site admin = Site.Admin();
            byte[] png = Png(40, 20);
            string avatar = Upload(admin, "/integration/user/UploadImageAction.aspx", "me.png", png);
            // The avatar URL is placed in the admin's own upload folder and keeps the .png
            // extension.
            Assert.StartsWith("/upload/users/" + AdminID + "/", avatar);
            Assert.EndsWith(".png", avatar);
            Assert.Equal(png, File.ReadAllBytes(OnDisk(avatar)));
            // The file is served back from its URL unchanged, byte for byte.
            Assert.Equal(png, admin.Bytes(avatar));

            string banner = Upload(admin, "/integration/ad/UploadImageAction.aspx", "banner.png", png);
            Assert.StartsWith("/upload/users/" + AdminID + "/", banner);
            // A second upload with the same bytes gets a different name, so earlier files are
            // never overwritten.
            Assert.NotEqual(avatar, banner);
            Assert.True(File.Exists(OnDisk(banner)));
        }

        [Fact]
        public void UploadsRefuseMissingFilesAndServerTypesAndShrinkToTheGivenWidth()
        {
            Site admin = Site.Admin();
            // A post with no file part is answered 400 Bad Request.
            Assert.Equal(HttpStatusCode.BadRequest, admin.Post("/integration/editor/FileUploaderAction.aspx", "a", "b").StatusCode);
            // A server-side script extension is refused with 415, even on the general file
            // uploader.
            HttpStatusCode script = admin.PostFile("/integration/editor/FileUploaderAction.aspx", "upfile", "x.ashx", Doc("x")).StatusCode;
            Assert.Equal(HttpStatusCode.UnsupportedMediaType, script);
            // The image action refuses a .doc file with 415, so each action has its own allowed
            // types.
            HttpStatusCode document = admin.PostFile("/integration/user/UploadImageAction.aspx", "upfile", "x.doc", Doc("x")).StatusCode;
            Assert.Equal(HttpStatusCode.UnsupportedMediaType, document);

            // UploadImageWidthAction: the width reaches the upload (it was set after the upload had run).
            Assert.Equal(100, WidthOf(Upload(admin, "/integration/product/UploadProductSmallImageAction.aspx", "s.png", Png(300, 150))));
            // An 800-wide image is shrunk to the big-image width of 500.
            Assert.Equal(500, WidthOf(Upload(admin, "/integration/demand/UploadProductBigImageAction.aspx", "b.png", Png(800, 100))));
            // A 60-wide image is narrower than the small width of 100, so it is kept at 60 and not
            // enlarged.
            Assert.Equal(60, WidthOf(Upload(admin, "/integration/product/UploadProductSmallImageAction.aspx", "n.png", Png(60, 30))));
        }

        [Fact]
        public void EditorUploadsAnswerTheirUrlsAndRecordImages()
        {
            Site admin = Site.Admin();
            string image = Upload(admin, "/integration/editor/ImageUploaderAction.aspx", "pic.png", Png(10, 10), "pictitle", "Sunset", "fileName", "sunset.png");
            // The answer uses single quotes, so splitting on ' gives "{", "url", ":", then the URL
            // at index 3.
            string url = image.Split('\'')[3];
            Assert.Equal("{'url':'" + url + "','title':'Sunset','original':'sunset.png','state':'SUCCESS'}", image);
            // Editor images are recorded in Images with PostType "2" and the uploader's user ID.
            Assert.Equal("2", Site.Db("select PostType from Images where ImageURL = '" + url + "'"));
            Assert.Equal(AdminID, Site.Db("select UserID from Images where ImageURL = '" + url + "'"));
            Assert.Contains("'title':'Tom\\u0027s'", Upload(admin, "/integration/editor/ImageUploaderAction.aspx", "t.png", Png(2, 2), "pictitle", "Tom's"));
            // An anonymous upload is redirected to the login page instead of being stored.
            Site.AssertRedirect(new Site().PostFile("/integration/editor/TestAction.aspx", "upfile", "t.png", Png(2, 2)), "/integration/user/Login.aspx");

            string popup = Upload(admin, "/integration/editor/EditorImageUploaderAction.aspx", "pop.png", Png(10, 10));
            // The popup uploader answers in err/msg form; splitting on ' puts the URL at index 7,
            // after "{", "err", ":", "", ",", "msg", ":".
            Assert.StartsWith("{'err':'','msg':'/upload/users/", popup);
            Assert.Equal(1L, Site.Db("select count(*) from Images where ImageURL = '" + popup.Split('\'')[7] + "'"));

            string file = Upload(admin, "/integration/editor/FileUploaderAction.aspx", "Plan.DOC", Doc("plan"));
            string fileUrl = file.Split('\'')[3];
            // The file type is lowercased from the original name, which is echoed as sent.
            Assert.Equal("{'url':'" + fileUrl + "','fileType':'.doc','original':'Plan.DOC','state':'SUCCESS'}", file);
            Assert.True(File.Exists(OnDisk(fileUrl)));
            // Plain file uploads add no Images row, unlike image uploads.
            Assert.Equal(0L, Site.Db("select count(*) from Images where ImageURL = '" + fileUrl + "'"));
            foreach (string action in new[] { "Flv", "Swf", "Office", "Document" })
                Assert.True(File.Exists(OnDisk(Upload(admin, "/integration/editor/" + action + "UploaderAction.aspx", "a.swf", Doc("a")))));
        }

        [Fact]
        public void ImageManagerListsMyUploadedImagesOnly()
        {
            Site admin = Site.Admin();
            string image = Upload(admin, "/integration/editor/EditorImageUploaderAction.aspx", "m.png", Png(5, 5)).Split('\'')[7];
            string doc = Upload(admin, "/integration/editor/DocUploaderAction.aspx", "m.doc", Doc("m"));
            // The manager answers URLs joined by "ue_separate_ue"; empty pieces are dropped.
            string[] files = admin.Text("/integration/editor/ImageManager.aspx").Split(new[] { "ue_separate_ue" }, StringSplitOptions.RemoveEmptyEntries);
            Assert.Contains(image, files);
            // The .doc uploaded by the same user is not listed, because only recorded images are.
            Assert.DoesNotContain(doc, files);
            // Every listed URL lies in the admin's folder, so other users' images are left out.
            Assert.All(files, f => Assert.StartsWith("/upload/users/" + AdminID + "/", f));
        }

        [Fact]
        public void WordBecomesHtmlAndOfficeBecomesSwf()
        {
            Site admin = Site.Admin();
            string doc = Upload(admin, "/integration/editor/DocUploaderAction.aspx", "report.doc", Doc("Quarterly \\b figures\\b0  rise"));
            HttpResponseMessage html = admin.Get("/integration/info/ConvertDocToHtml.aspx?filepath=" + doc);
            Assert.Equal("text/html", html.Content.Headers.ContentType.MediaType);
            string page = html.Content.ReadAsStringAsync().Result;
            Assert.Contains("<html", page);
            // The RTF bold run \b figures\b0 comes out as <b>figures</b> in the converted page.
            Assert.Contains("Quarterly <b>figures</b>", page);

            string swf = admin.Text("/integration/info/ConverToOfficetoSWF.aspx?filepath=" + doc);
            // The SWF is written beside the source, with ".doc" (the last four characters)
            // replaced by ".swf".
            Assert.Equal(doc.Substring(0, doc.Length - 4) + ".swf", swf);
            // "FWS" is the signature of an uncompressed SWF file.
            Assert.Equal("FWS", Encoding.ASCII.GetString(File.ReadAllBytes(OnDisk(swf)), 0, 3));
            // For a file that does not exist, the converter answers an empty body.
            Assert.Equal("", admin.Text("/integration/info/ConverToOfficetoSWF.aspx?filepath=/upload/none.doc"));
        }

        [Fact]
        public void ImagesAreUploadedListedServedAndDeletedWithTheirFiles()
        {
            Site admin = Site.Admin();
            string fileUrl = Upload(admin, "/integration/image/UploadFileAction.aspx", "notes.txt", Encoding.ASCII.GetBytes("notes"));
            // NewAction records an already uploaded file and answers the new row's ID.
            string fileID = admin.PostText("/integration/image/NewAction.aspx", "ImageURL", fileUrl);
            string boxUrl = Upload(admin, "/integration/image/UploadFileAction.aspx", "box.txt", Encoding.ASCII.GetBytes("box"));
            // FileNewAction answers "1" rather than an ID.
            Assert.Equal("1", admin.PostText("/integration/image/FileNewAction.aspx", "ImageURL", boxUrl));
            string imageUrl = Upload(admin, "/integration/image/UploadImageAction.aspx", "i.png", Png(8, 8));
            // UploadImageAction answers only the URL, so the ID is looked up by that URL.
            string imageID = (string)Site.Db("select ID from Images where ImageURL = '" + imageUrl + "'");
            // UploadPhotoAction answers the new row's ID, so the URL is looked up by that ID.
            string photoID = Upload(admin, "/integration/image/UploadPhotoAction.aspx", "p.png", Png(9, 9));
            string photoUrl = (string)Site.Db("select ImageURL from Images where ID = '" + photoID + "'");

            // A page size of 100 is large enough for all the rows made here to appear on the first
            // page.
            object[] rows = (object[])admin.Json("/integration/image/ManageList.aspx?size=100")["Images"];
            string[] urls = rows.Cast<IDictionary>().Select(r => (string)r["ImageURL"]).ToArray();
            Assert.Contains(fileUrl, urls);
            Assert.Contains(imageUrl, urls);
            Assert.Contains(photoUrl, urls);
            Assert.Contains(boxUrl, urls);
            // Rows made by NewAction carry PostType '0'.
            Assert.Equal(fileID, Site.Db("select ID from Images where ImageURL = '" + fileUrl + "' and PostType = '0'"));

            Site anonymous = new Site();
            // Images are served to anonymous visitors by ID as the file's exact bytes.
            Assert.Equal(File.ReadAllBytes(OnDisk(photoUrl)), anonymous.Bytes("/integration/image/GetImage.aspx?ID=" + photoID));
            Assert.Equal("notes", anonymous.Text("/integration/image/GetImage.aspx?FilePath=" + fileUrl));
            // FilePath values naming the app's data database or Web.config are answered 500 rather
            // than with their content.
            Assert.Equal(HttpStatusCode.InternalServerError, anonymous.Get("/integration/image/GetImage.aspx?FilePath=~/App_Data/backend.db").StatusCode);
            Assert.Equal(HttpStatusCode.InternalServerError, anonymous.Get("/integration/image/GetImage.aspx?FilePath=~/Web.config").StatusCode);

            // Deleting removes both the row and the file on disk, for DeleteAction and for
            // CommonDeleteAction.
            Assert.Equal("1", admin.Text("/integration/image/DeleteAction.aspx?ID=" + imageID));
            Assert.False(File.Exists(OnDisk(imageUrl)));
            Assert.Equal("1", admin.Text("/integration/image/CommonDeleteAction.aspx?ID=" + photoID));
            Assert.False(File.Exists(OnDisk(photoUrl)));
            Assert.Equal(0L, Site.Db("select count(*) from Images where ID in ('" + imageID + "', '" + photoID + "')"));
            // Deleting an ID that is already gone answers a page that sends the browser back,
            // instead of "1".
            Assert.Contains("history.back()", admin.Text("/integration/image/DeleteAction.aspx?ID=" + imageID));
            // The file recorded through NewAction was never deleted, so it is still on disk.
            Assert.True(File.Exists(OnDisk(fileUrl)));
        }

        [Fact]
        public void AlbumsArePhotosAreEditedAndChosenForATarget()
        {
            Site admin = Site.Admin();
            // Six hex characters from a new GUID keep the album name distinct from other runs.
            string name = "Trip " + Guid.NewGuid().ToString("N").Substring(0, 6);
            string album = admin.PostText("/integration/image/AlbumNewAction.aspx", "AlbumName", name, "Context", "summer");
            Assert.Equal(name, Site.Db("select AlbumName from ImageAlbum where ID = '" + album + "' and UserID = '" + AdminID + "'"));
            foreach (string list in new[] { "AlbumList", "ChooseAlbum", "ChooseAlbum1" })
                Assert.Contains(((object[])admin.Json("/integration/image/" + list + ".aspx")["ImageAlbum"]).Cast<IDictionary>(), a => (string)a["ID"] == album);

            string photo = Upload(admin, "/integration/image/UploadPhotoAction.aspx", "p.png", Png(4, 4));
            // PhotoEditAction moves the photo into the album through TargetID and answers "1".
            Assert.Equal("1", admin.PostText("/integration/image/PhotoEditAction.aspx", "ID", photo, "TargetID", album, "Context", "beach"));
            Assert.Equal("beach", ((IDictionary)admin.Json("/integration/image/MyPhoto.aspx?ID=" + photo)["Images"])["Context"]);
            foreach (string list in new[] { "PhotoList", "ReadyPhoto", "ReadyPhoto1", "ChoosePhoto", "ChoosePhoto1" })
            {
                object[] photos = (object[])admin.Json("/integration/image/" + list + ".aspx?TargetID=" + album)["Images"];
                // Single throws unless exactly one photo is in the new album, so each list must be
                // filtered by TargetID.
                Assert.Equal(photo, (string)((IDictionary)photos.Single())["ID"]);
            }
            // Editing an unknown ID answers "0".
            Assert.Equal("0", admin.PostText("/integration/image/PhotoEditAction.aspx", "ID", "missing", "Context", "x"));

            string target = "product-" + Guid.NewGuid().ToString("N");
            string url = (string)Site.Db("select ImageURL from Images where ID = '" + photo + "'");
            // Choosing a photo for a target creates a new Images row that points at the same URL
            // and answers that row's ID.
            string chosen = admin.PostText("/integration/image/TargetChoosePhotoAction.aspx", "TargetID", target, "ImageURL", url, "Context", "cover");
            Assert.Equal(url, Site.Db("select ImageURL from Images where ID = '" + chosen + "' and TargetID = '" + target + "'"));
            Assert.Equal("1", admin.PostText("/integration/image/TargetPhotoEditAction.aspx", "ID", chosen, "Context", "main cover"));
            Assert.Equal("main cover", Site.Db("select Context from Images where ID = '" + chosen + "'"));
            // Deleting the target row does not remove the file, which the album photo still uses.
            Assert.Equal("1", admin.PostText("/integration/image/TargetDeleteAction.aspx", "ID", chosen));
            Assert.Equal(0L, Site.Db("select count(*) from Images where TargetID = '" + target + "'"));
            Assert.True(File.Exists(OnDisk(url)));
        }

        [Fact]
        public void AttachmentsAreUploadedAllottedAndDeletedWithTheirFiles()
        {
            Site admin = Site.Admin();
            // The attachment is named .pdf but holds RTF text; the upload is accepted and stored
            // in the admin's folder.
            string file = Upload(admin, "/integration/attachment/UploadAttachment.aspx", "spec.pdf", Doc("spec"));
            Assert.StartsWith("/upload/users/" + AdminID + "/", file);
            // OverseasPreviewFile carries the uploaded file's URL into the new attachment row,
            // whose ID is answered.
            string id = admin.PostText("/integration/attachment/CommonNewAction.aspx", "AttachmentName", "Spec", "OverseasPreviewFile", file);
            Assert.Equal("1", admin.PostText("/integration/attachment/CommonEditAction.aspx", "ID", id, "AttachmentName", "Spec v2"));
            Assert.Equal("Spec v2", ((IDictionary)admin.Json("/integration/attachment/CommonEdit.aspx?ID=" + id)["Common"])["AttachmentName"]);
            Assert.Contains(((object[])admin.Json("/integration/attachment/CommonManageList.aspx?size=100")["Common"]).Cast<IDictionary>(), a => (string)a["ID"] == id);
            // Allotting sets the attachment's TargetID to the one given in the query.
            Assert.Equal("1", admin.Text("/integration/attachment/CommonAllotAction.aspx?ID=" + id + "&TargetID=order-7"));
            Assert.Equal("order-7", Site.Db("select TargetID from Attachments where ID = '" + id + "'"));

            // CommonDeleteAction1 removes both the row and its file; repeating it finds no row and
            // answers "0".
            Assert.Equal("1", admin.Text("/integration/attachment/CommonDeleteAction1.aspx?ID=" + id));
            Assert.False(File.Exists(OnDisk(file)));
            Assert.Equal(0L, Site.Db("select count(*) from Attachments where ID = '" + id + "'"));
            Assert.Equal("0", admin.Text("/integration/attachment/CommonDeleteAction1.aspx?ID=" + id));

            // CommonDeleteAction: the inherited [Delete] removes the row first; the row's own file goes, not the one the request names.
            string second = Upload(admin, "/integration/attachment/UploadAttachment.aspx", "b.zip", Doc("b"));
            // A second upload gives a file that no row owns, so it must survive the delete below.
            string other = Upload(admin, "/integration/attachment/UploadAttachment.aspx", "c.zip", Doc("c"));
            string secondID = admin.PostText("/integration/attachment/CommonNewAction.aspx", "AttachmentName", "B", "OverseasPreviewFile", second);
            Assert.Equal("1", admin.Text("/integration/attachment/CommonDeleteAction.aspx?ID=" + secondID + "&OverseasPreviewFile=" + other));
            Assert.False(File.Exists(OnDisk(second)));
            Assert.True(File.Exists(OnDisk(other)));
        }

        [Fact]
        public void ProductAndDemandImagesNeedASignInAndLandInTheUsersFolder()
        {
            Site admin = Site.Admin();
            // Each of the four product and demand image actions is checked twice: once as an
            // anonymous visitor and once as the admin.
            foreach (string action in new[] { "demand/UploadProductBigImageAction", "demand/UploadProductSmallImageAction", "product/UploadProductBigImageAction", "product/UploadProductSmallImageAction" })
            {
                // An anonymous upload is sent to the login page.
                Site.AssertRedirect(new Site().PostFile("/integration/" + action + ".aspx", "upfile", "a.png", Png(5, 5)), "/integration/user/Login.aspx");
                Assert.StartsWith("/upload/users/" + AdminID + "/", Upload(admin, "/integration/" + action + ".aspx", "a.png", Png(5, 5)));
            }
        }
    }
}
