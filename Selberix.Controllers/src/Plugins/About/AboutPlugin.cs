/*
 * Puts a title-to-content Hashtable into the context under "Abouts". The table is built from the
 * "Jobmate.About" map's "Abouts" query and kept in the view cache, so later calls skip the query.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;

using Ralvinex.View;
using Ralvinex.DALService.Map;
using Ralvinex.View.Plugins;

namespace Selberix.Controllers.Plugins.About
{
    [Serializable]
    public class AboutPlugin : ProceedPlugin
    {
        public override void Proceed(IDictionary myContext)
        {
            var mapName = "Jobmate.About";
            var aboutTable = ViewUtility.GetCache(mapName);
            // On a cache miss the query runs; if it returns null, nothing is cached and null is
            // added, so the next call queries again.
            if (aboutTable == null)
            {
                var map = Map.GetMap(mapName);
                var aboutList = map.Select("Abouts", myContext);
                if (aboutList != null)
                {
                    var abouts = new Hashtable();
                    foreach (var ada in aboutList)
                    {
                        // If two rows share a title, the later row's content wins because the
                        // indexer overwrites.
                        abouts[ada["AboutTitle"]] = ada["AboutContent"];
                    }
                    ViewUtility.SaveCache(mapName, abouts);
                    aboutTable = abouts;
                }
            }
            myContext.Add("Abouts", aboutTable);
        }
    }
}
