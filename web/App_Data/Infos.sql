-- 信息：ClassID为类别，NavigationID为导航类别
create table Infos(
  ID nvarchar(36) primary key,
  Title nvarchar(200),
  Content nvarchar(4000),
  ClassID nvarchar(36),
  NavigationID nvarchar(36),
  UserID nvarchar(36),
  CreateTime datetime default (datetime('now', 'localtime'))
);
