-- 威客任务
create table WitkeyTasks(
  ID nvarchar(36) primary key,
  AppID int,
  Title nvarchar(200),
  Content nvarchar(4000),
  Reward decimal(18,2),
  EndTime datetime,
  IPAddress nvarchar(50),
  CreateTime datetime default (datetime('now', 'localtime'))
);
