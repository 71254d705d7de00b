-- 群组：UserID为群主；ParentID不为空时为该群组中的话题（GroupName为标题，Descript为内容）
create table Groups(
  ID nvarchar(36) primary key,
  ParentID nvarchar(36),
  GroupName nvarchar(100),
  Descript nvarchar(4000),
  UserID nvarchar(36),
  AppID int,
  CreateTime datetime default (datetime('now', 'localtime'))
);
