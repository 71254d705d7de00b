-- 招聘职位
create table Jobs(
  ID nvarchar(36) primary key,
  AppID int,
  JobName nvarchar(100),
  JobNumber int,
  Salary nvarchar(50),
  Place nvarchar(100),
  Content nvarchar(4000),
  EndTime datetime,
  CreateTime datetime default (datetime('now', 'localtime'))
);
