
/*
 * Controller for the "Jobmate.GuestBooks" mapping in which every method forwards the context to
 * the same-named ControllerProperty member and returns its result. Behaviour differs from the base
 * only through attributes. The underscore-suffixed members are marked as Template views or
 * HasSession actions, and the detail view also records visits through ViewerVistorPlugin.
 */
namespace Selberix.Controllers.integration
{
    public class GuestBook : global::Selberix.Controllers.Abstract.ControllerProperty
    {
        public override string Mapping
        {
            get
            {
                return "Jobmate.GuestBooks";
            }
        }

        public virtual System.Collections.IDictionary ManageList(System.Collections.IDictionary context)
        {
            return base.ManageList(context);
        }

        public virtual System.Collections.IDictionary CommonManageList(System.Collections.IDictionary context)
        {
            return base.CommonManageList(context);
        }

        /// <summary>
        /// A bare Template attribute with no data source is used here, unlike the list view below.
        /// </summary>
        [global::Ralvinex.View.Plugins.Template]
        public virtual System.Collections.IDictionary CommonNew_(System.Collections.IDictionary context)
        {
            return base.CommonNew_(context);
        }

        /// <summary>
        /// Configures the visit recorder for guest book details. The table key "Guestrecord", the
        /// hit key "guestrecordHits" and the id key "GuestBookID" are written into the context
        /// before the Viewer insert. LimitEveryDayIP keeps its false default.
        /// </summary>
        [global::Selberix.Controllers.Plugins.Viewer.ViewerVistorPlugin(TableKey="Guestrecord", HitKey="guestrecordHits", IDKey="GuestBookID")]
        [global::Ralvinex.View.Plugins.Template]
        public virtual System.Collections.IDictionary CommonDetail_(System.Collections.IDictionary context)
        {
            return base.CommonDetail_(context);
        }

        /// <summary>
        /// This Template names a "Search" data source and the same "Jobmate.GuestBooks" string as
        /// the Mapping property, so renaming one without the other leaves them out of step.
        /// </summary>
        [global::Ralvinex.View.Plugins.Template(DataSource="Search", PageMapping="Jobmate.GuestBooks")]
        public virtual System.Collections.IDictionary CommonManageList_(System.Collections.IDictionary context)
        {
            return base.CommonManageList_(context);
        }

        public virtual System.Collections.IDictionary Edit(System.Collections.IDictionary context)
        {
            return base.Edit(context);
        }

        public virtual System.Collections.IDictionary CommonEdit(System.Collections.IDictionary context)
        {
            return base.CommonEdit(context);
        }

        /// <summary>
        /// Both new-entry actions, the short and the long form, require a session.
        /// </summary>
        [global::Ralvinex.View.Plugins.HasSession]
        public virtual object CommonNewAction_(System.Collections.IDictionary context)
        {
            return base.CommonNewAction_(context);
        }

        [global::Ralvinex.View.Plugins.HasSession]
        public virtual object CommonNewLongAction_(System.Collections.IDictionary context)
        {
            return base.CommonNewLongAction_(context);
        }

        /// <summary>
        /// The edit and delete actions from here on carry no attribute and forward unchanged.
        /// </summary>
        public virtual object EditAction(System.Collections.IDictionary context)
        {
            return base.EditAction(context);
        }

        public virtual object CommonEditAction(System.Collections.IDictionary context)
        {
            return base.CommonEditAction(context);
        }

        public virtual object DeleteAction(System.Collections.IDictionary context)
        {
            return base.DeleteAction(context);
        }

        public virtual object CommonDeleteAction(System.Collections.IDictionary context)
        {
            return base.CommonDeleteAction(context);
        }

        public GuestBook()
        {
        }
    }
}
