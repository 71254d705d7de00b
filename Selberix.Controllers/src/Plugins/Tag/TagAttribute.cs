/*
 * Runs tag plugins around the action by Action value. Select and Hit run before the action, while
 * Delete and Insert run after it, so they see what the action left in the context. Other Action
 * values do nothing.
 */
using System;
using System.Collections;
using Ralvinex.View.Plugins;

namespace Selberix.Controllers.Plugins.Tag
{
    /// <summary>
    /// 标签插件：按Action读取或计数标签；新增与删除在动作之后进行，记录未改动（my_state为不大于0的数）时不新增
    /// </summary>
    [Serializable]
    public class TagAttribute : AfterwardCommonAttribute
    {
        public ActionType Action { get; set; }

        public override void Beforehand(IDictionary myContext)
        {
            switch (Action)
            {
                case ActionType.Select: new TagSelectPlugin().Proceed(myContext); break;
                case ActionType.Hit: new TagHitPlugin().Proceed(myContext); break;
            }
        }

        public override void Afterward(IDictionary myContext)
        {
            // Only an int my_state of 0 or less skips the insert. A value of 3, null, or a non-int
            // such as a string still inserts tags.
            if (Action == ActionType.Delete)
                new TagDeletePlugin().Proceed(myContext);
            else if (Action == ActionType.Insert && !(myContext["my_state"] is int && (int)myContext["my_state"] <= 0))
                new TagInsertPlugin().Proceed(myContext);
        }
    }
}
