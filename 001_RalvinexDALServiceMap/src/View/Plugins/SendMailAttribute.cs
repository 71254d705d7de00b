using System.Collections;
using System.IO;
using System.Net.Mail;
using System.Text;
using System.Web.Hosting;
using Ralvinex.Core.NVelocity;

namespace Ralvinex.View.Plugins
{
    /// <summary>
    /// 邮件发送
    /// </summary>
    public class SendMailAttribute
    {
        /// <summary>
        /// 以context渲染模板（绝对路径，或模板目录下的相对路径）并发送到to
        /// </summary>
        public static void SendByTemplate(IDictionary context, string subject, string to, string templatePath)
        {
            string path = Path.IsPathRooted(templatePath) ? templatePath : Path.Combine(Const.TemplatePath, templatePath);
            string body = NVelocityEngineFactory.CreateNVelocityMemoryEngine(false).Process(context, File.ReadAllText(path, Encoding.UTF8));
            using (MailMessage message = new MailMessage())
            {
                message.To.Add(to);
                message.Subject = subject;
                message.Body = body;
                message.IsBodyHtml = true;
                message.BodyEncoding = Encoding.UTF8;
                using (SmtpClient client = new SmtpClient())
                {
                    // 投递目录可写作站点内的 ~/ 路径
                    if (client.PickupDirectoryLocation != null && client.PickupDirectoryLocation.StartsWith("~"))
                    {
                        client.PickupDirectoryLocation = HostingEnvironment.MapPath(client.PickupDirectoryLocation);
                        Directory.CreateDirectory(client.PickupDirectoryLocation);
                    }
                    client.Send(message);
                }
            }
        }
    }
}
