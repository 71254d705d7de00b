-- 话题：TargetID为所属记录，UserID为发布人
create table Topics(
  ID nvarchar(36) primary key,
  TargetID nvarchar(36),
  UserID nvarchar(36),
  Title nvarchar(200),
  Content nvarchar(4000),
  CreateTime datetime default (datetime('now', 'localtime'))
);
