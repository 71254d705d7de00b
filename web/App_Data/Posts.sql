-- 帖子：TargetID为所属的记录（主题），UserID为发帖者，IsTop为置顶标记
create table Posts(
  ID nvarchar(36) primary key,
  TargetID nvarchar(36),
  Title nvarchar(200),
  Content nvarchar(4000),
  UserID nvarchar(36),
  IPAddress nvarchar(50),
  IsTop int default 0,
  CreateTime datetime default (datetime('now', 'localtime'))
);
