/*
 * Declares three public virtual controller actions whose bodies only hand back the context
 * dictionary they receive. All three carry the same set of attributes, and each Authorization
 * ExecuteMethod string equals its own method name. Any data loading, logging or access checks
 * therefore come from those attributes or from overriding subclasses, not from these bodies.
 */
using System.Collections;
using Ralvinex;
using Selberix.Controllers.Abstract;
using Ralvinex.View.Plugins;
using Selberix.Controllers.Plugins;

namespace Selberix.Controllers.integration
{
    /// <summary>
    /// <para>Module</para>
    /// </summary> 
    public partial class Module : ControllerProperty
    {


        /// <summary>
        /// 授权检提默认载活方法
        /// </summary>
        /// <param name="context">为多数方法提供的业务数据容器</param>
        /// <returns>IDictionary</returns>
        [DataSetAdapter]
        [Log]
        [SoapLog]
        [Authorization(ExecuteMethod = "AuthSelect")]
        [MyLogin]
        [AuthorizePlugin]
        [MyRoleCheck]
        [TemplateFolder]
        [QueryData]
        public virtual IDictionary AuthSelect(IDictionary context)
        {

            // Returns the same dictionary reference it was given; nothing here reads it, so a null
            // argument comes back as null.
            return context;
        }

        /// <summary>
        /// 授权检提打印载活方法
        /// </summary>
        /// <param name="context">为多数方法提供的业务数据容器</param>
        /// <returns>IDictionary</returns>
        [DataSetAdapter]
        [Log]
        [SoapLog]
        [Authorization(ExecuteMethod = "AuthPrint")]
        [MyLogin]
        [AuthorizePlugin]
        [MyRoleCheck]
        [TemplateFolder]
        [QueryData]
        public virtual IDictionary AuthPrint(IDictionary context)
        {

            // Same pass-through as AuthSelect; only the ExecuteMethod string in the Authorization
            // attribute differs.
            return context;
        }

        /// <summary>
        /// 授权检提新增载活方法
        /// </summary>
        /// <param name="context">为多数方法提供的业务数据容器</param>
        /// <returns>IDictionary</returns>
        [DataSetAdapter]
        [Log]
        [SoapLog]
        [Authorization(ExecuteMethod = "AuthNew")]
        [MyLogin]
        [TemplateFolder]
        [AuthorizePlugin]
        [MyRoleCheck]
        [QueryData]
        public virtual IDictionary AuthNew(IDictionary context)
        {

            // Same pass-through; its attribute list puts TemplateFolder ahead of AuthorizePlugin,
            // the one ordering difference from the two methods above.
            return context;
        }
    }
    
}
