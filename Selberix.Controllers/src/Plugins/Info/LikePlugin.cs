using System;
using System.Collections.Generic;
using System.Collections;
using Ralvinex.View.Plugins;
using Ralvinex.DALService.Map;

namespace Selberix.Controllers.Plugins.Info
{
    [Serializable]
    public class LikePlugin : ProceedPlugin
    {
        private string parentIDKey;
        public string ParentIDKey
        {
            get { return parentIDKey; }
            set { parentIDKey = value; }
        }

        private string mapKey;
        public string Key
        {
            get { return mapKey; }
            set { mapKey = value; }
        }
 
        public override void Proceed(IDictionary myContext)
        {
            // ParentIDKey has the form "outer.inner" (the outer context entry must be a
            // dictionary); without it the record's own "ID" is used.
            string[] myKeys = (ParentIDKey ?? "ID").Split('.');
            myContext["LikeID"] = myKeys.Length > 1 ? ((IDictionary)myContext[myKeys[0]])[myKeys[1]] : myContext[myKeys[0]];
            // Key needs three dot-separated parts: the first two name the map, the third names
            // both the statement and the result key.
            string[] mapKeys = Key.Split('.');
            // A key-less [LikePlugin] (Info.Edit) gets the controller's two-part Mapping: no statement to run.
            if (mapKeys.Length < 3)
                return;
            Map m = Map.GetMap(mapKeys[0] + "." + mapKeys[1]);
            myContext[mapKeys[2]] = m.Select(mapKeys[2], myContext);
        }
    }
}
