/*
 * Base controller actions that each take a request context dictionary and hand the same dictionary
 * back. ManageList, Edit and Detail build a helper attribute keyed by the subclass's Mapping and
 * run its Beforehand step on the context before returning it, while New and ChooseActions return
 * the context untouched.
 */
using System.Collections;
using Ralvinex.View.Plugins;
using Selberix.Controllers.Plugins;


namespace Selberix.Controllers {
    namespace Abstract {
        /// <summary>
        /// Controller属性
        /// </summary>
        public abstract partial class ControllerProperty {
            /// <summary>
            /// 操作名，Model的名称,作为数据处理的Key之用
            /// </summary>
            public abstract string Mapping {get;}
             /// <summary>
            /// 进入管理列表
            /// </summary>
            [QueryData()]//使用Query的参数自定义
            [MyLoginAttribute()]//使用加密验证
            [MyRoleCheck()]
            protected IDictionary ManageList(IDictionary context) {
                PaginationAttribute pagination = new PaginationAttribute();
                // The key is set before Beforehand runs, so the pagination step works against this
                // controller's Mapping rather than an unset key.
                pagination.Key = Mapping;
                pagination.Beforehand(context);
                return context;
            }
             /// <summary>
            /// 去新操作
            /// </summary>
            [QueryData()]
            [MyLoginAttribute()]//使用加密验证
            [MyRoleCheck()]
            protected IDictionary New(IDictionary context) {
                return context;
            }
            /// <summary>
            /// 选择动作：数据由插件读入
            /// </summary>
            protected IDictionary ChooseActions(IDictionary context) {
                // Unlike the other actions, no attributes are applied here, and the context is
                // returned as given.
                return context;
            }
             /// <summary>
            /// 编辑
            /// </summary>
            [QueryData()]
            [MyLoginAttribute()]//使用加密验证
            [MyRoleCheck()]
            protected IDictionary Edit(IDictionary context) {
                GetAttribute getData = new GetAttribute();
                getData.Key = Mapping;
                // This uses the same key-then-Beforehand order as ManageList, but with
                // GetAttribute, and Detail repeats this sequence exactly.
                getData.Beforehand(context);
                return context;
            }
             /// <summary>
            /// 观察
            /// </summary>
            [QueryData()]//使用Query的参数自定义
            [MyLoginAttribute()]//使用加密验证
            [MyRoleCheck()]
            protected IDictionary Detail(IDictionary context) {
                GetAttribute getData = new GetAttribute();
                getData.Key = Mapping;
                getData.Beforehand(context);
                return context;
            }
        }
    }
}
