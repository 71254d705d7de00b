/*
 * Records a tag view. An IPHitAttribute with ID "Tag" first runs Beforehand on the context. A
 * TagViewer row is inserted into Jobmate.Viewers only if the context then holds an IPHitKey.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Ralvinex.View.Plugins;
using Ralvinex.DALService.Map;
using Ralvinex.Core;
namespace Selberix.Controllers.Plugins.Tag
{
    [Serializable]
    public class TagHitPlugin:ProceedPlugin
    {
        public override void Proceed(IDictionary myContext)
        {
            IPHitAttribute myPlugin = new IPHitAttribute();
            myPlugin.ID = "Tag";
            myPlugin.Beforehand(myContext);
            if (myContext.Contains("IPHitKey"))
            {
                myContext["MyID"] = StringFactory.GetLongID();
                // Appends "1" to the existing PostType text, so a missing PostType yields just
                // "1".
                myContext["PostType"] = myContext["PostType"] + "1";
                Map myMap = Map.GetMap("Jobmate.Viewers");
                myMap.Insert("TagViewer", myContext);
            }
        }
    }
}
