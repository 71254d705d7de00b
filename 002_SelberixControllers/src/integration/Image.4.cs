using System.Data.SqlClient;
using log4net;
using Zenrevik.Orm;
using Selberix.Service;
using Zenrevik.Aop.Aspect.FlowHandler;
using Zenrevik.Aop.Aspect.MemberHandler;
using Zenrevik.Properties.Helper;
using Selberix.Entity;
using Zenrevik.Aop.Aspect.MethodHandler;
using System.Collections;
using System.Web;
using Selberix.Entity.Image;
using Selberix.Service.Query;
using Selberix.Controllers.Abstract;
using Selberix.Entity.User;
using Selberix.Core.Util;
namespace Selberix.Controllers.integration
{
    public partial class Image:ControllerProperty
    {

	    /// <summary>
	    /// AlbumList and PhotoList carry the same four attributes and both return the dictionary
	    /// unchanged, so any work they do comes from those attributes. Keep the two lists matched
	    /// if one changes.
	    /// </summary>
	    [ZenrevikException]
	    [LoggingSubsystem("Film")]
    	[ReceiveMessage(FullFactor=Refuse.Null)]
    	[BenchMarking]
    	public virtual IDictionary AlbumList(IDictionary context){
    		
    		// The same dictionary instance that came in is returned; nothing is added to it here.
    		return context;
    	}
    	
    	
    	
    	
    	
    	
    	[ZenrevikException]
	    [LoggingSubsystem("Film")]
    	[ReceiveMessage(FullFactor=Refuse.Null)]
    	[BenchMarking]
    	public virtual IDictionary PhotoList(IDictionary context){

    		
    		return context;

    	}
    	
    	
    	
    }
}
