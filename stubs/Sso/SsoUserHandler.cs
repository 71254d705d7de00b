// Stand-in for the outside single sign-on service that MyRoleCheckAttribute asks for the user of an ssid (the
// service is not rebuilt here). GET user.sso?ssid=<ssid> (Web.config maps *.sso here) answers the JSON user written
// for that ssid in <App_Data>/sso/<ssid>.json ({"userName": ..., "pwd": <the stored password hash>}), or 404. The
// appSettings SSOGetSSIDApi and SSOGetUserApi are empty, so sign-on is off; to use it, point SSOGetUserApi at
// this machine, http://127.0.0.1:8080/user.sso?ssid=$1, and SSOGetSSIDApi at the service's sign-in page.
using System;
using System.IO;
using System.Web;

namespace Sso
{
    public class SsoUserHandler : IHttpHandler
    {
        public bool IsReusable
        {
            get { return true; }
        }

        public void ProcessRequest(HttpContext context)
        {
            string ssid = context.Request.QueryString["ssid"] ?? string.Empty;
            string file = Path.Combine((string)AppDomain.CurrentDomain.GetData("DataDirectory"), "sso", ssid + ".json");
            if (ssid.Length == 0 || Path.GetFileName(ssid) != ssid || !File.Exists(file))
            {
                context.Response.StatusCode = 404;
                return;
            }
            context.Response.ContentType = "application/json";
            context.Response.WriteFile(file);
        }
    }
}
