/*
 * Copies query-string and form values into the context at InputStage, the earliest band, so every
 * later plugin sees the request data.
 */
using System;
using System.Collections;
using System.Web;

namespace Ralvinex.View.Plugins
{
    /// <summary>
    /// 查询串与表单数据放入context，表单优先
    /// </summary>
    [Serializable]
    public class DataAttribute : BeforehandCommonAttribute
    {
        public DataAttribute()
        {
        }

        public DataAttribute(int type)
        {
        }

        public DataAttribute(string parameters)
        {
        }

        public string[] Parameters { get; set; }

        public override int Stage
        {
            get { return InputStage; }
        }

        public override void Beforehand(IDictionary myContext)
        {
            // Form values are copied second, so a form field replaces a query-string value of the
            // same name.
            QueryDataAttribute.Copy(HttpContext.Current.Request.QueryString, myContext, null);
            QueryDataAttribute.Copy(HttpContext.Current.Request.Form, myContext, null);
        }
    }
}
