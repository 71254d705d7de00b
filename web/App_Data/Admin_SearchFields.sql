-- 模块搜索字段：表（TableName）的字段以Operator（=、like…）查询；选择加入时ID由数据库生成
create table Admin_SearchFields(
  ID nvarchar(36) primary key default (lower(hex(randomblob(16)))),
  ModuleID nvarchar(36),
  FormFieldID nvarchar(36),
  TableName nvarchar(100),
  FieldName nvarchar(100),
  FieldTitle nvarchar(100),
  Operator nvarchar(20),
  Sort int default 0,
  CreateTime datetime default (datetime('now', 'localtime'))
);
