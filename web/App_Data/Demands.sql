-- 供求信息：UserID为发布人，ClassID为类别，State为管理操作的状态，Hits为浏览数
create table Demands(
  ID nvarchar(36) primary key,
  AppID int,
  UserID nvarchar(36),
  ClassID nvarchar(36),
  Title nvarchar(200),
  Content nvarchar(4000),
  Price decimal(18,2),
  Contact nvarchar(200),
  BigImage nvarchar(300),
  SmallImage nvarchar(300),
  State int default 0,
  Hits int default 0,
  IPAddress nvarchar(50),
  CreateTime datetime default (datetime('now', 'localtime'))
);
