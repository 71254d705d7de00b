-- 模块：GroupID为模块组，ModuleURL为入口地址，Roles为可用的角色（逗号分隔）
create table Admin_Module(
  ID nvarchar(36) primary key,
  GroupID nvarchar(36),
  ModuleName nvarchar(100),
  ModuleURL nvarchar(200),
  Roles nvarchar(1000),
  Sort int default 0,
  CreateTime datetime default (datetime('now', 'localtime'))
);
