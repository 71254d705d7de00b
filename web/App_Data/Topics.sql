-- 专题：TargetID为所属的记录，UserID为建立者，IsCommend为推荐标记
create table Topics(
  ID nvarchar(36) primary key,
  TargetID nvarchar(36),
  Title nvarchar(200),
  Content nvarchar(4000),
  UserID nvarchar(36),
  IsCommend int default 0,
  CreateTime datetime default (datetime('now', 'localtime'))
);
