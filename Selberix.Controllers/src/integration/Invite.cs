/*
 * Supplies the Jobmate.InviteInfos mapping name and an accept action that hands its context
 * straight to EditAction.
 */
using System.Collections;

using Ralvinex.View.Plugins;

using Selberix.Controllers.Abstract;

namespace Selberix.Controllers.integration {
  /// <summary>
  /// 积分控制器
  /// </summary>
  public class Invite : ControllerProperty {
    /// <summary>
    /// 数据库表名
    /// </summary>
    public override string Mapping {
      get { return "Jobmate.InviteInfos"; }
    }

    /// <summary>
    /// Accepting behaves exactly like editing, including results and failures.
    /// </summary>
    [QueryData]
    public virtual object AcceptAction(IDictionary context) {
      // 直接调用编辑方法
      return EditAction(context);
    }
  }
}
