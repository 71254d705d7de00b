/*
 * Adds an image record through the Topic-independent Jobmate.Images map's ImagesPlugin statement.
 * It first copies three configurable context entries into the fixed TargetID, Context and ImageURL
 * names.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Ralvinex.View.Plugins;
using Ralvinex.DALService.Map;

namespace Selberix.Controllers.Plugins.Image
{
    [Serializable]
    public class ImageInsertPlugin : ProceedPlugin
    {
        /// <summary>
        /// Defaults to the record's own ID entry, so the image is tied to that record.
        /// </summary>
        private string targetIDKey = "ID";
        public string TargetIDKey
        {
            get { return targetIDKey; }
            set { targetIDKey = value; }
        }

        private string contextKey = "Context";
        public string ContextKey
        {
            get { return contextKey; }
            set { contextKey = value; }
        }

        private string imageURLKey = "ImageURL";
        public string ImageURLKey
        {
            get { return imageURLKey; }
            set { imageURLKey = value; }
        }

        public override void Proceed(IDictionary myContext)
        {
            myContext["TargetID"] = myContext[TargetIDKey];
            // With the default keys, Context and ImageURL copy onto themselves. These two copies
            // change anything only when ContextKey or ImageURLKey is set to another name.
            myContext["Context"] = myContext[ContextKey];
            myContext["ImageURL"] = myContext[ImageURLKey];
            Map t = Map.GetMap("Jobmate.Images");
            t.Insert("ImagesPlugin", myContext);
        }
    }
}
