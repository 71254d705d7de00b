/*
 * Records a visitor hit for a configurable table. Proceed first lets the library's IPHitAttribute
 * work on the context, then stores the table, id and hit key names in the context. It then inserts
 * a "Viewer" record through the "Jobmate.Viewers" map. Whether the insert happens depends on an
 * "IPHitKey" context entry and on the LimitEveryDayIP flag.
 */
using System;

namespace Selberix.Controllers.Plugins.Viewer
{
    [global::System.Serializable]
    public class ViewerVistorPlugin : global::Ralvinex.View.Plugins.ProceedPlugin
    {
        private string tableKey;

        /// <summary>
        /// IDKey and HitKey have defaults while TableKey starts null. GuestBook's attribute usage
        /// sets all three.
        /// </summary>
        private string idKey = "ID";

        private string hitKey = "Hits";

        private bool limitEveryDayIP = false;

        public string TableKey
        {
            get
            {
                return tableKey;
            }
            set
            {
                tableKey = value;
            }
        }

        public string IDKey
        {
            get
            {
                return idKey;
            }
            set
            {
                idKey = value;
            }
        }

        public string HitKey
        {
            get
            {
                return hitKey;
            }
            set
            {
                hitKey = value;
            }
        }

        public bool LimitEveryDayIP
        {
            get
            {
                return limitEveryDayIP;
            }
            set
            {
                limitEveryDayIP = value;
            }
        }

        public override void Proceed(System.Collections.IDictionary myContext)
        {
            global::Ralvinex.View.Plugins.IPHitAttribute ipHit = new global::Ralvinex.View.Plugins.IPHitAttribute();
            ipHit.Beforehand(myContext);
            // These names go into the same dictionary that is later handed to the insert, after
            // IPHitAttribute has run.
            myContext["TableKey"] = TableKey;
            myContext["IDKey"] = IDKey;
            myContext["HitKey"] = HitKey;
            global::Ralvinex.DALService.Map.Map map;
            // When "IPHitKey" is present the record is always inserted. Without it, a record is
            // inserted only when LimitEveryDayIP is false, so with the flag true and no IPHitKey
            // nothing is recorded.
            if (myContext.Contains("IPHitKey"))
            {
                map = global::Ralvinex.DALService.Map.Map.GetMap("Jobmate.Viewers");
                map.Insert("Viewer", myContext);
            }
            else if (!LimitEveryDayIP)
            {
                // The flag, which is always false in this branch, is passed to the insert through
                // the context.
                myContext["LimitEveryDayIP"] = LimitEveryDayIP;
                map = global::Ralvinex.DALService.Map.Map.GetMap("Jobmate.Viewers");
                map.Insert("Viewer", myContext);
            }
        }

        public ViewerVistorPlugin()
        {
        }
    }
}
