/*
 * Loads the images linked to a target record through the Jobmate.Images map. The result is stored
 * in the context for later steps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using Ralvinex.View.Plugins;
using Ralvinex.DALService.Map;

namespace Selberix.Controllers.Plugins.Image
{
    [Serializable]
    public class ImageSelectPlugin : ProceedPlugin
    {
        private string targetIDKey = "ID";
        public string TargetIDKey
        {
            get { return targetIDKey; }
            set { targetIDKey = value; }
        }

        private string hashKey = "ImagesPlugin";
        public string HashKey
        {
            get { return hashKey; }
            set { hashKey = value; }
        }

        public override void Proceed(IDictionary myContext)
        {
            // The statement reads the fixed TargetID name, so the configured key is copied there
            // first.
            myContext["TargetID"] = myContext[TargetIDKey];
            Map t = Map.GetMap("Jobmate.Images");
            // Only the storage key follows HashKey. The statement name stays ImagesPlugin even
            // when HashKey is changed.
            myContext[HashKey] = t.Select("ImagesPlugin", myContext);
        }
    }
}
