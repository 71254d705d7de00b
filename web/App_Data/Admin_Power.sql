-- 权限：PowerType为0时为管理权限，为1时为会员权限；OrgID为所属组织（应用程序）；ID未给出时由数据库生成（会员权限新增不带GUID）
create table Admin_Power(
  ID nvarchar(36) primary key default (lower(hex(randomblob(16)))),
  PowerName nvarchar(100),
  PowerType int default 0,
  OrgID int,
  Sort int default 0,
  CreateTime datetime default (datetime('now', 'localtime'))
);
