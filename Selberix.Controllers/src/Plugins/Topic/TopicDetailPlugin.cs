/*
 * Fetches a single topic through the Jobmate.Topics map's Topic statement and stores it under the
 * context's Topic entry.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Ralvinex.View.Plugins;
using Ralvinex.DALService.Map;

namespace Selberix.Controllers.Plugins.Topic
{
    [Serializable]
    public class TopicDetailPlugin : ProceedPlugin
    {
        public override void Proceed(IDictionary myContext)
        {
            Map m = Map.GetMap("Jobmate.Topics");
            myContext["Topic"] = m.Get("Topic", myContext);
        }
    }
}
