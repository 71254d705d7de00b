-- 模块记录限制：字段（FieldName）与值（LimitValue）以Operator比较；选择加入时ID由数据库生成
create table Admin_LimitRecords(
  ID nvarchar(36) primary key default (lower(hex(randomblob(16)))),
  ModuleID nvarchar(36),
  RecordName nvarchar(100),
  FieldName nvarchar(100),
  Operator nvarchar(20),
  LimitValue nvarchar(1000),
  Sort int default 0,
  CreateTime datetime default (datetime('now', 'localtime'))
);
