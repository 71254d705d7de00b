/*
 * Renders a company's sub-site page straight to the HTTP response. It loads the company's template
 * record and works out companyURL and applicationPath, depending on whether the request host
 * starts with the username as a subdomain. Each layout region's module list is flattened into
 * module keys, and those keys are collected as flags for the CompanyDatas query. A viewer hit is
 * recorded when IPHitAttribute sets IPHitKey, and finally the template file is processed through
 * NVelocity and the response is ended.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Ralvinex.View;
using Ralvinex.View.Plugins;
using Ralvinex.DALService.Map;
using System.Web;
using Ralvinex.Core.NVelocity;
using Ralvinex.Core;


namespace Selberix.Controllers.Plugins
{

    [Serializable]
    public class CompanyWebAttribute : BeforehandCommonAttribute
    {
        #region 对方法进行包装的处理
        /// <summary>
        /// 对方法进行包装的处理
        /// </summary>
        public override void Beforehand(IDictionary myContext)
		{ 
            // MethodName chooses which .shtml page of the template gets rendered.
            setTemplate(myContext, this.MethodName);
		}

        void setTemplate(IDictionary context, string page)
        {
            var map = Map.GetMap("Jobmate.Admin_T_Templates");
            IDictionary template = map.Get("Template", context);
            string subHost = context["username"] + "";
            if (HttpContext.Current.Request.Url.Authority.StartsWith(subHost + ".", StringComparison.Ordinal))
            {
                context["companyURL"] = "http://" + HttpContext.Current.Request.Url.Authority + ViewUtility.ApplicationUrl;
                context["applicationPath"] = "http://www." + HttpContext.Current.Request.Url.Authority.Substring(subHost.Length + 1) + ViewUtility.ApplicationUrl;
            }
            else
            {
                // Otherwise the company page sits under a path segment named after the username,
                // appended to the existing applicationPath.
                context["companyURL"] = context["applicationPath"] + "/" + subHost;
            }
            // When no template matches this context, a redirect to the application root is issued.
            if (template == null)
            {

                RedirectHandle.RedirectUrl(context["applicationPath"] + "/");

            }
            context["Template"] = template;
            // keylist starts with CompanyID and gains one true entry per module key, so the
            // CompanyDatas query can see which modules the layout uses.
            IDictionary keylist = new Hashtable();
            keylist.Add("CompanyID", template["ID"]);
            setModuleList("top", template, keylist);
            setModuleList("left", template, keylist);
            setModuleList("middle", template, keylist);
            setModuleList("right", template, keylist);
            IDictionary companyDatas = map.Get("CompanyDatas", keylist);
            context["CompanyDatas"] = companyDatas;
            new IPHitAttribute { ID = template["ID"] + "" }.Beforehand(context);
            if (context.Contains("IPHitKey"))
            {
                map = Map.GetMap("Jobmate.Viewers");
                context["MyID"] = StringFactory.GetLongID();
                context["TableKey"] = "Admin_User";
                context["IDKey"] = "ID";
                context["HitKey"] = "ViewHits";
                // The insert uses a case-insensitive copy of the context with ID replaced by the
                // company ID, so the page's own context ID is not overwritten.
                map.Insert("Viewer", new Hashtable(context, StringComparer.OrdinalIgnoreCase) { ["ID"] = template["ID"] });//访问计入企业，context["ID"]为页面的对象
            }
            // The page path is FormatPath/html/<method name>.shtml, resolved under
            // Const.TemplatePath.
            string page_html = template["FormatPath"] + "/html/" + page + ".shtml";
            INVelocityEngine nvelocityEngine = NVelocityEngineFactory.CreateNVelocityFileEngine(Const.TemplatePath, true);
            HttpContext.Current.Response.Write(nvelocityEngine.Process(context, page_html));
            HttpContext.Current.Response.End();
        }

        /// <summary>
        /// Replaces a region's module dictionaries with a plain list of their ModuleKey values; a
        /// region that is null or not an IList&lt;IDictionary&gt; is left as it is. A duplicate key
        /// appears twice in the list but only once in keylist.
        /// </summary>
        void setModuleList(string location, IDictionary template, IDictionary keylist)
        {
            if (template[location] != null)
            {
                IList<IDictionary> modules = template[location] as IList<IDictionary>;
                if (modules != null)
                {
                    IList<object> moduleKeys = new List<object>();
                    foreach (IDictionary module in modules)
                    {
                        keylist[module["ModuleKey"]] = true;
                        moduleKeys.Add(module["ModuleKey"]);
                    }
                    template[location] = moduleKeys;
                }
            }
        }
        #endregion
    }

}
