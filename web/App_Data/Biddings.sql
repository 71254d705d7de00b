-- 竞价：TargetID为所竞价的记录（如供求），UserID为出价人，Replay为对方的回复
create table Biddings(
  ID nvarchar(36) primary key,
  AppID int,
  TargetID nvarchar(36),
  UserID nvarchar(36),
  Title nvarchar(200),
  Price decimal(18,2),
  Content nvarchar(4000),
  Replay nvarchar(4000),
  ReplayTime datetime,
  IPAddress nvarchar(50),
  CreateTime datetime default (datetime('now', 'localtime'))
);
