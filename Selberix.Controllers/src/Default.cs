/*
 * Index returns the request context unchanged, so the page sees only what that context and the
 * attributes on Index supply.
 */
using System;
using Ralvinex.View.Plugins;
using System.Collections;
using System.Collections.Generic;
using Selberix.Controllers.Plugins;
namespace Selberix.Controllers{
	[Dynamic]
	public class Default{
		[MyLogin][Template][Selected]
		public virtual IDictionary Index(IDictionary context){
			return context;
		}
	}
}
