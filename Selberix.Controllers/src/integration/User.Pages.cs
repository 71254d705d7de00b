/*
 * Controller actions that hand the request context dictionary back, with their handling declared
 * by attributes; My also copies a present OrgID into a one-year AppID cookie and into the context.
 */
using System;
using System.Collections;
using System.Web;
using Selberix.Controllers.Abstract;
using Ralvinex.DA;

namespace Selberix.Controllers.integration
{
  public partial class User : ControllerProperty
  {
    [ProcessModels]
    [ProcessParam]
    [ProcessUrlEncode]
    [AccessControl]
    [ProcessValidate]
    [ProcessWriter]
    public virtual IDictionary Login(IDictionary context)
    {
      return context;
    }
    [ProcessModels]
    [ProcessParam]
    [AccessControl]
    [ProcessWriter]
    [Ralvinex.View.Plugins.QueryData]
    public virtual IDictionary My(IDictionary context)
    {
      // Without an OrgID key, the cookie and AppID entry are left as they were.
      if (context.Contains("OrgID"))
      {
        HttpContext.Current.Response.Cookies["AppID"].Expires = DateTime.Now.AddYears(1);
        // Concatenating with string.Empty turns a null OrgID into an empty string rather than
        // throwing.
        HttpContext.Current.Response.Cookies["AppID"].Value = context["OrgID"] + string.Empty;
        context["AppID"] = context["OrgID"];
      }

      return context;
    }
    [ProcessModels]
    [ProcessWriter]
    public virtual IDictionary Index(IDictionary context)
    {
      return context;
    }
  }
}
