/*
 * Exposes admin field-limit records through the standard ControllerProperty list, create, edit and
 * delete actions. It fixes the mapping name and passes each action's context dictionary straight
 * to the base class.
 */
using System;
using log4net;
using System.Collections;

using Selberix.Controllers.Abstract;
using Ralvinex.DALService;

namespace Selberix.Controllers.integration
{
    [Serializable]
    public class FieldLimit : ControllerProperty
    {
        #region ControllerProperty Members

        public override string Mapping
        {
            // A constant, so every instance reports the same mapping whatever its state.
            get { return "Jobmate.Admin_FieldLimits"; }
        }

        /// <summary>
        /// None of these actions adds logic: the context and the result pass through to the base
        /// implementation unchanged.
        /// </summary>
        public virtual IDictionary ManageList(IDictionary context)
        {
        	return base.ManageList(context);
        }
        
        public virtual IDictionary New(IDictionary context)
        {
            return base.New(context);
        }
        
	    public virtual object NewAction(IDictionary context)
        {
            return base.NewAction(context);
        }
	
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
    }
}
