using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using Ralvinex.DALService;
using Ralvinex.Core.File;
using Ralvinex.Core.Image;
using Ralvinex.Core.Log;
using Ralvinex.View;
using Ralvinex.Core.Monitor.Execute;
using Ralvinex.DALService.Org_Ralvinex_People;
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
        public virtual object PhotoEditAction(IDictionary context)
        {
            // Reads the "my_state" entry straight from the request dictionary; a missing key gives
            // null rather than an exception for a Hashtable-backed dictionary, and the value is
            // returned as stored, without type checks.
            return context["my_state"];
        }
        /// <summary>
        /// 我的图片
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public virtual IDictionary MyPhoto(IDictionary context)
        {
            // Returns the same dictionary instance, not a copy, so changes the caller makes to the
            // result also change the request data.
            IDictionary outputs = context;
            return outputs;
        }
    }
}
