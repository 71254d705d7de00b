/*
 * Routes the menu entity under "Jobmate.Admin_T_Menus.Menus" to the actions of ControllerProperty.
 * Every standard action, image upload included, forwards its context to the base and returns the
 * base result. SelectMenu reads a menu and SelectMenuAction writes one back. Neither has a body of
 * its own: each returns the context it received, so their behaviour rests on their attributes.
 */
using System;
using System.Collections.Generic;
using Ralvinex.View.Plugins;
using System.Collections;
using log4net;
using Selberix.Controllers.Plugins;
using Selberix.Controllers.Abstract;

namespace Selberix.Controllers.integration
{
    public class TMenu:ControllerProperty
    {
        /// <summary>
        /// This constant key sets which mapping all the forwarded base actions use.
        /// </summary>
        public override string Mapping
        {
            get
            {
                return "Jobmate.Admin_T_Menus.Menus";
            }
        }
        public virtual IDictionary ManageList(IDictionary context)
        {
            return base.ManageList(context);
        }
        public virtual IDictionary New(IDictionary context)
        {
            return base.New(context);
        }
        public virtual Object NewAction(IDictionary context)
        {
            return base.NewAction(context);
        }
        public virtual Object NewLongAction(IDictionary context)
        {
            return base.NewLongAction(context);
        }
        public virtual IDictionary Edit(IDictionary context)
        {
            return base.Edit(context);
        }
        public virtual Object EditAction(IDictionary context)
        {
            return base.EditAction(context);
        }
        public virtual Object DeleteAction(IDictionary context)
        {
            return base.DeleteAction(context);
        }
        public virtual Object UploadImageAction(IDictionary context)
        {
            return base.UploadImageAction(context);
        }
        /// <summary>
        /// The method returns the context as received. Select, QueryData, MyLogin and MyRoleCheck
        /// supply any selection or query result.
        /// </summary>
        [Select]
        [QueryData]
        [MyLogin]
        [MyRoleCheck]
        public virtual IDictionary SelectMenu(IDictionary context)
        {
            return context;
        }


        /// <summary>
        /// This update counterpart carries Update, FormData and MyRoleCheck but not MyLogin, unlike
        /// SelectMenu. It also passes the context through unchanged.
        /// </summary>
        [Update]
        [FormData]
        [MyRoleCheck]
        public virtual IDictionary SelectMenuAction(IDictionary context)
        {
            return context;
        }
       
    }
}
