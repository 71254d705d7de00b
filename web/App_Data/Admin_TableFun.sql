-- 表格功能块：FunBlockName所用的表、字段列表（Fields）与主键
create table Admin_TableFun(
  ID nvarchar(36) primary key,
  FunBlockName nvarchar(100),
  TableName nvarchar(100),
  Fields nvarchar(1000),
  PrimaryKey nvarchar(100),
  Sort int default 0,
  CreateTime datetime default (datetime('now', 'localtime'))
);
