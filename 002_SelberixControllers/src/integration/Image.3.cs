using System;
using System.Collections;
using Selberix.Controllers.Abstract;

namespace Selberix.Controllers.integration {
    public partial class Image : ControllerProperty {
        public virtual IDictionary GetImage(IDictionary context) {
            // Hands back the same context object, so changes made to it are seen by the caller.
            return context;
        }

        public virtual IDictionary AlbumNew(IDictionary context) {
            return context;
        }

        public virtual Object AlbumNewAction(IDictionary context) {
            // Returns whatever is stored under "my_state"; the dictionary indexer yields null when
            // the key is absent.
            return context["my_state"];
        }
    }
}
