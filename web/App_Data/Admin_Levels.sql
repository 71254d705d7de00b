-- 会员等级：积分在MinIntegral至MaxIntegral之间
create table Admin_Levels(
  ID nvarchar(36) primary key,
  LevelName nvarchar(100),
  MinIntegral int default 0,
  MaxIntegral int default 0,
  Image nvarchar(200),
  Remark nvarchar(1000),
  Sort int default 0,
  CreateTime datetime default (datetime('now', 'localtime'))
);
