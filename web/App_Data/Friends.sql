-- 好友：UserID的好友为FriendID
create table Friends(
  ID nvarchar(36) primary key,
  UserID nvarchar(36),
  FriendID nvarchar(36),
  CreateTime datetime default (datetime('now', 'localtime'))
);
