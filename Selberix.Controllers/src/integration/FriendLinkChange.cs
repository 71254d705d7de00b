/*
 * Exposes list, new, edit, delete and operator actions for the Jobmate.FriendLinkChanges mapping.
 * Each one passes its context dictionary straight to the inherited method of the same name and
 * returns that result unchanged. The methods add no logic of their own, so they differ from one
 * another only in their attributes.
 */
using System.Collections;
using System.Collections.Generic;
using Ralvinex.View.Plugins;
using System.Web;

using Selberix.Controllers.Abstract;
using Ralvinex.DALService;
using System.Data.Odbc;
using System.Net.Mail;
namespace Selberix.Controllers.integration
{
    public class FriendLinkChange : ControllerProperty
    {


        /// <summary>
        /// Mapping is overridden, so inherited code that reads it through this instance sees this
        /// fixed name.
        /// </summary>
        public override string Mapping
        {
            get
            {
                return "Jobmate.FriendLinkChanges";
            }
        }
        public virtual System.Collections.IDictionary ManageList(System.Collections.IDictionary context)
        {
            return base.ManageList(context);
        }
        [Template]
        public virtual System.Collections.IDictionary CommonNew_(System.Collections.IDictionary context)
        {
            return base.CommonNew_(context);
        }

        public virtual System.Collections.IDictionary Edit(System.Collections.IDictionary context)
        {
            return base.Edit(context);
        }

        /// <summary>
        /// Both new actions carry HasSession, while the edit, delete and operator actions carry no
        /// attribute here.
        /// </summary>
        [HasSession]
        public virtual object CommonNewAction_(IDictionary context)
        {
            return base.CommonNewAction_(context);
        }

        [HasSession]
        public virtual object CommonNewLongAction_(IDictionary context)
        {
            return base.CommonNewLongAction_(context);
        }


        public virtual object EditAction(IDictionary context)
        {
            return base.EditAction(context);
        }

        public virtual object DeleteAction(IDictionary context)
        {
            return base.DeleteAction(context);
        }

        public virtual object OperatorAction(IDictionary context)
        {
            return base.OperatorAction(context);
        }
    }
}
