-- 模块表单字段；从共享字段选择加入（ChooseShareAction）时不带ID，由数据库生成
create table Admin_FormFields(
  ID nvarchar(36) primary key default (lower(hex(randomblob(16)))),
  ModuleID nvarchar(36),
  TableName nvarchar(100),
  FieldName nvarchar(100),
  FieldTitle nvarchar(100),
  ControlType nvarchar(50),
  DefaultValue nvarchar(1000),
  IsRequired bit default 0,
  Sort int default 0,
  CreateTime datetime default (datetime('now', 'localtime'))
);
