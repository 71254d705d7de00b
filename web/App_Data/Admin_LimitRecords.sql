-- 模块的限制字段：ModuleID为所属模块
create table Admin_LimitRecords(
  ID nvarchar(36) primary key,
  ModuleID nvarchar(36),
  FieldName nvarchar(100),
  Sort int default 0
);
