/*
 * Runs the "AppFields" query of the "Jobmate.Admin_Config" map, passing the context as input, then
 * writes the resulting rows back into that same context under "Fields".
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Ralvinex.DALService;

namespace Selberix.Controllers.Plugins.Field
{
	[Serializable]
	public class ApplicationPlugin : FieldsPlugin
	{
		#region IPlugin 成员

		public override void Proceed(IDictionary myContext)
		{
            Ralvinex.DALService.Map.Map map = Ralvinex.DALService.Map.Map.GetMap("Jobmate.Admin_Config");

            IList<IDictionary> valueList = map.Select("AppFields", myContext);
          
            // IsHashtable chooses whether the rows go through the inherited getList conversion or
            // are stored unchanged.
            if (IsHashtable)
                myContext["Fields"] = getList(valueList, myContext);
            else
                myContext["Fields"] = valueList;
		}

		#endregion
	}
}
