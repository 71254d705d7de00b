-- 模块标签：ModuleID为所属模块
create table Admin_Tags(
  ID nvarchar(36) primary key,
  ModuleID nvarchar(36),
  TagName nvarchar(100),
  Sort int default 0,
  CreateTime datetime default (datetime('now', 'localtime'))
);
