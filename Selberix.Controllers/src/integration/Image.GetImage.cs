/*
 * Serves an image file. The request's FilePath is mapped to a resource code, the image primary key
 * and the "IDImage" mode are added to the context, a resource ID is looked up, and
 * DataGetFile.ReturnFile writes the file.
 */
using System;
using System.Collections;

using Ralvinex;
using Ralvinex.DALService;
using Ralvinex.DALService.Map;
using Ralvinex.View;

using Selberix.Services;
using Selberix.Services.Base;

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
            // FilePath is translated through WebFilePathService's indexer; a missing FilePath
            // casts to null.
            myContext["ResourceCode"] = WebFilePathService.Instance[(string)myContext["FilePath"]];

            IDictionaryHandle.Insert(myContext, "PrimaryKeyValue", ImageService.GetPrimaryKey(myContext));
            IDictionaryHandle.Insert(myContext, "Mode", "IDImage");

            // A null or empty ID skips ReturnFile and leads straight to the "Resource Error"
            // exception.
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
