/*
 * Decodes a Base64, UTF-8 URL held in context["url"] in place. It runs at InputStage + 1, just
 * after the input band has copied request data into the context.
 */
using System;
using System.Collections;
using System.Text;

namespace Ralvinex.View.Plugins
{
    /// <summary>
    /// 解开远程URL（context["url"]）的Base64编码
    /// </summary>
    [Serializable]
    public class BreakRomoteURLAttribute : BeforehandCommonAttribute
    {
        public BreakRomoteURLAttribute()
        {
        }

        public BreakRomoteURLAttribute(string formName, string operation, string model, string mapping, string fields, string redirectToURL)
        {
        }

        public string ContentID { get; set; }
        public string Base { get; set; }

        public override int Stage
        {
            get { return InputStage + 1; }
        }

        public override void Beforehand(IDictionary myContext)
        {
            string url = myContext["url"] as string;
            if (string.IsNullOrEmpty(url))
                return;
            // Text that is not valid Base64 is left as it is instead of failing the request, so a
            // URL that arrives already plain passes through unchanged.
            try
            {
                myContext["url"] = Encoding.UTF8.GetString(Convert.FromBase64String(url));
            }
            catch (FormatException)
            {
            }
        }
    }
}
