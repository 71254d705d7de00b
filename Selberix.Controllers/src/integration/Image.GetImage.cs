using System;
using System.Collections;

using Ralvinex;
using Ralvinex.DALService;
using Ralvinex.DALService.Map;
using Ralvinex.View;

using Selberix.Services;
using Selberix.Services.Base;

using M = Ralvinex.DALService.Map.Map;

namespace Selberix.Controllers.integration
{
	/// <summary>
	///默认控制器类
	///</summary>
    public partial class Image: Abstract.ControllerProperty
    {
	    [Plugins.PostType]// 类型设置，被调用Action
	    [Ralvinex.View.Plugins.QueryData]
		public virtual string GetImage(IDictionary myContext)
		{
            myContext["ResourceCode"] = WebFilePathService.Instance[(string)myContext["FilePath"]];

            IDictionaryHandle.Insert(myContext, "PrimaryKeyValue", ImageService.GetPrimaryKey(myContext));
            IDictionaryHandle.Insert(myContext, "Mode", "IDImage");

            string resourceID = ResourceService.GetImageResource(myContext);
		    if (!string.IsNullOrEmpty(resourceID))
		    {
                myContext["ResourceID"] = resourceID;
                DataGetFile.ReturnFile(myContext);
		    }
            throw new Exception("Resource Error");
		}

    }
}

namespace Selberix.Controllers.Plugins.Image
{
    [System.Serializable]
    public class ImageTargetPowerPlugin : Ralvinex.View.Plugins.BeforehandCommonAttribute
    {
        public override void Beforehand(System.Collections.IDictionary myContext)
        {
            M map = M.GetMap("Jobmate.Images");
            IDictionary result = map.Get("Image", myContext);
            if (Convert.ToInt32(result["total"]) == 0)
            {
                RedirectHandle.Backward();
            }
        }
    }
}

namespace Selberix.Controllers.Plugins
{
    [System.Serializable]
    public class SignInAttribute : MyLoginAttribute
    {
        private string onSucceedUrl = "~/integration/user/My.aspx";

        public string OnSucceedUrl
        {
            get { return onSucceedUrl; }
            set { onSucceedUrl = value; }
        }

        public override void Beforehand(System.Collections.IDictionary myContext)
        {
            base.Beforehand(myContext);
            bool skipRedirect = myContext.Contains("from");
            if (!skipRedirect)
            {
                skipRedirect = string.IsNullOrEmpty(System.Web.HttpContext.Current.User.Identity.Name);
                // the user has sigined successlly,
                if (!skipRedirect)
                {
                    RedirectHandle.RedirectUrl(OnSucceedUrl);
                }
            }
        }
    }
}
