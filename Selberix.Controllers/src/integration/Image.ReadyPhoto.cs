/*
 * Exposes dictionary-in, dictionary-out controller actions on the Image partial class, each
 * carrying a stack of aspect and plugin attributes. The method bodies add little: one returns its
 * context unchanged, one hands it to AlbumNew, and two hand it to PhotoList. Whatever else a
 * request goes through is declared by the attributes rather than written in these bodies.
 */
using System.Collections;
using Ralvinex.NA.AOP.PostSharp.Log;
using Ralvinex.NA.AOP.PostSharp.Exception;
using Ralvinex.NA.AOP.PostSharp.Trace;
using System.Security.Permissions;
using Selberix.Controllers.Abstract;
using Selberix.Controllers.Transform;
using Selberix.Controllers.ControlData;

namespace Selberix.Controllers.integration
{
    public partial class Image:ControllerProperty
    {
        /// <summary>
        /// Among these actions, only this one is virtual and only this one carries FileMemory.
        /// </summary>
        [RalvinexCatchExcepiton(Formatter = LogFormat.SkyWalking)]
        [RalvinexTrace(enableExitValue:false,enableInputParameterValue:false,enableNameSpace:false,Formatter =LogFormat.SkyWalking)]
        [RalvinexEncrypt]
        [Plugins.PostType]// 类型设置，添加页面
        [Plugins.MyLogin]
        [Plugins.MyRoleCheck]
        [Ralvinex.View.Plugins.FileMemory]
        [Ralvinex.View.Plugins.QueryData]
        [Plugins.Class.CommonClassTreePlugin]
        public virtual IDictionary AlbumNewInBox(IDictionary context)
        {
            // The same dictionary instance comes back, so the caller sees any changes the
            // attribute-driven steps made to it.
            return context;
        }


        [RalvinexCatchExcepiton(Formatter = LogFormat.SkyWalking)]
        [RalvinexTrace(enableExitValue: false, enableInputParameterValue: false, enableNameSpace: false, Formatter = LogFormat.SkyWalking)]
        [RalvinexEncrypt]
        [Plugins.PostType]// 类型设置，	添加Action
        [Plugins.MyLogin]
        [Plugins.MyRoleCheck]
        [Ralvinex.View.Plugins.QueryData]
        [Plugins.Class.CommonClassTreePlugin]
        public  IDictionary TargetPhoto(IDictionary context)
        {
            // Unlike AlbumNewInBox, this builds its result through AlbumNew instead of echoing the
            // context.
            return  this.AlbumNew(context);
        }
        
         

        /// <summary>
        /// Compared with the actions above, this one drops MyRoleCheck and adds Select and
        /// Pagination.
        /// </summary>
        [RalvinexCatchExcepiton(Formatter = LogFormat.SkyWalking)]
        [RalvinexTrace(enableExitValue: false, enableInputParameterValue: false, enableNameSpace: false, Formatter = LogFormat.SkyWalking)]
        [RalvinexEncrypt]
        [Plugins.PostType]// 类型设置，	添加Action
        [Plugins.MyLogin]
        [Ralvinex.View.Plugins.Select]
        [Ralvinex.View.Plugins.QueryData]
        [Ralvinex.View.Plugins.Pagination]
        [Plugins.Class.CommonClassTreePlugin]
        public IDictionary ReadyPhoto(IDictionary context)
        {
            return PhotoList(context);
        }

        /// <summary>
        /// Carries the same attribute stack as ReadyPhoto and returns the same PhotoList result, so
        /// the two differ only in action name.
        /// </summary>
        [RalvinexCatchExcepiton(Formatter = LogFormat.SkyWalking)]
        [RalvinexTrace(enableExitValue: false, enableInputParameterValue: false, enableNameSpace: false, Formatter = LogFormat.SkyWalking)]
        [RalvinexEncrypt]
        [Plugins.PostType]// 类型设置，	添加Action
        [Plugins.MyLogin]
        [Ralvinex.View.Plugins.Select]
        [Ralvinex.View.Plugins.QueryData]
        [Ralvinex.View.Plugins.Pagination]
        [Plugins.Class.CommonClassTreePlugin]
        public IDictionary ReadyPhoto1(IDictionary context)
        {
            return PhotoList(context);
        }

        /// <summary>
        /// The empty body means construction does nothing beyond the base class and these
        /// attributes.
        /// </summary>
        [RalvinexCatchExcepiton(Formatter = LogFormat.SkyWalking)]
        [RalvinexEncrypt(EncrptEnable= EncrptEnableMode.PropertiesAssembly)]
        [RalvinexTransform(Modes = TransformMode.Set)]
         public Image()
        {
        }
    }
}
