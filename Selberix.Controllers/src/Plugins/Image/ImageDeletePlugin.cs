/*
 * When "my_state" in the context is positive, selects the "MyImages" rows from the
 * "Jobmate.Images" map, deletes each row's file, then deletes the rows themselves.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Ralvinex.DALService.Map;
using Ralvinex.View.Plugins;

namespace Selberix.Controllers.Plugins.Image
{
    [Serializable]
    public class ImageDeletePlugin : ProceedPlugin
    {
        public override void Proceed(IDictionary myContext)
        {
            if (Convert.ToInt32(myContext["my_state"]) > 0)
            {
                Map images = Map.GetMap("Jobmate.Images");
                IList<IDictionary> ls = images.Select("MyImages", myContext);
                if (ls != null)
                {
                    FileDeleteAttribute attribute = new FileDeleteAttribute();
                    foreach (IDictionary info in ls)
                    {
                        // Appending string.Empty turns a null ImageURL into an empty path; the
                        // single attribute is reused, with each path replacing the last.
                        attribute.DeleteFilePath = info["ImageURL"] + string.Empty;
                        attribute.Beforehand(myContext);
                    }
                    images.Delete("MyImages", myContext);
                }
            }
        }
    }
}
