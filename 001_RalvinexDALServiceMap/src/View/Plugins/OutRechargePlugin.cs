using System;
using System.Collections;

namespace Ralvinex.View.Plugins
{
    /// <summary>
    /// 外部充值通知
    /// </summary>
    [Serializable]
    public class OutRechargePlugin : ProceedPlugin
    {
        public override void Proceed(IDictionary myContext)
        {
            throw new NotImplementedException();
        }
    }
}
