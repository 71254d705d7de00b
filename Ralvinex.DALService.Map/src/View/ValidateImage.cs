/*
 * Serves a captcha image. Each request makes a fresh code with StringFactory.RndNum(4) and stores
 * it in session under InsertAttribute.ValidateCodeSession, where code reading that key can compare
 * it. The session value is written before the PNG bytes from Draw are streamed, so the stored code
 * and the image always match, and caching is disabled so every load shows a new code. The handler
 * keeps no instance state, which lets IsReusable return true; IRequiresSessionState is what makes
 * http.Session available here.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Web;
using System.Web.SessionState;
using Ralvinex.Core;
using Ralvinex.View.Plugins;

namespace Ralvinex.View
{
    /// <summary>
    /// 验证码图片（Web.config中注册为ValidateImage.axd）：随机四位数字存入会话(vpic)，输出其PNG图片
    /// </summary>
    public class ValidateImage : IHttpHandler, IRequiresSessionState
    {
        public bool IsReusable
        {
            get { return true; }
        }

        public void ProcessRequest(HttpContext http)
        {
            string code = StringFactory.RndNum(4);
            http.Session[InsertAttribute.ValidateCodeSession] = code;
            byte[] picture = Draw(code);
            http.Response.ContentType = "image/png";
            http.Response.Cache.SetCacheability(HttpCacheability.NoCache);
            http.Response.OutputStream.Write(picture, 0, picture.Length);
        }

        /// <summary>
        /// 验证码的PNG图片
        /// </summary>
        public static byte[] Draw(string code)
        {
            // The canvas is a fixed 60x24 pixels with a size-14 monospace font starting at (2,2);
            // text wider than the canvas is cut off, not scaled.
            using (Bitmap bitmap = new Bitmap(60, 24))
            using (Graphics graphics = Graphics.FromImage(bitmap))
            using (Font font = new Font(FontFamily.GenericMonospace, 14))
            using (MemoryStream stream = new MemoryStream())
            {
                graphics.Clear(Color.White);
                graphics.DrawString(code, font, Brushes.Black, 2, 2);
                bitmap.Save(stream, ImageFormat.Png);
                return stream.ToArray();
            }
        }
    }
}
