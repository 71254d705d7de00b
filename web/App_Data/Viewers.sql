-- 访问记录：TargetID为被访问的记录，TableKey为其表
create table Viewers(
  ID integer primary key,
  TargetID nvarchar(36),
  TableKey nvarchar(50),
  PostType nvarchar(20),
  UserID nvarchar(36),
  IPAddress nvarchar(50),
  CreateTime datetime default (datetime('now', 'localtime'))
);
