-- 导航：指向类别（ClassID）或地址（Url）
create table Admin_Nav(
  ID nvarchar(36) primary key,
  NavName nvarchar(100),
  ClassID nvarchar(36),
  Url nvarchar(500),
  IsShow bit default 1,
  Sort int default 0,
  CreateTime datetime default (datetime('now', 'localtime'))
);
