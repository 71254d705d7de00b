-- 模块动作：ModuleID为所属模块，ClassID为类别，ActionURL为动作地址；ID未给出时由数据库生成（选择器新增不带GUID）
create table Admin_Actions(
  ID nvarchar(36) primary key default (lower(hex(randomblob(16)))),
  ModuleID nvarchar(36),
  ClassID nvarchar(36),
  ActionName nvarchar(100),
  ActionURL nvarchar(200),
  Sort int default 0,
  CreateTime datetime default (datetime('now', 'localtime'))
);
