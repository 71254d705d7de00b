-- 友情链接交换申请：State 0待处理 1同意 2拒绝
create table FriendLinkChanges(
  ID nvarchar(36) primary key,
  SiteName nvarchar(100),
  SiteURL nvarchar(500),
  Email nvarchar(100),
  Remark nvarchar(1000),
  State int default 0,
  AppID int,
  IPAddress nvarchar(50),
  CreateTime datetime default (datetime('now', 'localtime'))
);
