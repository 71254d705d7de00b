-- 用户操作日志
create table Admin_Events(
  ID integer primary key,
  UserID nvarchar(36),
  AppID int,
  Action nvarchar(1000),
  IPAddress nvarchar(50),
  CreateTime datetime
);
