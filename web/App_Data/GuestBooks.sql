-- 留言：TargetID为留言对象（用户），UserID为留言者（可为空），Reply为对象的回复
create table GuestBooks(
  ID nvarchar(36) primary key,
  TargetID nvarchar(36),
  UserID nvarchar(36),
  UserName nvarchar(50),
  Title nvarchar(200),
  Content nvarchar(2000),
  Reply nvarchar(2000),
  IPAddress nvarchar(50),
  CreateTime datetime default (datetime('now', 'localtime'))
);
-- 留言的访问次数（GuestBook.CommonDetail_的访问记录插件累加）
create table Guestrecord(
  GuestBookID nvarchar(36) primary key,
  guestrecordHits int default 0
);
