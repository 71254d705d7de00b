/*
 * Pre-action check that runs statement Image of map Jobmate.Images with the request context and
 * calls RedirectHandle.Backward when total converts to zero; a missing total also converts to
 * zero.
 */
using System;
using System.Collections;
using Ralvinex.View;

using M = Ralvinex.DALService.Map.Map;

namespace Selberix.Controllers.Plugins.Image
{
    [System.Serializable]
    public class ImageTargetPowerPlugin : Ralvinex.View.Plugins.BeforehandCommonAttribute
    {
        public override void Beforehand(System.Collections.IDictionary myContext)
        {
            M map = M.GetMap("Jobmate.Images");
            IDictionary result = map.Get("Image", myContext);
            if (Convert.ToInt32(result["total"]) == 0)
            {
                RedirectHandle.Backward();
            }
        }
    }
}
