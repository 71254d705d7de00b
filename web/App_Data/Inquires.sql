-- 客户询价：TargetID为所询价的记录（如产品），UserID为询价人，Replay为回复
create table Inquires(
  ID nvarchar(36) primary key,
  AppID int,
  TargetID nvarchar(36),
  UserID nvarchar(36),
  Title nvarchar(200),
  Content nvarchar(4000),
  Contact nvarchar(200),
  Replay nvarchar(4000),
  ReplayTime datetime,
  IPAddress nvarchar(50),
  CreateTime datetime default (datetime('now', 'localtime'))
);
