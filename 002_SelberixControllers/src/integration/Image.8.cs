using System.Collections;
namespace Selberix.Controllers.integration
{
    using PostSharp.Serialization;
    using PostSharp.Aspects;
    using PostSharp.Extensibility;
    using Selberix.Controllers.share;
    using Selberix.Controllers.Abstract;
    using PostSharp.Aspects.Advices;
    /// <summary>
    /// Title: Image
    /// </summary>

    [Provider("Exist","account")]
    public class Image:ControllerProperty
    {
        [Authorize]
        [Roles("user")]
        public virtual System.Collections.IDictionary ChoosePhoto(System.Collections.IDictionary context)
        {
            // Hands back the same dictionary object without adding or removing entries.
            return context;
        }
        
        [Authorize]
        [Roles("user")]
        public virtual System.Collections.IDictionary ChooseAlbum(System.Collections.IDictionary context)
        {
            return context;
        }
        /// <summary>
        /// Calls the virtual ChooseAlbum, so an override in a subclass also changes what this alias
        /// returns. The alias repeats the attributes on its own.
        /// </summary>
        [Authorize]
        [Roles("user")]
        public System.Collections.IDictionary ChooseAlbum1(System.Collections.IDictionary context) { return this.ChooseAlbum(context); }
	    /// <summary>
	    /// Forwards to the virtual ChoosePhoto, so overrides apply here too.
	    /// </summary>
	    [Authorize]
        [Roles("user")]
        public System.Collections.IDictionary ChoosePhoto1(System.Collections.IDictionary context) { return this.ChoosePhoto(context); }
    }
}
