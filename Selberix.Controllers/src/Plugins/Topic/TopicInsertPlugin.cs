/*
 * Pins the inherited children-insert plugin to the topic key, then runs it.
 */
using Ralvinex.View.Plugins;
using System;
using System.Collections;
using System.Collections.Generic;

namespace Selberix.Controllers.Plugins.Topic
{
    [Serializable]
    public class TopicInsertPlugin : InsertChildrenPlugin
    {
        public override void Proceed(IDictionary myContext)
        {
            // Reassigned on every call, ahead of delegation.
            base.Key = "Jobmate.Topics.Topic";
            base.Proceed(myContext);
        }

    }
}
