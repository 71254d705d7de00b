using System.Collections;
using System.Collections.Generic;
using Ralvinex;
using Ralvinex.Web;
using Selberix.Models;
using Selberix.Controllers.Abstract;
using Selberix.View.Abstract;
using Selberix.Common;
using Ralvinex.DBConnection;
using Ralvinex.IDataAccess;
using Ralvinex.Cache;
using Ralvinex.IDataAccess.ADO;
using Ralvinex.DBConnection.Oracle;
using Ralvinex.IO;
using Model.Common.CMP;
using System.Reflection;
using Model.Common.PHO;
using Ralvinex.Pager;
using System.Web;
using Selberix.View.Integration;
using Ralvinex.DynamicUI.Server;
using Ralvinex.DynamicUI;
using Ralvinex.DynamicUI.Engine.Setting;
using Ralvinex.DynamicUI.Engine;
using Common.Statemachine;
using Common.Controllers;


namespace Selberix.Controllers.integration
{
    public partial class Module : ControllerProperty
    {
        /// <summary>
        /// Module 更新前検査
        /// </summary>
        public virtual object AuthEditAction(IDictionary context)
        {
            object result = null;
                string my_state = ((IDictionary)context)["my_state"].ToString();

                result = my_state;
                return result;   
        }

        /// <summary>
        /// Module 登録前検査
        /// </summary>
        public virtual object AuthOptAction(IDictionary context)
        {
            object result = null;
                string my_state = ((IDictionary)context)["my_state"].ToString();
                result = my_state;
                return result;
        }

        /// <summary>
        /// モジュール情報下表示の実装
        /// </summary>
        public virtual IDictionary AuthMinDetail(IDictionary context)
        {
            IDictionary result = null;
                result = context;

                return result;
        }
    }
}
