/*
 * Writes topic changes back through the Jobmate.Topics data map, using the context as the update
 * values, only when my_state is positive.
 */
using System;
using System.Collections.Generic;
using Ralvinex.DALService.Map;
using System.Collections;
using Ralvinex.View.Plugins;

namespace Selberix.Controllers.Plugins.Topic
{
    [Serializable]
    public class TopicUpdatePlugin : ProceedPlugin
    {
        public override void Proceed(IDictionary myContext)
        {
            // A missing my_state converts to 0 and skips the update, while non-numeric text
            // throws.
            if (Convert.ToInt32(myContext["my_state"]) > 0)
            {
                var map = Map.GetMap("Jobmate.Topics");
                map.Update("Topic", myContext);
            }
        }
    }
}
