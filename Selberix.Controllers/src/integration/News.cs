/*
 * A controller that subclasses ControllerProperty and is registered under a fixed mapping string.
 * Each public method takes the request context as an IDictionary. Almost every method passes that
 * context to the base-class method of the same name and returns its result. The attributes on each
 * method hold its settings, such as the "url" parameter rules, redirect targets, page size and
 * plugin actions. The exceptions are TagView and SubjectList, which return the context untouched,
 * and CommonNewLongAction, which calls a differently named method.
 */
using Selberix.Controllers.Abstract;
using Selberix.Controllers.Plugins;
using Selberix.Controllers.Plugins.Class;
using Selberix.Controllers.Plugins.Commend;
using Selberix.Controllers.Plugins.Post;
using Selberix.Controllers.Plugins.Tag;
using Selberix.Controllers.Plugins.Topic;
using Selberix.Controllers.Plugins.Viewer;
using Ralvinex.DALService;
using Ralvinex.View.Plugins;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Web;
namespace Selberix.Controllers.integration
{
  /// <summary>
  /// 媒体/集成
  /// </summary>
  public class News : ControllerProperty
  {
    /// <summary>
    /// Empty body, so construction does nothing beyond the implicit call to ControllerProperty's
    /// parameterless constructor.
    /// </summary>
    [PostType]
    public News()
    {
    }

    /// <summary>
    /// 映射名称
    /// </summary>
    [PostType]
    public override string Mapping
    {
      // Every read returns the same constant, so all instances of this class share one mapping
      // name.
      get { return "Jobmate.News"; }
    }

    /// <summary>
    /// 管理列表
    /// </summary>
    /// <param name="context"></param>
    /// <returns></returns>
    [Class(Action = ActionType.Insert, Type = ClassType.Tree), PostType]
    public virtual IDictionary ManageList(IDictionary context)
    {
      // The base result is discarded and the caller gets back the same dictionary it passed in,
      // with whatever entries base.ManageList wrote into it; a different object returned by the
      // base would be lost here.
      base.ManageList(context);
      return context;
    }

    /// <summary>
    /// 添加
    /// </summary>
    /// <param name="context"></param>
    /// <returns></returns>
    [Class(Action = ActionType.Insert, Type = ClassType.Tree), PostType]
    public virtual IDictionary New(IDictionary context)
    {
      return base.New(context);
    }

    /// <summary>
    /// 图片上传操作
    /// </summary>
    /// <param name="context"></param>
    /// <returns></returns>
    [PostType]
    public virtual object UploadImageAction(IDictionary context)
    {
      return base.UploadImageAction(context);
    }

    /// <summary>
    /// The Filter checks the "url" parameter as a string, defaulting to SiteUrls.Update and
    /// redirecting to SiteUrls.Edit with the invalid-URL message; the long variant below swaps
    /// these for UpdateLong and NewLong.
    /// </summary>
    [Filter(Param = "url", ParamType = typeof(string), DefaultValue = SiteUrls.Update, RedirectURL = SiteUrls.Edit, Message = BaseController.Message_Invalid_UrlParam), Tag(Action = ActionType.Insert), PostType]
    public virtual object NewAction(IDictionary context)
    {
      return base.NewAction(context);
    }

    [Filter(Param = "url", ParamType = typeof(string), DefaultValue = SiteUrls.UpdateLong, RedirectURL = SiteUrls.NewLong, Message = BaseController.Message_Invalid_UrlParam), Tag(Action = ActionType.Insert), PostType]
    public virtual object NewLongAction(IDictionary context)
    {
      return base.NewLongAction(context);
    }

    /// <summary>
    /// 编辑
    /// </summary>
    /// <param name="context"></param>
    /// <returns></returns>
    [Tag(Action = ActionType.Select), Class(Action = ActionType.Update, Type = ClassType.Tree), PostType]
    public virtual IDictionary Edit(IDictionary context)
    {
      return base.Edit(context);
    }

    /// <summary>
    /// Carries the same Filter settings and Tag Insert action as NewAction, so new and edit
    /// submissions share one URL default and redirect.
    /// </summary>
    [Filter(Param = "url", ParamType = typeof(string), DefaultValue = SiteUrls.Update, RedirectURL = SiteUrls.Edit, Message = BaseController.Message_Invalid_UrlParam), Tag(Action = ActionType.Insert), PostType]
    public virtual object EditAction(IDictionary context)
    {
      return base.EditAction(context);
    }

    /// <summary>
    /// The Tag attribute uses the Delete action here, matching the removal this method forwards to
    /// the base.
    /// </summary>
    [Tag(Action = ActionType.Delete), PostType]
    public virtual object DeleteAction(IDictionary context)
    {
      return base.DeleteAction(context);
    }

    /// <summary>
    /// Marked only with PostType; unlike the other actions it has no Filter or Tag settings.
    /// </summary>
    [PostType]
    public virtual object OperatorAction(IDictionary context)
    {
      return base.OperatorAction   (context);
    }

    /// <summary>
    /// 详细
    /// </summary>
    /// <param name="context"></param>
    /// <returns></returns>
    [Post(Action = ActionType.Pagination),Commend(Action = ActionType.Pagination),Topic(Action = ActionType.Select),Viewer(Action = ActionType.Pagination),Tag(Action=ActionType.Select), PostType]
    public virtual IDictionary Detail(IDictionary context)
    {
      // Five plugin attributes sit on this view: Post, Commend and Viewer with Pagination, and
      // Topic and Tag with Select.
      return base.Detail(context);
    }

