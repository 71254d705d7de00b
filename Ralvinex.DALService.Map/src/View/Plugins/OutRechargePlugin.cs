/*
 * During the data stage, asks the payment service to confirm the notice given in the request. Only
 * a confirmed notice has its entries copied into the context, overwriting keys that already exist;
 * otherwise the context is left unchanged.
 */
using System;
using System.Collections;
using System.Web;

namespace Ralvinex.View.Plugins
{
    /// <summary>
    /// 外部充值通知：请求中的通知号（notice）经支付服务确认已支付时，通知的值（identity、Money、userid）放入context
    /// </summary>
    [Serializable]
    public class OutRechargePlugin : ProceedPlugin
    {
        public override void Proceed(IDictionary myContext)
        {
            IDictionary notice = Payment.PaymentService.PaidNotice(HttpContext.Current.Request["notice"]);
            if (notice == null)
                return;
            foreach (DictionaryEntry entry in notice)
                myContext[entry.Key] = entry.Value;
        }
    }
}
