/*
 * Copies posted form values into the context at InputStage. When ValidateRule is exactly
 * "Required", it refuses with 400 at the first empty form field and names that field.
 */
using System;
using System.Collections;
using System.Web;

namespace Ralvinex.View.Plugins
{
    /// <summary>
    /// 表单数据放入context；ValidateRule为"Required"时提交的表单数据不得为空，否则拒绝请求
    /// </summary>
    [Serializable]
    public class FormDataAttribute : BeforehandCommonAttribute
    {
        public string KeyDescription { get; set; }
        public string AppKey { get; set; }
        public string ValidateRule { get; set; }

        /// <summary>
        /// An alias for Key, so either name can be set on the attribute.
        /// </summary>
        public string MapKey
        {
            get { return Key; }
            set { Key = value; }
        }

        public override int Stage
        {
            get { return InputStage; }
        }

        public override void Beforehand(IDictionary myContext)
        {
            QueryDataAttribute.Copy(HttpContext.Current.Request.Form, myContext, null);
            if (ValidateRule != "Required")
                return;
            // Only fields present in the posted form are checked; a field missing from it entirely
            // passes.
            foreach (string name in HttpContext.Current.Request.Form.AllKeys)
            {
                if (string.IsNullOrEmpty(HttpContext.Current.Request.Form[name]))
                    Refuse(400, name + "不能为空");
            }
        }
    }
}
