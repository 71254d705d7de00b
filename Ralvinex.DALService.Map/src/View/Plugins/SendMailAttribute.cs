/*
 * Renders an NVelocity template with a context and mails the HTML result through SmtpClient.
 * Delivery settings come from the standard smtp configuration section. A pickup directory from
 * that section is copied onto the client explicitly, and a ~-rooted pickup directory is mapped to
 * a physical folder and created.
 */
using System.Collections;
using System.Configuration;
using System.IO;
using System.Net.Configuration;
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
            // Relative paths resolve under Const.TemplatePath. The file is read as UTF-8, and a
            // missing file throws before any message is built.
            string path = Path.IsPathRooted(templatePath) ? templatePath : Path.Combine(Const.TemplatePath, templatePath);
            string body = NVelocityEngineFactory.CreateNVelocityMemoryEngine(false).Process(context, File.ReadAllText(path, Encoding.UTF8));
            using (MailMessage message = new MailMessage())
            {
                // To.Add parses the string as an address list, so several comma-separated
                // recipients are accepted.
                message.To.Add(to);
                message.Subject = subject;
                message.Body = body;
                message.IsBodyHtml = true;
                message.BodyEncoding = Encoding.UTF8;
                using (SmtpClient client = new SmtpClient())
                {
                    // Mono的SmtpClient不读取配置中的投递方式与投递目录
                    SmtpSection smtp = (SmtpSection)ConfigurationManager.GetSection("system.net/mailSettings/smtp");
                    if (smtp != null && smtp.DeliveryMethod == SmtpDeliveryMethod.SpecifiedPickupDirectory)
                    {
                        client.DeliveryMethod = SmtpDeliveryMethod.SpecifiedPickupDirectory;
                        client.PickupDirectoryLocation = smtp.SpecifiedPickupDirectory.PickupDirectoryLocation;
                    }
                    // 投递目录可写作站点内的 ~/ 路径
                    if (client.PickupDirectoryLocation != null && client.PickupDirectoryLocation.StartsWith("~"))
                    {
                        client.PickupDirectoryLocation = HostingEnvironment.MapPath(client.PickupDirectoryLocation);
                        // CreateDirectory does nothing when the folder already exists, so it can
                        // run on every send.
                        Directory.CreateDirectory(client.PickupDirectoryLocation);
                    }
                    // Send exceptions reach the caller; both using blocks still dispose the client
                    // and the message.
                    client.Send(message);
                }
            }
        }
    }
}
