-- 投递简历：JobID为所应聘的职位
create table JobApply(
  ID nvarchar(36) primary key,
  AppID int,
  JobID nvarchar(36),
  RealName nvarchar(50),
  Phone nvarchar(50),
  Email nvarchar(100),
  Content nvarchar(4000),
  IPAddress nvarchar(50),
  CreateTime datetime default (datetime('now', 'localtime'))
);
