/*
 * Adds a TableFun table to the context. It is read from the cache under Jobmate.Admin_TableFun,
 * and when that entry is absent it is built from the Admin_TableFun rows of the map with the same
 * name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Ralvinex.View.Plugins;
using Ralvinex.View;
using Ralvinex.DALService.Map;

namespace Selberix.Controllers.Plugins
{
    [Serializable()]
    public class TableFunPlugin : ProceedPlugin
    {

        public override void Proceed(IDictionary myContext)
        {
            string key = "Jobmate.Admin_TableFun";
            object obj=ViewUtility.GetCache(key);
            if (obj == null)
            {

                Map myMap = Map.GetMap(key);
                IList<IDictionary> myList=myMap.Select("Admin_TableFun",myContext);
                if (myList != null)
                { 
                   IDictionary  cache=new Hashtable();
                   foreach (IDictionary myObj in myList)
                   {
                       if (!cache.Contains(myObj["FunBlockName"]))
                       {
                           cache[myObj["FunBlockName"]] = new List<IDictionary>();
                           
                       }
                       // Each block name maps to its row's Fields value, and the name plus
                       // "PrimaryKey" maps to the row's primary key. A repeated FunBlockName keeps
                       // the last row's values.
                       cache[myObj["FunBlockName"]] = myObj["Fields"];
                       cache[myObj["FunBlockName"]+ "PrimaryKey"] = myObj["PrimaryKey"];
                   }
                   obj = cache;
                }


            }
            // When nothing is cached and the select returns null, TableFun is added as null.
            myContext.Add("TableFun",obj);
        }
    }
}
