-- 模块组
create table Admin_ModuleGroup(
  ID nvarchar(36) primary key,
  GroupName nvarchar(100),
  Sort int default 0,
  CreateTime datetime default (datetime('now', 'localtime'))
);
