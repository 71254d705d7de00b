using System.Collections;
using PostSharp.Laos;
using Ralvinex.View.Plugins;
using Ralvinex.View;
namespace Selberix.Controllers.Abstract
{
    public abstract partial class ControllerProperty
    {
        protected object CommonNewNotSessionAction(IDictionary context)
        {
            // The insert step must run before the read below, since the result is read from the
            // "my_state" entry in the same context.
            new InsertAttribute() { Key = this.Mapping, StatementID = "Common" }.Beforehand(context);
            return context["my_state"];
        }

        /// <summary>
        /// Runs exactly the same steps as CommonNewNotSessionAction.
        /// </summary>
        protected object CommonNewLongNotSessionAction(IDictionary context)
        {
            new InsertAttribute() { Key = this.Mapping, StatementID = "Common" }.Beforehand(context);
            return context["my_state"];
        }
    }
}
