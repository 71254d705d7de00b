-- 类别（无限级）：ParentID为上级，PostType为内容类型，ClassType为所属应用程序或用户
create table Classes(
  ID nvarchar(36) primary key,
  ParentID nvarchar(36),
  ClassName nvarchar(100),
  PostType int default 0,
  ClassType nvarchar(36),
  Pinyin nvarchar(100),
  Sort int default 0,
  CreateTime datetime default (datetime('now', 'localtime'))
);
