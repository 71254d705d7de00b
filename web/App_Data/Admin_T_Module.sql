-- 企业站点的模块：ModuleKey为页面取数据与显示所用的名称，Location为位置（top、left、middle、right）
create table Admin_T_Module(
  ID nvarchar(36) primary key,
  ModuleName nvarchar(100),
  ModuleKey nvarchar(50),
  Location nvarchar(20),
  Image nvarchar(300),
  Sort int default 0,
  CreateTime datetime default (datetime('now', 'localtime'))
);
