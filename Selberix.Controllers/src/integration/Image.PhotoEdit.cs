/*
 * Declares two entry points on the partial Image controller whose bodies do no processing of their
 * own, so their behaviour comes from the attributes stacked on them; the edit action returns one
 * entry of the incoming context, and the photo page returns the context itself.
 */
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using Ralvinex.DALService;
using Selberix.Controllers.Abstract;

namespace Selberix.Controllers.integration
{
    /// <summary>
    /// 图片控制器
    /// </summary>
    public partial class Image:ControllerProperty
    {
        /// <summary>
        /// 图像编辑功能
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        [Plugins.PostType]// 类型设置，	添加Action
        [Plugins.MyRoleCheck]
        [Ralvinex.View.Plugins.Data]
        [Ralvinex.View.Plugins.IP]
        [Ralvinex.View.Plugins.Update]
        [Ralvinex.View.Plugins.BreakRomoteURL]
        [Plugins.UserLogger]
        public virtual object PhotoEditAction(IDictionary context)
        {
            // The result is whatever value the context holds under the "my_state" key.
            return context["my_state"];
        }
        /// <summary>
        /// 我的图片
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        [Plugins.PostType]// 类型设置，添加页面
        [Plugins.MyLogin]
        [Ralvinex.View.Plugins.PowerPoint]
        [Ralvinex.View.Plugins.QueryData]
        [Ralvinex.View.Plugins.Get]
        public virtual IDictionary MyPhoto(IDictionary context)
        {
            // Hands back the same dictionary it received, without changes.
            return context;
        }
    }
}
