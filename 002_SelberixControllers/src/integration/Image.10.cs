using System;
using System.Collections;

using Ralvinex;
using Ralvinex.DALService;
using Ralvinex.DALService.FullAccess;
using Ralvinex.DALService.Like;
using Ralvinex.DALService.Map;
using Ralvinex.DALService.Sql;
using Ralvinex.View;

using Selberix.Services;
using Selberix.Services.Base;

using M = Ralvinex.DALService.Map.Map;

namespace Selberix.Controllers.integration
{
	/// <summary>
	///默认控制器类
	///</summary>
    public partial class Image: Abstract.ControllerProperty
    {
		/// <summary>
		///默认映射函数
		///</summary>
		[Plugins.PostType]// 类型设置，只读
		public static M Mapping
		{
			//服务
	         get
             {
                return ImageService.Mapping;
             }
		}
		
		[Plugins.PostType]// 类型设置，管理列表
		public static string ManageList(IDictionary myContext)
		{
		    //调用基类
            return GeneralManageList(myContext, "Jobmate.Image");
		}
		
		
		
		
		[Plugins.PostType]// 类型设置，添加页面
        public static string New(IDictionary myContext)
		{
            //调用基类
            return GeneralNew(myContext, "Jobmate.Image");
		}
		
		[Plugins.PostType]// 类型设置，	添加Action
		public static string NewAction(IDictionary myContext)
		{
            //调用基类
            return GeneralNewAction(myContext, "Jobmate.Image");
		}
		
		
		[Plugins.PostType]// 类型设置，被调用Action
		[Plugins.MyRoleCheck]
		[Ralvinex.View.Plugins.Get]
		[Ralvinex.View.Plugins.QueryData]
		[Ralvinex.View.Plugins.BreakRomoteURL]
		[Plugins.Image.ImageTargetPowerPlugin]
		public static string DeleteAction(IDictionary myContext)
		{
	        //调用基类
            return GeneralImageTargetPowerPluginDeleteAction(myContext, "Jobmate.Image");
		}



	    [Plugins.PostType]// 类型设置，被调用Action
		[Plugins.MyRoleCheck]
		[Ralvinex.View.Plugins.ImageUpload]
		[Plugins.UserLogger]
		public static string UploadPhotoAction(IDictionary myContext)
		{
            return GeneralUploadPhotoAction(myContext, "Jobmate.Image");
		}

        [Plugins.PostType]// 类型设置，被调用Action
        [Plugins.MyRoleCheck]
        [Ralvinex.View.Plugins.Uploader]
        [Ralvinex.View.Plugins.FileInsert]
        [Plugins.UserLogger]
        public static string UploadFileAction(IDictionary myContext)
        {
            return GeneralUploadFileAction(myContext, "Jobmate.Image");
        }

        [Plugins.PostType]// 类型设置，添加页面
        [Plugins.MyRoleCheck]
        [Plugins.MyLogin]
        [Ralvinex.View.Plugins.FileMemory]
        [Ralvinex.View.Plugins.QueryData]
        public static string FileNewInBox(IDictionary myContext)
        {
            return GeneralNew(myContext, "Jobmate.Image");
        }

        [Plugins.PostType]// 类型设置，	添加Action
        [Plugins.MyRoleCheck]
        [Ralvinex.View.Plugins.BreakRomoteURL]
        public static string FileNewAction(IDictionary myContext)
        {
            //调用基类
            return GeneralNewAction(myContext, "Jobmate.Image");
        }


        [Plugins.PostType]// 类型设置，被调用Action
        public static string UploadImageAction(IDictionary myContext)
        {
            return GeneralUploadImageWithoutPowerCheckAction(myContext);
        }

	    [Plugins.PostType]// 类型设置，被调用Action
	    [Ralvinex.View.Plugins.QueryData]
		public static string GetImage(IDictionary myContext)
		{
            myContext["ResourceCode"] = WebFilePathService.Instance[(string)myContext["FilePath"]];

            IDictionaryHandle.Insert(myContext, "PrimaryKeyValue", ImageService.GetPrimaryKey(myContext));
            IDictionaryHandle.Insert(myContext, "Mode", "IDImage");

            string resourceID = ResourceService.GetImageResource(myContext);
		    if (!string.IsNullOrEmpty(resourceID))
		    {
                myContext["ResourceID"] = resourceID;
                DataGetFile.ReturnFile(myContext);
		    }
            throw new Exception("Resource Error");
		}


