/*
 * Deletes a topic through the "Jobmate.Topics" map, but only when the context's "my_state" value
 * is positive.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Ralvinex.DALService.Map;
using Ralvinex.View.Plugins;
namespace Selberix.Controllers.Plugins.Topic
{
    [Serializable]
    public class TopicDeletePlugin : ProceedPlugin
    {
        public override void Proceed(IDictionary myContext)
        {
            // A missing or null "my_state" converts to 0, so no deletion happens.
            if (Convert.ToInt32(myContext["my_state"]) > 0)
            {
                Map map = Map.GetMap("Jobmate.Topics");
                map.Delete("Topic", myContext);

            }
        }
    }
}
