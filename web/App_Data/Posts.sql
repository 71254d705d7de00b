-- 帖子（回复）：TargetID为所回复的记录
create table Posts(
  ID nvarchar(36) primary key,
  TargetID nvarchar(36),
  UserID nvarchar(36),
  Content nvarchar(4000),
  CreateTime datetime default (datetime('now', 'localtime'))
);
