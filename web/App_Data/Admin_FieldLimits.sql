-- 动态表单权限：模块（ModuleID）的表单字段（FieldName）对角色（Roles）只读或隐藏
create table Admin_FieldLimits(
  ID nvarchar(36) primary key,
  ModuleID nvarchar(36),
  FieldName nvarchar(100),
  Roles nvarchar(1000),
  IsReadOnly bit default 0,
  IsHidden bit default 0,
  Sort int default 0,
  CreateTime datetime default (datetime('now', 'localtime'))
);
