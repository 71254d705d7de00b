using System.Collections.Generic;
using System.Collections;
using Selberix.Controllers.Abstract;
using Ralvinex.View.Plugins;
using Selberix.Controllers.Plugins;

namespace Selberix.Controllers.integration
{
    public class WithKey : ControllerProperty
    {
        public override string Mapping
        {
            get
            {
                return "Jobmate.WitkeyTasks";
            }
        }
        /// <summary>
        /// Only signed-in sessions may create tasks; the insert is done by the Insert attribute of the
        /// base CommonNewAction_ using this Mapping.
        /// </summary>
        [HasSessionAttribute]
        public virtual object CommonNewAction_(IDictionary context)
        {
            return base.CommonNewAction_(context);
        }
    }
}