        //相册控制器块
        [Plugins.PostType]// 类型设置，添加页面
        [Plugins.MyLogin]
        [Plugins.MyRoleCheck]
        [Ralvinex.View.Plugins.FileMemory]
        [Ralvinex.View.Plugins.QueryData]
        [Plugins.Class.CommonClassTreePlugin]
        public static string AlbumNew(IDictionary myContext)
        {
            //调用基类
            return GeneralNew(myContext, "Jobmate.ImageAlbum");
        }

        [Plugins.PostType]// 类型设置，	添加Action
        [Ralvinex.View.Plugins.Insert]
        [Ralvinex.View.Plugins.LongID]
        [Ralvinex.View.Plugins.FormData]
        [Ralvinex.View.Plugins.IP]
        [Ralvinex.View.Plugins.BreakRomoteURL]
        [Plugins.UserLogger]
        [Plugins.MyRoleCheck]
        public static string AlbumNewAction(IDictionary myContext)
        {
            //调用基类
            return GeneralNewAction(myContext, "Jobmate.ImageAlbum");
        }


        [Plugins.PostType]// 类型设置，	添加Action
        [Plugins.MyLogin]
        [Plugins.MyRoleCheck]
        [Ralvinex.View.Plugins.Select]
        [Ralvinex.View.Plugins.FileMemory]
        [Ralvinex.View.Plugins.QueryData]
        [Plugins.Class.CommonClassTreePlugin]
        public static string AlbumList(IDictionary myContext)
        {
            return GeneralManageListTableRight(myContext, "Jobmate.ImageAlbum");
        }

        //照片控制器块
        [Plugins.PostType]// 类型设置，	添加Action
        [Plugins.MyLogin]
        [Ralvinex.View.Plugins.Select]
        [Ralvinex.View.Plugins.QueryData]
        [Ralvinex.View.Plugins.Pagination]
        [Plugins.Class.CommonClassTreePlugin]
        public static string PhotoList(IDictionary myContext)
        {
            myContext["NotInit-Where"] = 1;
            myContext["NotInit-Sort"] = 1;
            return GeneralManageListTableRight(myContext, "Jobmate.Image");
        }

        [Plugins.PostType]// 类型设置，	添加Action
        [Plugins.MyRoleCheck]
        [Ralvinex.View.Plugins.Data]
        [Ralvinex.View.Plugins.IP]
        [Ralvinex.View.Plugins.Update]
        [Ralvinex.View.Plugins.BreakRomoteURL]
        [Plugins.UserLogger]
        public static string PhotoEditAction(IDictionary myContext)
        {
            return GeneralImageAction(myContext, EditAction);
        }

        [Plugins.PostType]// 类型设置，添加页面
        [Plugins.MyLogin]
        [Ralvinex.View.Plugins.PowerPoint]
        [Ralvinex.View.Plugins.QueryData]
        public static string MyPhoto(IDictionary myContext)
        {
            return GeneralEdit(myContext, "Jobmate.Image");
        }

        [Plugins.PostType]// 类型设置，	添加Action
        [Plugins.MyRoleCheck]
        [Ralvinex.View.Plugins.Get]
        [Ralvinex.View.Plugins.QueryData]
        [Ralvinex.View.Plugins.BreakRomoteURL]
        [Plugins.Image.ImageTargetPowerPlugin]
        public static string CommonDeleteAction(IDictionary myContext)
        {
            return GeneralDeleteOneTableAction(myContext, "Jobmate.Image");
        }

        [Plugins.PostType]// 类型设置，	添加Action
        [Plugins.MyRoleCheck]
        [Ralvinex.View.Plugins.Data]
        [Ralvinex.View.Plugins.Insert]
        public static string TargetChoosePhotoAction(IDictionary myContext)
        {
            return GeneralChoose(myContext, EditAction);
        }

        [Plugins.PostType]// 类型设置，	添加Action
        [Plugins.MyRoleCheck]
        [Ralvinex.View.Plugins.Data]
        [Ralvinex.View.Plugins.IP]
        [Ralvinex.View.Plugins.Update]
        [Ralvinex.View.Plugins.BreakRomoteURL]
        [Plugins.UserLogger]
        public static string TargetPhotoEditAction(IDictionary myContext)
        {
            return GeneralImageAction(myContext, TargetEditAction);
        }

