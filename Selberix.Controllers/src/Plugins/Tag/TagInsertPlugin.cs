/*
 * Normalizes a submitted tag list and stores it through the Jobmate.Tags map's Tag statement.
 * Configurable keys for the tags, post type and target ID are copied into the fixed Tags, PostType
 * and ID names before the insert.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using Ralvinex.View.Plugins;
using Ralvinex.DALService.Map;
using Ralvinex.Core;

namespace Selberix.Controllers.Plugins.Tag
{
    [Serializable]
    public class TagInsertPlugin : ProceedPlugin
    {
        private string tagKey = "Tags";
        public string TagKey
        {
            get { return tagKey; }
            set { tagKey = value; }
        }

        private string typeKey = "PostType";
        public string TypeKey
        {
            get { return typeKey; }
            set { typeKey = value; }
        }

        private string targetIDKey = "ID";
        public string TargetIDKey
        {
            get { return targetIDKey; }
            set { targetIDKey = value; }
        }

        public string InputName { get; set; }
        public string MapName { get; set; }
        /// <summary>
        /// 标签输入的键（Info的表单为Tags_），同TagKey
        /// </summary>
        public string TagID
        {
            get { return TagKey; }
            set { TagKey = value; }
        }

        public override void Proceed(IDictionary myContext)
        {
            // No insert happens when the tag entry is absent. An entry that is present but empty
            // still reaches the insert.
            if (myContext.Contains(TagKey))
            {
                // Appending string.Empty turns null into an empty string and any other value into
                // its string form.
                string tags = myContext[TagKey] + string.Empty;
                // Runs of commas, pipes, full-width commas, spaces, full-width spaces or slashes
                // collapse to one comma. For example, "a， b/c" becomes "a,b,c".
                myContext[TagKey] = ValidateString.Replace(tags, "[,|， 　/]+", ",");
                // The cleaned value stays under TagKey too. With TagKey "Tags_", both entries then
                // hold it.
                myContext["Tags"] = myContext[TagKey];
                myContext["PostType"] = myContext[TypeKey];
                myContext["ID"] = myContext[TargetIDKey];
                Map t = Map.GetMap("Jobmate.Tags");
                t.Insert("Tag", myContext);
            }
        }
    }
}
