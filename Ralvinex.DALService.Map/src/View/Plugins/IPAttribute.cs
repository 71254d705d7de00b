/*
 * Works out the client IP and stores it in the context under IPAddress, then applies an optional
 * allow list. A configured server variable is preferred, and ClientInfo.GetIP is the fallback when
 * that variable is unset or empty.
 */
using System;
using System.Collections;
using System.Web;
using Ralvinex.Core;

namespace Ralvinex.View.Plugins
{
    /// <summary>
    /// 客户端IP放入context["IPAddress"]；给出允许列表时（"*"为全部）不在列表中的IP被拒绝
    /// </summary>
    [Serializable]
    public class IPAttribute : BeforehandCommonAttribute
    {
        private readonly string serverVariable;
        private readonly string[] allowed;

        public IPAttribute()
        {
        }

        public IPAttribute(string serverVariable, string[] allowed)
        {
            this.serverVariable = serverVariable;
            this.allowed = allowed;
        }

        public IPAttribute(int a, int b, string controller, string model)
        {
        }

        public override int Stage
        {
            get { return CheckStage + 3; }
        }

        public override void Beforehand(IDictionary myContext)
        {
            // A null serverVariable skips the lookup entirely, so the parameterless constructor
            // always takes the IP from ClientInfo.
            string ip = serverVariable == null ? null : HttpContext.Current.Request.ServerVariables[serverVariable];
            if (string.IsNullOrEmpty(ip))
                ip = ClientInfo.GetIP();
            myContext["IPAddress"] = ip;
            // A null list lets every IP through, and so does a "*" anywhere in the list; otherwise
            // the IP must equal an entry exactly and case-sensitively, or the request is refused
            // with 403.
            if (allowed != null && Array.IndexOf(allowed, "*") < 0 && Array.IndexOf(allowed, ip) < 0)
                Refuse(403, "IP受限：" + ip);
        }
    }
}
