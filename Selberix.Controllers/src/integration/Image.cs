namespace Selberix.Controllers.integration
{
	#region Imports
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Web;
	using Ralvinex.Core;
	using Ralvinex.View.Plugins;
    using Selberix.Controllers;

	#endregion

	/// <summary>
	/// Represents an Image.
	/// </summary>
    public partial class Image : Selberix.Controllers.Abstract.ControllerProperty
	{
		#region Properties

		#endregion

		/// <summary>
		/// Get the Mapping.
        /// 图片的关系映射。
		/// </summary>
		[Plugins.PostType]// 类型设置，只读
		public override string Mapping
		{
			get
			{
                return "Jobmate.Images";
			}
		}
        /// <summary>
        /// 管理列表。
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        [Plugins.PostType]// 类型设置，管理列表
        public virtual IDictionary ManageList(IDictionary context)
        {
            return base.ManageList(context);
        }

        [Plugins.PostType]// 类型设置，添加页面
        public virtual IDictionary New(IDictionary context)
        {
            return base.New(context);
        }
		/// <summary>
		/// New: Create a record.
		/// </summary>
		/// <remarks>you can override this function, Modify it.
		/// </remarks>
		#region INDQUERY
		[Plugins.PostType]// 类型设置，	添加Action
		public virtual object NewAction(IDictionary context)
		{
             
			return NewLongAction(context);
		}
		#endregion

		/// <summary>
		/// Delete a record.
		/// </summary>
		/// <remarks>you can override this function, Modify it.
        /// 删除图片记录，并删除对应的图片文件。
		/// </remarks>
		#region INDQUERY
		[Plugins.PostType]// 类型设置，被调用Action
		[Plugins.MyRoleCheck]
		[Ralvinex.View.Plugins.Get]
		[Ralvinex.View.Plugins.QueryData]
		[Ralvinex.View.Plugins.BreakRomoteURL]
		[Plugins.Image.ImageTargetPowerPlugin]
		public virtual object DeleteAction(IDictionary context)
		{
            IDictionary image = (IDictionary)context["Images"];
            string imageUrl = String.Concat(image["ImageURL"], String.Empty);

            if (!string.IsNullOrEmpty(imageUrl))
            {
                DeleteAttribute delete = new DeleteAttribute();
                delete.Key = Mapping;
                delete.StatementID = "Images";
                delete.Beforehand(context);

                var deletedRows = context["my_state"];

                if (Convert.ToInt32(deletedRows) > 0)
                {
                    FileDeleteAttribute fileDelete = new FileDeleteAttribute();
                    fileDelete.DeleteFilePath = imageUrl;
                    fileDelete.Beforehand(context);
                }

                return deletedRows;
            }
		
			return 0;
		}
		#endregion

        /// <summary>
        /// Upload a photo.
        /// </summary>
        /// <remarks>you can override this function, Modify it.
        /// 上传图片到服务器上.
        /// </remarks>
        #region INDQUERY
        [Plugins.PostType]// 类型设置，被调用Action
        [Plugins.MyRoleCheck]
        [Ralvinex.View.Plugins.ImageUpload]
        [Plugins.UserLogger]
        public virtual object UploadPhotoAction(IDictionary context)
        {
            context["ImageURL"] = context["my_state"];
            context["ID"] = StringFactory.GetLongID();
            context["PostType"] = 0;

            InsertAttribute insert = new InsertAttribute();
            insert.Key = "Jobmate.Images.Images";
            insert.Beforehand(context);

            return context["my_state"];
        }
        #endregion
	}
}
