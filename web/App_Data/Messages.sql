-- 站内信息：FromID发给ToID；IsRead为1时已读
create table Messages(
  ID nvarchar(36) primary key,
  FromID nvarchar(36),
  ToID nvarchar(36),
  Title nvarchar(200),
  Context nvarchar(4000),
  IsRead bit default 0,
  CreateTime datetime default (datetime('now', 'localtime'))
);
