/*
 * Defines four user-only selection actions of the Image controller, two for photos and two for
 * albums, each taking and returning a context dictionary. Every method body hands back what it
 * receives, so the actions differ only in their attribute lists, and the two numbered ones forward
 * to the virtual pair.
 */
using System.Collections;
namespace Selberix.Controllers.integration
{
    using Selberix.Controllers.share;
    using Selberix.Controllers.Abstract;
    /// <summary>
    /// Title: Image
    /// </summary>

    [Provider("Exist","account")]
    public partial class Image:ControllerProperty
    {
        [Authorize]
        [Roles("user")]
        [Plugins.PostType]// 类型设置，	添加Action
        [Plugins.MyLogin]
        [Plugins.MyRoleCheck]
        [Ralvinex.View.Plugins.QueryData]
        [Ralvinex.View.Plugins.Select]
        [Ralvinex.View.Plugins.Pagination]
        public virtual System.Collections.IDictionary ChoosePhoto(System.Collections.IDictionary context)
        {
            // The same dictionary instance passed in is returned, with no entries added or removed
            // here.
            return context;
        }
        
        /// <summary>
        /// Unlike ChoosePhoto, the Select attribute names the key "Jobmate.ImageAlbum", FileMemory
        /// and CommonClassTreePlugin are added, and Pagination is absent.
        /// </summary>
        [Authorize]
        [Roles("user")]
        [Plugins.PostType]// 类型设置，	添加Action
        [Plugins.MyLogin]
        [Plugins.MyRoleCheck]
        [Ralvinex.View.Plugins.Select(Key = "Jobmate.ImageAlbum")]
        [Ralvinex.View.Plugins.FileMemory]
        [Ralvinex.View.Plugins.QueryData]
        [Plugins.Class.CommonClassTreePlugin]
        public virtual System.Collections.IDictionary ChooseAlbum(System.Collections.IDictionary context)
        {
            return context;
        }
        /// <summary>
        /// Calls the virtual ChooseAlbum, so a subclass override changes this result too; its own
        /// attribute list leaves out FileMemory.
        /// </summary>
        [Authorize]
        [Roles("user")]
        [Plugins.PostType]// 类型设置，	添加Action
        [Plugins.MyLogin]
        [Plugins.MyRoleCheck]
        [Ralvinex.View.Plugins.Select(Key = "Jobmate.ImageAlbum")]
        [Ralvinex.View.Plugins.QueryData]
        [Plugins.Class.CommonClassTreePlugin]
        public System.Collections.IDictionary ChooseAlbum1(System.Collections.IDictionary context) { return this.ChooseAlbum(context); }
	    /// <summary>
	    /// Forwards to the virtual ChoosePhoto, so overrides apply here too; the plugins of ChoosePhoto are
	    /// repeated, since a forwarded call runs none of them.
	    /// </summary>
	    [Authorize]
        [Roles("user")]
        [Plugins.PostType]// 类型设置，	添加Action
        [Plugins.MyLogin]
        [Plugins.MyRoleCheck]
        [Ralvinex.View.Plugins.QueryData]
        [Ralvinex.View.Plugins.Select]
        [Ralvinex.View.Plugins.Pagination]
        public System.Collections.IDictionary ChoosePhoto1(System.Collections.IDictionary context) { return this.ChoosePhoto(context); }
    }
}
