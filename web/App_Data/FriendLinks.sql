-- 友情链接：UserID为添加的用户，AppID为所属应用程序
create table FriendLinks(
  ID nvarchar(36) primary key,
  LinkName nvarchar(100),
  LinkURL nvarchar(500),
  ImageURL nvarchar(500),
  UserID nvarchar(36),
  AppID int,
  Sort int default 0,
  CreateTime datetime default (datetime('now', 'localtime'))
);