        [Plugins.PostType]// 类型设置，	添加Action
        [Plugins.MyRoleCheck]
        [Ralvinex.View.Plugins.Data]
        [Ralvinex.View.Plugins.IP]
        [Ralvinex.View.Plugins.Delete]
        [Ralvinex.View.Plugins.BreakRomoteURL]
        [Plugins.UserLogger]
        public static string TargetDeleteAction(IDictionary myContext)
        {
            return GeneralImageTargetPowerPluginDeleteAction(myContext, "Jobmate.Image");
        }


        [Plugins.PostType]// 类型设置，	添加Action
        [Plugins.MyLogin]
        [Plugins.MyRoleCheck]
        [Ralvinex.View.Plugins.QueryData]
        [Ralvinex.View.Plugins.Select]
        [Ralvinex.View.Plugins.Pagination]
        public static string ChoosePhoto(IDictionary myContext)
        {
            myContext["Mode"] = "ChoosePhoto";
            return GeneralAlbumPhotoList(myContext, AlbumPhotoList);
        }

        [Plugins.PostType]// 类型设置，	添加Action
        [Plugins.MyLogin]
        [Plugins.MyRoleCheck]
        [Ralvinex.View.Plugins.Select]
        [Ralvinex.View.Plugins.FileMemory]
        [Ralvinex.View.Plugins.QueryData]
        [Plugins.Class.CommonClassTreePlugin]
        public static string ChooseAlbum(IDictionary myContext)
        {
            return GeneralManageListLeft(myContext, AlbumPhotoList, 1);
        }

        [Plugins.PostType]// 类型设置，	添加Action
        public static string ChooseAlbum1(IDictionary myContext)
        {
            return GeneralManageListLeft(myContext, ChoosePhoto);
        }

        [Plugins.PostType]// 类型设置，	添加Action
        public static string ChoosePhoto1(IDictionary myContext)
        {
            myContext["Mode"] = "ChoosePhoto";
            return GeneralAlbumPhotoList(myContext, AlbumPhotoList1);
        }

        [Plugins.PostType]// 类型设置，添加页面
        [Plugins.MyLogin]
        [Plugins.MyRoleCheck]
        [Ralvinex.View.Plugins.FileMemory]
        [Ralvinex.View.Plugins.QueryData]
        [Plugins.Class.CommonClassTreePlugin]
        public static string AlbumNewInBox(IDictionary myContext)
        {
            myContext["NotInit-Insert"] = 1;
            return GeneralManageChooseInBox(myContext, "Jobmate.ImageAlbum");
        }

        [Plugins.PostType]// 类型设置，	添加Action
        public static string TargetPhoto(IDictionary myContext)
        {
            return GeneralConnectTwoTableDataByType(myContext);
        }


        [Plugins.PostType]// 类型设置，	添加Action
        public static string ReadyPhoto(IDictionary myContext)
        {
            return GeneralReady(myContext, TargetChoosePhoto);
        }

        [Plugins.PostType]// 类型设置，	添加Action
        public static string ReadyPhoto1(IDictionary myContext)
        {
            return GeneralReady(myContext, TargetPhotoEdit);
        }

    }
}

namespace Selberix.Controllers.Plugins.Image
{
    [System.Serializable]
    public class ImageTargetPowerPlugin : Ralvinex.View.Plugins.BeforehandCommonAttribute
    {
        public override void Beforehand(System.Collections.IDictionary myContext)
        {
            M map = M.GetMap("Jobmate.Images");
            IDictionary result = map.Get("Image", myContext);
            if (Convert.ToInt32(result["total"]) == 0)
            {
                RedirectHandle.Backward();
            }
        }
    }
}

namespace Selberix.Controllers.Plugins
{
    [System.Serializable]
    public class SignInAttribute : MyLoginAttribute
    {
        private string onSucceedUrl = "~/integration/user/My.aspx";

        public string OnSucceedUrl
        {
            get { return onSucceedUrl; }
            set { onSucceedUrl = value; }
        }

        public override void Beforehand(System.Collections.IDictionary myContext)
        {
            base.Beforehand(myContext);
            bool skipRedirect = myContext.Contains("from");
            if (!skipRedirect)
            {
                skipRedirect = string.IsNullOrEmpty(System.Web.HttpContext.Current.User.Identity.Name);
                // the user has sigined successlly,
                if (!skipRedirect)
                {
                    RedirectHandle.RedirectUrl(OnSucceedUrl);
                }
            }
        }
    }
}
