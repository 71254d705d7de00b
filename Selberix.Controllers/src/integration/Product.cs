/*
 * Exposes product actions on top of ControllerProperty. Each method receives the request context
 * as an IDictionary, and most pass it straight to the base method of the same name, so the real
 * behaviour lives in the base class and in the plugin attributes stacked on each action. A few
 * bodies do no work of their own and only read an entry from the context: the two JSON getters,
 * EditAction, CommonNewAction_ and AdvanceSearch. They therefore rely on that entry being filled
 * before the body runs. Actions come as a page method plus a matching Action method, and the
 * Common and underscore-suffixed groups repeat that pattern.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using Ralvinex.Core;
using Ralvinex.View;

namespace Selberix.Controllers.integration
{
    /// <summary>
    /// Product 的摘要说明
    /// </summary>
    public class Product : Abstract.ControllerProperty
    {

        /// <summary>
        /// A fixed name returned to the base class. The LikePlugin keys on Edit share this prefix
        /// ("Zenrilia.Products.update"), so changing one without the other leaves them out of step.
        /// </summary>
        public override string Mapping
        {
            get
            {
                return "Zenrilia.Products";
            }
        }


        [Selberix.Controllers.Plugins.PostType(Value = PostType.Json)]
        [Ralvinex.View.Plugins.Select(Key = "Products")]
        [Ralvinex.View.Plugins.QueryData(Key = "manageProducts")]
        public virtual string GetListToJson(IDictionary context)
        {
            // Reads the entry under "Products", the same key the Select attribute names. The cast
            // throws InvalidCastException if the entry holds any other type, while a missing entry
            // passes the cast as null and reaches ConvertJson unchecked.
            return StringFactory.ConvertJson((IList<IDictionary>)context["Products"]);
        }

        [Selberix.Controllers.Plugins.PostType(Value = PostType.Json)]
        [Ralvinex.View.Plugins.Select(Key = "Cate")]
        [Ralvinex.View.Plugins.QueryData(Key = "manageCate")]
        public virtual string GetCateToJson(IDictionary context)
        {
            // Works like GetListToJson but is keyed on "Cate", the key named by the Select
            // attribute above it. The same cast rules apply: a wrong type throws and a missing
            // entry arrives as null.
            return StringFactory.ConvertJson((IList<IDictionary>)context["Cate"]);
        }



        #region 列表页
        [Selberix.Controllers.Plugins.PostType(Value = PostType.Json)]
        [Selberix.Controllers.Plugins.Class.ClassTreePlugin]
        public virtual IDictionary ManageList(IDictionary context)
        {
            return base.ManageList(context);
        }

        #endregion
        #region 新建页
        /// <summary>
        /// 新建页
        /// </summary>
        [Selberix.Controllers.Plugins.PostType(Value = PostType.Json)]
        [Selberix.Controllers.Plugins.Class.ClassTreePlugin]
        public virtual IDictionary New(IDictionary context)
        {
            return base.New(context);
        }
        /// <summary>
        /// NewAction and NewLongAction carry identical attributes and differ only in which base
        /// method they call, so a plugin change meant for both has to be made on each.
        /// </summary>
        [Selberix.Controllers.Plugins.PostType(Ralvinex.View.PostType.Json)]
        [Ralvinex.View.Plugins.Filter]
        [Selberix.Controllers.Plugins.Tag.TagInsertPlugin]
        public virtual Object NewAction(IDictionary context)
        {
            return base.NewAction(context);
        }

        [Selberix.Controllers.Plugins.PostType(Ralvinex.View.PostType.Json)]
        [Ralvinex.View.Plugins.Filter]
        [Selberix.Controllers.Plugins.Tag.TagInsertPlugin]
        public virtual Object NewLongAction(IDictionary context)
        {
            return base.NewLongAction(context);
        }



        #endregion

        #region 修改页

        /// <summary>
        /// Edit carries the most plugins of the page methods. Its two LikePlugin entries differ
        /// only in their Key suffix, update and detail.
        /// </summary>
        [Selberix.Controllers.Plugins.PostType(Value = PostType.Json)]
        [Selberix.Controllers.Plugins.Image.ImageSelectPlugin]
        [Selberix.Controllers.Plugins.Info.LikePlugin(Key = "Zenrilia.Products.update")]
        [Selberix.Controllers.Plugins.Info.LikePlugin(Key = "Zenrilia.Products.detail")]
        [Selberix.Controllers.Plugins.Tag.TagSelectPlugin(Key = "detail")]
        [Selberix.Controllers.Plugins.Class.ClassTreePlugin]
        public virtual IDictionary Edit(IDictionary context)
        {
            return base.Edit(context);
        }





        /// <summary>
        /// Among the create and edit actions only this one carries MyRoleCheck. Roles is given as
        /// the string "'admin'", including the inner single quotes.
        /// </summary>
        [Selberix.Controllers.Plugins.PostType(Ralvinex.View.PostType.Json)]
        [Selberix.Controllers.Plugins.MyRoleCheck(Roles = "'admin'")]
        [Ralvinex.View.Plugins.Update]
        [Ralvinex.View.Plugins.FormData]
        [Selberix.Controllers.Plugins.Image.ImageInsertPlugin]
        [Selberix.Controllers.Plugins.Tag.TagInsertPlugin]
        [Selberix.Controllers.Plugins.UserLogger(Description = "编辑产品")]
        [Ralvinex.View.Plugins.SaveRemoteImage(Base = "Products/Content", Key = "@Content", Width = 500)]
        [Ralvinex.View.Plugins.BreakRomoteURL(Key = "@BigImage", Base = "Products/BigImage")]
        public virtual object EditAction(IDictionary context)
        {
            // The body performs no update itself and returns whatever sits under "my_state". For
            // Hashtable and the standard dictionaries a missing key yields null, so the caller
            // gets null when nothing wrote that entry.
            return context["my_state"];
        }


        #endregion







        /// <summary>
        /// 删除
        /// </summary>
        [Selberix.Controllers.Plugins.PostType(Value = PostType.Json)]

        public virtual object DeleteAction(IDictionary context)
        {
            return base.DeleteAction(context);
        }

        /// <summary>
        /// 操作动作
        /// </summary>
        [Selberix.Controllers.Plugins.PostType(Value = PostType.Json)]
        public virtual object OperatorAction(IDictionary context)
        {
            return base.OperatorAction(context);
        }
        /// <summary>
        /// 产品首页大图上传
        /// </summary>
        [Selberix.Controllers.Plugins.PostType(Value = PostType.Json)]
        [Selberix.Controllers.Plugins.MyRoleCheck]//UploadImageWidthAction的插件
        [Selberix.Controllers.Plugins.UserLogger]
        public virtual object UploadProductBigImageAction(IDictionary context)
        {
            // Passes 500 as the width, the same value the SaveRemoteImage attribute on EditAction
            // uses for content images. The small-image action below differs only in that argument.
            return this.UploadImageWidthAction(context, 500);
        }
        /// <summary>
        /// 上传产品小型
        /// </summary>
        [Selberix.Controllers.Plugins.PostType(Value = PostType.Json)]
        [Selberix.Controllers.Plugins.MyRoleCheck]//UploadImageWidthAction的插件
        [Selberix.Controllers.Plugins.UserLogger]
        public virtual object UploadProductSmallImageAction(IDictionary context)
        {
            // Identical to the big-image upload except for the width argument, 100 instead of 500,
            // so both go through the same UploadImageWidthAction path.
            return this.UploadImageWidthAction(context, 100);
        }




        /// <summary>
        /// Detail gathers the widest plugin set in the class: Post, Commend, Image and Viewer
        /// pagination plugins, plus the topic detail, tag and visitor plugins.
        /// </summary>
        [Selberix.Controllers.Plugins.PostType(Value = PostType.Json)]
        [Selberix.Controllers.Plugins.Post.PostPaginationPlugin]
        [Selberix.Controllers.Plugins.Topic.TopicDetailPlugin]
        [Selberix.Controllers.Plugins.Commend.CommendPaginationPlugin]
        [Selberix.Controllers.Plugins.Image.ImagePaginationPlugin]
        [Selberix.Controllers.Plugins.Tag.TagSelectPlugin(Key = "detail")]
        [Selberix.Controllers.Plugins.Viewer.ViewerVistorPlugin]
        [Selberix.Controllers.Plugins.Viewer.ViewerPaginationPlugin]
        public virtual IDictionary Detail(IDictionary context)
        {
            return base.Detail(context);
        }

        [Selberix.Controllers.Plugins.PostType(Value = PostType.Json)]
        [Selberix.Controllers.Plugins.Class.ClassTreePlugin]
        public virtual IDictionary CommonNew(IDictionary context)
        {
            return base.CommonNew(context);
        }

        /// <summary>
        /// 新建评论
        /// </summary>
        [Selberix.Controllers.Plugins.PostType(Ralvinex.View.PostType.Json)]
        [Ralvinex.View.Plugins.Filter]
        [Ralvinex.View.Plugins.HasSession]
        public virtual object CommonNewAction(IDictionary context)
        {
            return base.CommonNewAction(context);
        }

        /// <summary>
        /// 评论编辑页编辑
        /// </summary>
        [Selberix.Controllers.Plugins.PostType(Value = PostType.Json)]
        [Selberix.Controllers.Plugins.Class.ClassTreePlugin]
        public virtual IDictionary CommonEdit(IDictionary context)
        {
            return base.CommonEdit(context);
        }
        /// <summary>
        /// 评论编辑操作
        /// </summary>
        [Selberix.Controllers.Plugins.PostType(Value = PostType.Json)]
        [Ralvinex.View.Plugins.Filter]
        public virtual object CommonEditAction(IDictionary context)
        {
            return base.CommonEditAction(context);
        }
        /// <summary>
        /// 删除评论
        /// </summary>
        [Selberix.Controllers.Plugins.PostType(Ralvinex.View.PostType.Json)]
        public virtual object CommonDeleteAction(IDictionary context)
        {
            return base.CommonDeleteAction(context);
        }
        [Selberix.Controllers.Plugins.PostType(Value = PostType.Json)]
        [Selberix.Controllers.Plugins.Class.ClassTreePlugin]
        public virtual IDictionary CommonManageList(IDictionary context)
        {
            return base.CommonManageList(context);
        }

        /// <summary>
        /// Carries the same attributes as CommonNew but delegates to a separate base method,
        /// CommonNew_, so the two can diverge in the base class.
        /// </summary>
        [Selberix.Controllers.Plugins.PostType(Value = PostType.Json)]
        [Selberix.Controllers.Plugins.Class.ClassTreePlugin]
        public virtual IDictionary CommonNew_(IDictionary context)
        {
            return base.CommonNew_(context);
        }

        /// <summary>
        /// 新建评论
        /// </summary>
        [Selberix.Controllers.Plugins.PostType(Ralvinex.View.PostType.Json)]
        [Ralvinex.View.Plugins.FormData]
        [Ralvinex.View.Plugins.Insert]
        [Ralvinex.View.Plugins.BreakRomoteURL(Key = "CommendImage", Base = "Product/Commend")]
        [Ralvinex.View.Plugins.SelectApp(Function = "ZenriliaCountManager.AddTopicComment", Parameters = "@transactionID,@ItemID,@userID", Setionkey = "my_transactionID")]
        [Ralvinex.View.Plugins.GUID]
        [Ralvinex.View.Plugins.IP]
        [Ralvinex.View.Plugins.HasSession]
        public virtual object CommonNewAction_(IDictionary context)
        {
            // Like EditAction, this only returns the "my_state" entry from the context. The
            // SelectApp attribute names "my_transactionID" as its Setionkey and lists
            // @transactionID, @ItemID and @userID as parameters.
            return context["my_state"];
        }


        [Selberix.Controllers.Plugins.PostType(Value = PostType.Json)]
        [Selberix.Controllers.Plugins.Image.ImagePaginationPlugin]
        [Selberix.Controllers.Plugins.Tag.TagSelectPlugin(Key = "detail")]
        [Selberix.Controllers.Plugins.Viewer.ViewerVistorPlugin]
        public virtual IDictionary CommonDetail_(IDictionary context)
        {
            return base.CommonDetail_(context);
        }

        /// <summary>
        /// Unlike CommonManageList, this variant carries no ClassTreePlugin, only PostType.
        /// </summary>
        [Selberix.Controllers.Plugins.PostType(Value = PostType.Json)]
        public virtual IDictionary CommonManageList_(IDictionary context)
        {
            return base.CommonManageList_(context);
        }
        /// <summary>
        /// 高级搜索
        /// </summary>
        [Selberix.Controllers.Plugins.PostType(Value = PostType.Json)]
        [Selberix.Controllers.Plugins.MyLogin]
        [Ralvinex.View.Plugins.QueryData(AppendToModel = false)]
        public virtual IDictionary AdvanceSearch(IDictionary context) {
            // Hands the incoming context back unchanged as the result. The body adds nothing; only
            // the MyLogin and QueryData attributes, with AppendToModel = false, are applied to
            // this action.
            return context;
        }
    }
}
