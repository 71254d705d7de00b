-- 应用程序（站点）；ParentID为上级站点
create table Admin_ApplicationSite(
  ID integer primary key,
  ParentID int default 0,
  SiteName nvarchar(100),
  WebName nvarchar(100),
  DatabaseName nvarchar(100),
  DatabaseBackupPath nvarchar(200),
  SavedFileDirectory nvarchar(200)
);
insert into Admin_ApplicationSite(ID, ParentID, SiteName, WebName, DatabaseName, DatabaseBackupPath, SavedFileDirectory)
values(1, 0, 'Back end', 'Back end', 'backend', '~/App_Data/backup', '~/upload/');
