-- 模块列表字段（取自模块表单字段FormFieldID）；选择加入时ID由数据库生成
create table Admin_ListFields(
  ID nvarchar(36) primary key default (lower(hex(randomblob(16)))),
  ModuleID nvarchar(36),
  FormFieldID nvarchar(36),
  FieldName nvarchar(100),
  FieldTitle nvarchar(100),
  Width int,
  Sort int default 0,
  CreateTime datetime default (datetime('now', 'localtime'))
);
