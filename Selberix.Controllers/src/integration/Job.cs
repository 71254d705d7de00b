/*
 * Routes the Jobs entity to the edit actions of ControllerProperty. Each overridden action hands
 * the request context straight to the base implementation and returns its result, so the class
 * adds no logic of its own. Only the Mapping string and the attributes on List set it apart from
 * its base.
 */
using Selberix.Controllers.Abstract;
using Selberix.Controllers.Plugins;
using Ralvinex.View.Plugins;
using System;
using System.Collections;
using System.Collections.Generic;

namespace Selberix.Controllers.integration
{
    public class Job:ControllerProperty
    {
        /// <summary>
        /// The base class receives this fixed key. Changing it points every forwarded action at a
        /// different mapping.
        /// </summary>
        public override string Mapping
        {
            get
            {
                return "Jobmate.Jobs";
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
        public virtual IDictionary Edit(IDictionary context)
        {
            return base.Edit(context);
        }
        public virtual Object NewAction(IDictionary context)
        {
            return base.NewAction(context);
        }
        public virtual Object NewLongAction(IDictionary context)
        {
            return base.NewLongAction(context);
        }
        public virtual Object EditAction(IDictionary context)
        {
            return base.EditAction(context);
        }
        public virtual Object DeleteAction(IDictionary context)
        {
            return base.DeleteAction(context);
        }
        /// <summary>
        /// The body hands back the incoming context unchanged. Anything List yields therefore comes
        /// only from the MyLogin and Pagination attributes.
        /// </summary>
        [MyLogin]
        [Pagination]
        public virtual IDictionary List(IDictionary context)
        {
            return context;
        }
    }
}
