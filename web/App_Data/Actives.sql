-- 活动：ClassID为类别，UserID为发布者
create table Actives(
  ID nvarchar(36) primary key,
  ActiveName nvarchar(100),
  Content nvarchar(4000),
  ClassID nvarchar(36),
  Address nvarchar(200),
  StartTime datetime,
  EndTime datetime,
  UserID nvarchar(36),
  CreateTime datetime default (datetime('now', 'localtime'))
);