    /// <summary>
    /// 标签内容列表
    /// </summary>
    /// <param name="context"></param>
    /// <returns></returns>
    [Pagination(PageSize = 20, RecordCount = 0, Param = "page", CountName = "commend_count"), QueryData(Param = "url", DataType = typeof(string)), Tag(Action = ActionType.Hit), PostType]
    public virtual IDictionary TagView(IDictionary context)
    {
      // Returns the context exactly as received; the method body adds nothing. Its attributes set
      // a page size of 20, read the page number from "page", store the count under
      // "commend_count", and read "url" as a string.
      return context;
    }
    

    /// <summary>
    /// 通用的管理列表
    /// </summary>
    /// <param name="context"></param>
    /// <returns></returns>
    [CommonClassTree(Action = ActionType.Insert), PostType]
    public virtual IDictionary CommonManageList(IDictionary context)
    {
      // Like ManageList, the base result is ignored and the caller's own dictionary is returned.
      base.CommonManageList(context);
      return context;
    }

    /// <summary>
    /// 通用新建方式
    /// </summary>
    /// <param name="context"></param>
    /// <returns></returns>
    [CommonClassTree(Action = ActionType.Insert), PostType]
    public virtual IDictionary CommonNew(IDictionary context)
    {
      return base.CommonNew(context);
    }

    /// <summary>
    /// 通用的新增的操作
    /// </summary>
    /// <param name="context"></param>
    /// <returns></returns>
    [Tag(Action = ActionType.Insert), Filter(Param = "url", ParamType = typeof(string), DefaultValue = SiteUrls.Update, RedirectURL = SiteUrls.CommonEdit, Message = BaseController.Message_Invalid_UrlParam), PostType]
    public virtual object CommonNewAction(IDictionary context)
    {
      return base.CommonNewAction(context);
    }

    /// <summary>
    /// Filter defaults to SiteUrls.UpdateLong and redirects to SiteUrls.CommonNewLong on an invalid
    /// "url".
    /// </summary>
    [Tag(Action = ActionType.Insert), Filter(Param = "url", ParamType = typeof(string), DefaultValue = SiteUrls.UpdateLong, RedirectURL = SiteUrls.CommonNewLong, Message = BaseController.Message_Invalid_UrlParam), PostType]
    public virtual object CommonNewLongAction(IDictionary context)
    {
      // Unlike its siblings, this does not call a base method of the same name; it forwards to
      // CommonNewLongNotSessionAction.
      return CommonNewLongNotSessionAction(context);
    }

    /// <summary>
    /// 通用的编辑的方式
    /// </summary>
    /// <param name="context"></param>
    /// <returns></returns>
    [CommonClassTree(Action = ActionType.Update),Tag(Action=ActionType.Select), PostType]
    public virtual IDictionary CommonEdit(IDictionary context)
    {
      return base.CommonEdit(context);
    }

    /// <summary>
    /// 通用的编辑操作
    /// </summary>
    /// <param name="context"></param>
    /// <returns></returns>
    [Tag(Action=ActionType.Insert),Filter(Param = "url", ParamType = typeof(string), DefaultValue = SiteUrls.Update, RedirectURL = SiteUrls.CommonEdit, Message = BaseController.Message_Invalid_UrlParam), PostType]
    public virtual object CommonEditAction(IDictionary context)
    {
      // Uses the same Filter values as CommonNewAction, defaulting to SiteUrls.Update and
      // redirecting to SiteUrls.CommonEdit.
      return base.CommonEditAction(context);
    }

    /// <summary>
    /// 通用的删除操作
    /// </summary>
    /// <param name="context"></param>
    /// <returns></returns>
    [Tag(Action=ActionType.Delete), PostType]
    public virtual object CommonDeleteAction(IDictionary context)
    {
      return base.CommonDeleteAction(context);
    }
    /// <summary>
    /// 通用管理列表
    /// </summary>
    /// <param name="context"></param>
    /// <returns></returns>
    [Class(Action=ActionType.Pagination),PostType]
    public virtual IDictionary CommonManageList_(IDictionary context)
    {
      // Unlike CommonManageList, this returns whatever the base method returns rather than the
      // incoming context, and it is tagged with Class Pagination instead of CommonClassTree.
      return base.CommonManageList_(context);
    }

    /// <summary>
    /// Adds MyLogin with Insert to the same pagination and "url" settings as TagView, plus a Class
    /// tree. The body returns the context unchanged.
    /// </summary>
    [MyLogin(Action = ActionType.Insert), Pagination(PageSize = 20, RecordCount = 0, Param = "page", CountName = "commend_count"), QueryData(Param = "url", DataType = typeof(string)), Class(Action = ActionType.Insert, Type = ClassType.Tree), PostType]
    public virtual IDictionary SubjectList(IDictionary context)
    {
      return context;
    }

    /// <summary>
    /// Viewer uses the VistorThisArticle action here, while Detail uses Pagination; Class and Tag
    /// are both Select.
    /// </summary>
    [Viewer(Action = ActionType.VistorThisArticle), Class(Action = ActionType.Select), Tag(Action = ActionType.Select), PostType]
    public virtual IDictionary CommonDetail_(IDictionary context)
    {
      return base.CommonDetail_(context);
    }
  }
}
