/*
 * Declares two listing actions on the Image controller whose bodies only hand back the incoming
 * context dictionary, so whatever they produce depends on the attributes stacked on each method.
 */
using System.Data.SqlClient;
using log4net;
using Zenrevik.Aop.Aspect.MethodHandler;
using System.Collections;
using System.Web;
using Selberix.Controllers.Abstract;
namespace Selberix.Controllers.integration
{
    public partial class Image:ControllerProperty
    {

	    /// <summary>
	    /// Unlike PhotoList, this stack adds MyRoleCheck, FileMemory and a Select keyed to
	    /// Jobmate.ImageAlbum, and has no Pagination.
	    /// </summary>
	    [ZenrevikException]
	    [LoggingSubsystem("Film")]
    	[ReceiveMessage(FullFactor=Refuse.Null)]
    	[BenchMarking]
    	[Plugins.PostType]// 类型设置，	添加Action
    	[Plugins.MyLogin]
    	[Plugins.MyRoleCheck]
    	[Ralvinex.View.Plugins.Select(Key = "Jobmate.ImageAlbum")]
    	[Ralvinex.View.Plugins.FileMemory]
    	[Ralvinex.View.Plugins.QueryData]
    	[Plugins.Class.CommonClassTreePlugin]
    	public virtual IDictionary AlbumList(IDictionary context){
    		
    		// The same dictionary instance the caller passed in is returned unchanged.
    		return context;
    	}
    	
    	
    	
    	
    	
    	
    	/// <summary>
    	/// This stack drops the role check and FileMemory, gives Select no Key, and adds
    	/// Pagination.
    	/// </summary>
    	[ZenrevikException]
	    [LoggingSubsystem("Film")]
    	[ReceiveMessage(FullFactor=Refuse.Null)]
    	[BenchMarking]
    	[Plugins.PostType]// 类型设置，	添加Action
    	[Plugins.MyLogin]
    	[Ralvinex.View.Plugins.Select]
    	[Ralvinex.View.Plugins.QueryData]
    	[Ralvinex.View.Plugins.Pagination]
    	[Plugins.Class.CommonClassTreePlugin]
    	public virtual IDictionary PhotoList(IDictionary context){

    		
    		// No entries are added or removed here either.
    		return context;

    	}
    	
    	
    	
    }
}
