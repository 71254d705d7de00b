/*
 * Adds a user detail action to the User controller that passes its context straight to the shared
 * CommonDetail_ routine.
 */
using System.Collections;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Data.OracleClient;
using System.Data.SqlClient;
using Ralvinex.View;
using Ralvinex.View.Plugins;
using Selberix.Controllers.Plugins.Viewer;
using Selberix.Controllers.Plugins;

namespace Selberix.Controllers.integration
{
    public partial class User : Selberix.Controllers.Abstract.ControllerProperty
    {                      
        /// <summary>
        /// The attributes hold this action's settings, such as the UserDetail template and Mapping
        /// key.
        /// </summary>
        [LevelSet()]
        [TryLogin()]
        [ViewerVistorPlugin]
        [Template("UserDetail")]
        [PostType(PostType = EntryPoint.Ajax)] 
        [QueryData]
        [Get(Key = "Mapping", NoExistRedirect = true, StatementID = "Common_")]
        public virtual IDictionary UserDetail(IDictionary context)
        {          
            // Returns CommonDetail_'s dictionary unchanged.
            return CommonDetail_(context);
        }  
    }
}
