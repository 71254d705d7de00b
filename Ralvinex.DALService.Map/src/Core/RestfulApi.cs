/*
 * Downloads a URL with HTTP GET and decodes the body as UTF-8; a failed request throws
 * WebException.
 */
using System.Net;
using System.Text;

namespace Ralvinex.Core
{
    public static class RestfulApi
    {
        public static string Get(string url)
        {
            using (WebClient client = new WebClient())
            {
                client.Encoding = Encoding.UTF8;
                return client.DownloadString(url);
            }
        }
    }
}
