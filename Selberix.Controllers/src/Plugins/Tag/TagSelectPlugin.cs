/*
 * Loads tags through the Jobmate.Tags map's Tag statement and stores them under the context's Tags
 * entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using Ralvinex.View.Plugins;
using Ralvinex.DALService.Map;

namespace Selberix.Controllers.Plugins.Tag
{
    [Serializable]
    public class TagSelectPlugin : ProceedPlugin
    {
        public string Key { get; set; }

        public override void Proceed(IDictionary myContext)
        {
            Map t = Map.GetMap("Jobmate.Tags");
            // This replaces any existing Tags entry, such as submitted form text.
            myContext["Tags"] = t.Select("Tag", myContext);
        }
    }
}
