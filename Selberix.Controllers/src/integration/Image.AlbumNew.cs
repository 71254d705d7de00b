/*
 * Pairs a page handler that returns the request context for rendering with a submit handler that
 * passes on the status left in "my_state". The attribute chains on each method supply the login,
 * role, form-reading and insert steps, so the method bodies do almost nothing themselves.
 */
using System;
using System.Collections;
using Selberix.Controllers.Abstract;

namespace Selberix.Controllers.integration {
    public partial class Image : ControllerProperty {
        /// <summary>
        /// Nothing is changed here, so the page sees only what the attached plugins put into the
        /// context.
        /// </summary>
        [Plugins.PostType]// 类型设置，添加页面
        [Plugins.MyLogin]
        [Plugins.MyRoleCheck]
        [Ralvinex.View.Plugins.FileMemory]
        [Ralvinex.View.Plugins.QueryData]
        [Plugins.Class.CommonClassTreePlugin]
        public virtual IDictionary AlbumNew(IDictionary context) {
            return context;
        }

        /// <summary>
        /// The Insert plugin keyed to the album mapping writes the row, and the body only relays
        /// its result.
        /// </summary>
        [Plugins.PostType]// 类型设置，	添加Action
        [Ralvinex.View.Plugins.Insert(Key = "Jobmate.ImageAlbum")]
        [Ralvinex.View.Plugins.LongID]
        [Ralvinex.View.Plugins.FormData]
        [Ralvinex.View.Plugins.IP]
        [Ralvinex.View.Plugins.BreakRomoteURL]
        [Plugins.UserLogger]
        [Plugins.MyRoleCheck]
        public virtual Object AlbumNewAction(IDictionary context) {
            // Returns whatever is stored under "my_state"; the dictionary indexer yields null when
            // the key is absent.
            return context["my_state"];
        }
    }
}
