-- 推荐/评论：TargetID为所评论的记录，UserID为发表者，IsCommend为推荐标记
create table Commends(
  ID nvarchar(36) primary key,
  TargetID nvarchar(36),
  Title nvarchar(100),
  Content nvarchar(2000),
  UserID nvarchar(36),
  IsCommend int default 0,
  CreateTime datetime default (datetime('now', 'localtime'))
);
