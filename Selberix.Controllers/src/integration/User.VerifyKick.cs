using System;
using System.Collections;
using System.Web.Security;
using System.Security.Cryptography;
using Ralvinex.DALService;
using Ralvinex.DALService.Map;
using Ralvinex.View;
using Ralvinex.View.Plugins;
using Selberix.Controllers.Plugins;

namespace Selberix.Controllers.integration
{
	/// <summary>
	/// 用户信息 的控制类
	/// </summary>
	public partial class User : Selberix.Controllers.Abstract.ControllerProperty
	{
		#region 基础方法

		/// <summary>
		/// 用户个人资料
		/// </summary>
		/// <param name="context">当前请求传递对象</param>
		/// <returns></returns>
		[FormData, TryLogin, Update ( StatementID = "UserProfile" )]
		public virtual object UserProfileAction ( System.Collections.IDictionary context )
		{
			#region item

			#endregion

			return context["my_state"];
		}

		/// <summary>
		/// 验证注册
		/// </summary>
		/// <param name="context">当前请求传递对象</param>
		/// <returns></returns>
		[QueryData, Update ( StatementID = "Verify" )]
		public System.Collections.IDictionary RegVerify ( System.Collections.IDictionary context )
		{
			#region item
			// my_state is the number of records the Verify update marked verified; none means the
			// user or its verify code is wrong.
			if ( Convert.ToInt32 ( context["my_state"] ) < 1 )
			{
				RedirectHandle.RedirectUrl ( "Register.aspx" , "验证失败，请确认注册用户是否正确！" );
			}
			else
			{
				GetAttribute getCallback = new GetAttribute ();
				getCallback.Key = "Jobmate.Admin_User.Verify";
				// Runs before the Verify lookup so the lookup reads the context after this
				// callback has prepared it.
				getCallback.Beforehand ( context );

				System.Collections.IDictionary verifiedUser = Map.GetMap ( this.Mapping ).Get ( "Verify" , context );

				MyLoginAttribute loginservice = new MyLoginAttribute ();
				// Starts the session from the userid of the record the Verify lookup returned.
				loginservice.SetSession ( verifiedUser["userid"] );

				return context;
			}
			#endregion

			// Reached after the redirect call, and returns the context unchanged.
			return context;
		}

		/// <summary>
		/// 踢出系统用户
		/// </summary>
		/// <param name="context">当前请求传递对象</param>
		/// <returns></returns>
		[QueryData, Update ( StatementID = "Kick" )]
		public object KickUserAction ( System.Collections.IDictionary context )
		{
			#region item
			// The Kick update cleared the user's LoginTime; the sign-in check sends such a user to the login page.
			new MyLoginAttribute ().ClearMemberCache ( context["ID"] + string.Empty );
			#endregion

			return true;
		}

		/// <summary>
		/// 用户列表
		/// </summary>
		/// <param name="context">当前请求传递对象</param>
		/// <returns></returns>
		public virtual System.Collections.IDictionary ManageList ( System.Collections.IDictionary context )
		{
			// The listing is produced entirely by the base class.
			return base.ManageList ( context );
		}
		#endregion
	}

}
