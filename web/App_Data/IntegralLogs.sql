-- 积分记录：UserID按规则RuleID（对象TargetID）获得Integral积分
create table IntegralLogs(
  ID nvarchar(36) primary key,
  UserID nvarchar(36),
  RuleID nvarchar(36),
  TargetID nvarchar(36),
  URL nvarchar(500),
  Integral int,
  IPAddress nvarchar(50),
  Reason nvarchar(500),
  CreateTime datetime default (datetime('now', 'localtime'))
);
