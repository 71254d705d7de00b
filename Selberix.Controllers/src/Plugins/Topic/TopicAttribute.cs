/*
 * Runs topic plugins on both sides of the action by Action value. Select and Insert run
 * beforehand, so a topic is created before the action body runs. Update and Delete run afterward,
 * once the body completes. Any other Action value runs nothing in either phase.
 */
using System;
using System.Collections;
using Ralvinex.View.Plugins;

namespace Selberix.Controllers.Plugins.Topic
{
    /// <summary>
    /// 专题插件：按Action读取或新增专题；修改与删除在动作之后进行
    /// </summary>
    [Serializable]
    public class TopicAttribute : AfterwardCommonAttribute
    {
        public ActionType Action { get; set; }

        public override void Beforehand(IDictionary myContext)
        {
            switch (Action)
            {
                case ActionType.Select: new TopicDetailPlugin().Proceed(myContext); break;
                case ActionType.Insert: new TopicInsertPlugin().Proceed(myContext); break;
            }
        }

        public override void Afterward(IDictionary myContext)
        {
            switch (Action)
            {
                case ActionType.Update: new TopicUpdatePlugin().Proceed(myContext); break;
                case ActionType.Delete: new TopicDeletePlugin().Proceed(myContext); break;
            }
        }
    }
}
