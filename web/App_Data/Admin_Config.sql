-- 自定义字段：按类别（ClassID）、应用程序（AppID）或用户（UserID）；Type为1时生成控件
create table Admin_Config(
  ID nvarchar(36) primary key,
  ClassID nvarchar(36),
  PropertyName nvarchar(100),
  FieldName nvarchar(100),
  DefaultValue nvarchar(1000),
  Type int default 0,
  PostType int default 0,
  AppID int,
  UserID nvarchar(36),
  Sort int default 0
);
