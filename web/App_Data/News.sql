-- 新闻：UserID为发布者，State为状态（由OperatorAction设置）
create table News(
  ID nvarchar(36) primary key,
  Title nvarchar(200),
  Content nvarchar(4000),
  ClassID nvarchar(36),
  UserID nvarchar(36),
  State int default 0,
  CreateTime datetime default (datetime('now', 'localtime'))
);
