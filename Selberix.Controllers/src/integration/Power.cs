/*
 * Serves power and organisation-role endpoints as a controller built on ControllerProperty,
 * passing an IDictionary context through each action. Several actions return the context or its
 * "my_state" entry unchanged, so their work lies in their attributes and in base-class methods.
 * Mapping names the data map that MemberPower uses to add a "MemberPower" query result to the
 * context.
 */
using System.Collections.Generic;
using System.Web;
using Selberix.Controllers.Abstract;
using Ralvinex.DALService;
using Ralvinex.DALService.Map;

using Selberix.Controllers;
using System.Collections;
using Ralvinex.View.Plugins;
using Selberix.Controllers.Plugins;
using Selberix.Controllers.Plugins.Module;

namespace Selberix.Controllers.integration
{
    public class Power : ControllerProperty
    {
        #region 方法重载
        /// <summary>
        /// 增加 组织角色关联的接口
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        [MyLogin, MyRoleCheck, Select, QueryData]
        public IDictionary SetOrgRole(IDictionary context)
        {
            return context;
        }
        /// <summary>
        /// 增加 组织角色关联的解析接口
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        [MyRoleCheck, Update, Data]
        public IDictionary SetOrgRoleAction(IDictionary context)
        {
            return context;
        }

        #endregion

        #region 方法重载

        public override string Mapping
        {
            get
            {
                // Map name that MemberPower passes to Map.GetMap.
                return "Zenrilia.Admin_Power";
            }
        }

        [UserCachePlugin, AppCachePlugin]
        protected override void clearCache(IDictionary context)
        {
        }

        [MyLogin, MyRoleCheck, Select, QueryData]
        public virtual IDictionary PowerProfile(IDictionary context)
        {
            return context;
        }
        [MyRoleCheck, Update, FormData, UserLogger, BreakRomoteURL]
        public virtual object PowerProfileAction(IDictionary context)
        {
            // The cache-clearing method runs first; the result is then the context's "my_state"
            // entry, which this class never writes itself.
            clearCache(context);
            return context["my_state"];
        }



        /// <summary>
        /// Each method from here down to DeleteAction hands its context straight to the base-class
        /// method of the same name.
        /// </summary>
        public virtual IDictionary ManageList(IDictionary context)
        {
            return base.ManageList(context);
        }

        [ModulesPlugin]
        public virtual IDictionary New(IDictionary context)
        {
            return base.New(context);
        }
        public virtual object NewAction(IDictionary context)
        {
            return base.NewAction(context);
        }

        [ModulesPlugin]
        public virtual IDictionary Edit(IDictionary context)
        {
            return base.Edit(context);
        }
        public virtual object EditAction(IDictionary context)
        {
            return base.EditAction(context);
        }

        public virtual object DeleteAction(IDictionary context)
        {
            return base.DeleteAction(context);
        }
        #endregion


        public virtual IDictionary MemberPower(IDictionary context)
        {
            // The value returned by base.New is discarded, so it is called only for what it does
            // to the shared context.
            base.New(context);
            Ralvinex.DALService.Map.Map map = Ralvinex.DALService.Map.Map.GetMap(Mapping);

            // Runs the map's "MemberPower" select with the whole context as input and stores the
            // result back in that context.
            context["MemberPower"] = map.Select("MemberPower", context);

            return context;
        }
        [MyRoleCheck, Insert, FormData, UserLogger]
        public object MemberPowerAction(IDictionary context)
        {
            // Only reads the "my_state" entry.
            return context["my_state"];
        }
    }

}
