-- 评论：TargetID为所评论的记录
create table Commends(
  ID nvarchar(36) primary key,
  TargetID nvarchar(36),
  UserID nvarchar(36),
  Content nvarchar(4000),
  CreateTime datetime default (datetime('now', 'localtime'))
);
