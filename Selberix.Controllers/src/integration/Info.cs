/*
 * Serves as a post-type controller over the "Jobmate.Infos" mapping. Most actions pass their
 * context dictionary straight to the base class or hand back part of it, and their attributes
 * decide what happens around each call. Methods share state only through that dictionary:
 * GetListToJson reads "Infos" and EditAction reads "my_state". Two admin-only actions convert an
 * uploaded Office file. One streams the result as HTML; the other returns a web path to a Flash
 * copy.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Selberix.Controllers.Plugins;
using Selberix.Controllers.Abstract;
using Ralvinex.Core;
using Ralvinex.View.Plugins;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.UI;
using Selberix.Controllers.Plugins.Tag;
using Selberix.Controllers.Plugins.Class;
using System.Data.Objects;
using Selberix.Controllers.Plugins.Viewer;
using System.Web;
using Selberix.Controllers.Plugins.Info;



namespace Selberix.Controllers.integration
{
	[PostType]
	public class Info : ControllerProperty
	{

		/// <summary>
		/// The mapping name is a constant, so every instance reports the same value.
		/// </summary>
		public override string Mapping {

			get { 
				return "Jobmate.Infos";
			}


		}

		[PostType]
        [Select]
        [QueryData]
		public virtual string GetListToJson(IDictionary context)
		{
            // The "Infos" entry must already be in the context; the cast throws if it holds
            // anything other than a list of dictionaries.
            return StringFactory.ConvertJson((IList<IDictionary>)context["Infos"]);
		}

		[PostType]
        [ClassPlugin]
        [ClassPlugin(SearchFieldControls2 = " c.NavigationID ",SearchField2="NavigationID")]
		public virtual IDictionary ManageList(IDictionary context)
		{
            return base.ManageList(context);
		}

		[PostType]
        [ClassPlugin]
        [ClassPlugin(DataFieldControls2 = "c.NavigationID",DataField2="NavigationID")]
		public virtual IDictionary New(IDictionary context)
		{
            return base.New(context);
		}
		[PostType]
        [MyRoleCheck(CanViewRoles = "高级会员,企业,经纪人,投资人,准投资人", NoCanViewMessage = "无权使用!")]
        [Insert]
        [FormData]
        [TagInsertPlugin(TagID = "Tags_")]
        [UserLogger]
        [SaveRemoteImage]
        [BreakRomoteURL(ContentID = "Contents_")]
		public virtual object NewAction(IDictionary context)
		{

            // The whole context is returned unchanged, so the caller gets whatever the decorating
            // steps left in it.
            return context;
		}
		[PostType]
        [ClassPlugin]
        [ClassPlugin(DataFieldControls2 = "c.NavigationID",DataField2="NavigationID")]
        [LikePlugin]
		public virtual IDictionary Edit(IDictionary context)
		{
            return base.Edit(context);
		}

		[PostType]
        [MyRoleCheck(CanViewRoles = "超级管理员,高级会员,企业,经纪人,投资人,准投资人", NoCanViewMessage = "无权使用!")]
        [Update]
        [FormData]
        [TagInsertPlugin(TagID = "Tags_")]
        [UserLogger]
        [SaveRemoteImage]
        [BreakRomoteURL(ContentID = "Contents_")]
		public virtual object EditAction(IDictionary context)
		{
            // Unlike NewAction, only the "my_state" entry is returned, not the whole context.
            return context["my_state"];
		}


        [PostType]
        public virtual object DeleteAction(IDictionary context)
        {

            return base.DeleteAction(context);
        }
	
		[PostType]
        [Template]
		public virtual IDictionary CommonManageList_(IDictionary context)
		{
            return base.CommonManageList_(context);
		}

		[PostType]
        [Template]
        [ViewerVistorPlugin]
		public virtual IDictionary CommonDetail_(IDictionary context)
		{
            return base.CommonDetail_(context);
		}

        [PostType]
        [MyRoleCheck(CanViewRoles = "超级管理员,管理员", NoCanViewMessage = "您没有该操作权限！")]
        [UserLogger]
        [Data]
        public void ConvertDocToHtml(IDictionary context)
        {
            // Without a "filepath" entry nothing is written and the response is left open.
            if (context.Contains("filepath"))
            {
                // Concatenating with the empty string turns a null entry into "" and any other
                // object into its ToString text.
                string filepath = context["filepath"] + string.Empty;
                // The virtual path is mapped to a physical one before conversion, and the
                // converter returns the physical path of the generated HTML file.
                string htmlPath = Ralvinex.Core.Utilities.OfficeConvertHtml.WordToHtml(HttpContext.Current.Server.MapPath(filepath));
                HttpContext.Current.Response.ContentType = "text/html";
                // Every "&#xa0;" (non-breaking space) entity is stripped from the HTML before it
                // is sent.
                HttpContext.Current.Response.Write(Ralvinex.Core.Files.FileOpt.ReadFile(htmlPath).Replace("&#xa0;", string.Empty));
                // Ending the response stops the request here, so nothing further is appended to
                // the HTML.
                HttpContext.Current.Response.End();
            }
        }

        [PostType]
        [MyRoleCheck(CanViewRoles = "超级管理员,管理员", NoCanViewMessage = "您没有该操作权限！")]
        [UserLogger]
        [Data]
        public object ConverToOfficetoSWF(IDictionary context)
        {
            if (context.Contains("filepath"))
            {
                string filepath = context["filepath"] + string.Empty;
                try
                {
                    filepath = Ralvinex.Core.Utilities.FileConvert.PrintFlash(HttpContext.Current.Server.MapPath(filepath));
                    string root_path = HttpContext.Current.Request.ApplicationPath;
                    // This maps the physical result back to a web path. If MapPath("~") is
                    // "C:\site" and ApplicationPath is "/app", then "C:\site\docs\a.swf" becomes
                    // "/app\docs\a.swf" and finally "/app/docs/a.swf".
                    return filepath.Replace(HttpContext.Current.Server.MapPath("~"), root_path).Replace(@"\", "/");
                }
                catch { }
            }
            // Returned both when "filepath" is absent and when the conversion throws.
            return string.Empty;
        }
	}
}
