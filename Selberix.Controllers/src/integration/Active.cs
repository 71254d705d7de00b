/*
 * Exposes a post-type controller for the "Jobmate.Actives" mapping, whose list, create, edit,
 * delete, upload and common views pass the request context straight to the ControllerProperty base
 * implementation. All behaviour added here comes from attributes: ClassTreePlugin on most actions,
 * tag plugins on Edit and the create and edit actions, and Filter rules requiring a non-empty
 * field. ActiveIndex is the only action that makes no base call.
 */
using System;
using System.Web;
using System.Collections;
using System.Collections.Generic;
using System.Dynamic;

namespace Selberix.Controllers.integration
{
    using Ralvinex;
    using Ralvinex.View.Plugins;
    using Selberix.Controllers.Abstract;
    using Selberix.Controllers.Plugins;
    using Selberix.Controllers.Plugins.Class;
    using Selberix.Controllers.Plugins.Tag;

    [PostType]
    public class Active : ControllerProperty
    {
        public override string Mapping
        {
            get
            {
                return "Jobmate.Actives";
            }
        }

        [ClassTreePlugin]
        public virtual IDictionary ManageList(IDictionary context)
        {
            return base.ManageList(context);
        }

        [ClassTreePlugin]
        public virtual IDictionary New(IDictionary context)
        {
            return base.New(context);
        }

        /// <summary>
        /// Edit is the only view action that carries TagSelectPlugin alongside ClassTreePlugin.
        /// </summary>
        [TagSelectPlugin, ClassTreePlugin]
        public virtual IDictionary Edit(IDictionary context)
        {
            return base.Edit(context);
        }

        /// <summary>
        /// Create is rejected unless userid is present (user ids are GUIDs, never numeric); the
        /// Korean text is the field label and the message shown on failure.
        /// </summary>
        [TagInsertPlugin(InputName = "tags", MapName = "inserttags"), ClassTreePlugin]
        [Filter(MapName = "userid[noempty]:경제적여유:로그인을 해주세요.")]
        public virtual Object NewAction(IDictionary context)
        {
            return base.NewAction(context);
        }

        /// <summary>
        /// NewLongAction carries the same tag-insert, class-tree and userid filter attributes as
        /// NewAction, so both create paths apply the same check; keep the two attribute sets
        /// matched when changing either.
        /// </summary>
        [TagInsertPlugin(InputName = "tags", MapName = "inserttags"), ClassTreePlugin]
        [Filter(MapName = "userid[noempty]:경제적여유:로그인을 해주세요.")]
        public virtual Object NewLongAction(IDictionary context)
        {
            return base.NewLongAction(context);
        }

        /// <summary>
        /// Edit requires an id (NewAction's ids are GUIDs, never numeric), so a missing id fails
        /// before the base update runs.
        /// </summary>
        [TagInsertPlugin(InputName = "tags", MapName = "inserttags"), ClassTreePlugin]
        [Filter(MapName = "id[noempty]:식별자:식별자가 전송되지 않았습니다.")]
        public virtual Object EditAction(IDictionary context)
        {
            return base.EditAction(context);
        }

        /// <summary>
        /// DeleteAction and UploadImageAction carry no Filter or plugin attributes, so nothing
        /// declared in this class checks their input before the base call.
        /// </summary>
        public virtual Object DeleteAction(IDictionary context)
        {
            return base.DeleteAction(context);
        }

        public virtual Object UploadImageAction(IDictionary context)
        {
            return base.UploadImageAction(context);
        }

        /// <summary>
        /// Hands back the incoming context unchanged, so what reaches the view depends only on the
        /// MyLogin and Get attributes and on what the caller placed in the context.
        /// </summary>
        [MyLogin, Get]
        public virtual IDictionary ActiveIndex(IDictionary context)
        {
            return context;
        }

        /// <summary>
        /// The common list and detail variants get ClassTreePlugin like ManageList, but no tag
        /// plugin.
        /// </summary>
        [ClassTreePlugin]
        public virtual IDictionary CommonManageList_(IDictionary context)
        {
            return base.CommonManageList_(context);
        }

        [ClassTreePlugin]
        public virtual IDictionary CommonDetail_(IDictionary context)
        {
            return base.CommonDetail_(context);
        }
    }
}
