-- 新闻：UserID为发布人
create table News(
  ID nvarchar(36) primary key,
  AppID int,
  UserID nvarchar(36),
  Title nvarchar(200),
  Content nvarchar(4000),
  CreateTime datetime default (datetime('now', 'localtime'))
);
