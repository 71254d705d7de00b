-- 模块排序项：字段（FieldName）按OrderWay（asc/desc）排序；选择加入时ID由数据库生成
create table Admin_OrderRecords(
  ID nvarchar(36) primary key default (lower(hex(randomblob(16)))),
  ModuleID nvarchar(36),
  RecordName nvarchar(100),
  FieldName nvarchar(100),
  OrderWay nvarchar(4),
  Sort int default 0,
  CreateTime datetime default (datetime('now', 'localtime'))
);
