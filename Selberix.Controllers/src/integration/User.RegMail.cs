/*
 * Recharge, registration-mail and sign-up completion handlers. OutRechargeAction runs the recharge
 * insert for one fixed userid and then clears that user's cache entry. RegMailSubmit loads the
 * member's mail details and calls sendmail, which sets applicationPath and sends the verification
 * template, then redirects to RegComplete, which adds the mail type for the page.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Ralvinex.DALService.Map;
using Ralvinex.View;
using Ralvinex.View.Plugins;
using Selberix.Controllers.Abstract;
namespace Selberix.Controllers.integration
{
	public partial class User: ControllerProperty
	{
		[OutRechargePlugin]
		public virtual bool OutRechargeAction(IDictionary context)
		{
			// identity, Money and userid must all be present, and userid must equal this exact
			// value; otherwise the method returns false without inserting.
			if (context.Contains("identity") && context.Contains("Money") && context.Contains("userid") && string.Concat(context["userid"], string.Empty)=="b07c70ba-fdc2-4a89-8fb3-9e0c009ab29a")
			{
				(new InsertAttribute() { Key = "Jobmate.Admin_User.Recharge" }).Beforehand(context);
				if (context["my_state"] != null)
				{

					UserCachePlugin plugin = new UserCachePlugin();
					string userId = string.Concat(context["my_state"], string.Empty);
					// The id is lowercased and written back to my_state because the cache plugin
					// reads the identity from that key.
					context["my_state"] = userId.ToLower();
					plugin.IdentityKey = "my_state";
					plugin.CacheKey = "Jobmate.Admin_User"; //用户缓存
					plugin.ClearCacheKey(context);
					return true;
				}
			}
			return false;
		}
		[SendMailPlugin]
		private void sendmail(IDictionary context)
		{
			// The address field defaults to "UserName", and a context "emailKey" entry names a
			// different field; if the chosen field is absent, no mail is sent.
			string emailKey = "UserName";
			if (context.Contains("emailKey"))
				emailKey = string.Concat(context["emailKey"], string.Empty);
			if (context.Contains(emailKey))
			{
				// applicationPath joins the current host and port with ViewUtility.ApplicationUrl
				// for use in the mail template.
				context["applicationPath"] = "http://"+System.Web.HttpContext.Current.Request.Url.Authority+ ViewUtility.ApplicationUrl;
				SendMailAttribute.SendByTemplate(context, "注册验证", string.Concat(context[emailKey], string.Empty), string.Concat(Const.TemplatePath, "/layout/system/SendMail.shtml"));
			}
		}
		[QueryData]
		public virtual IDictionary RegComplete(IDictionary context)
		{
			context["mailType"] = Utility.GetMailType(string.Concat(context["mail"], string.Empty));
			return context;
		}
		[QueryData]
		public virtual void RegMailSubmit(IDictionary query)
		{
			// Only a query carrying "ip" triggers a resend; otherwise the redirect carries the
			// resend-limit message instead.
			if (query.Contains("ip"))
			{
				Map map = Map.GetMap(Mapping);
				IDictionary info = map.Get("MemberMailInfo", query);
				// When no mail info row is found, nothing is sent, but the redirect still happens.
				if (info != null)
					sendmail(info);
				RedirectHandle.RedirectUrl(string.Concat("RegComplete.aspx?mail=", query["mail"])); //重定向页面
			}
			else
				RedirectHandle.RedirectUrl(string.Concat("RegComplete.aspx?mail=", query["mail"]), "对不起，重发限制在5次内");
		}
	}
}
