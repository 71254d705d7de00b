using System;
using System.Collections;
using Ralvinex.View.Plugins;

namespace Selberix.Controllers.Plugins.Tag
{
    /// <summary>
    /// 标签插件：按Action新增、读取或计数标签；删除在动作之后进行
    /// </summary>
    [Serializable]
    public class TagAttribute : AfterwardCommonAttribute
    {
        public ActionType Action { get; set; }

        public override void Beforehand(IDictionary myContext)
        {
            switch (Action)
            {
                case ActionType.Insert: new TagInsertPlugin().Proceed(myContext); break;
                case ActionType.Select: new TagSelectPlugin().Proceed(myContext); break;
                case ActionType.Hit: new TagHitPlugin().Proceed(myContext); break;
            }
        }

        public override void Afterward(IDictionary myContext)
        {
            if (Action == ActionType.Delete)
                new TagDeletePlugin().Proceed(myContext);
        }
    }
}
