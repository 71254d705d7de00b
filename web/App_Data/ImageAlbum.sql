-- 相册：UserID为所属用户，ClassID为所在类别；相片（Images）的TargetID为相册ID
create table ImageAlbum(
  ID nvarchar(36) primary key,
  AlbumName nvarchar(100),
  ClassID nvarchar(36),
  Context nvarchar(1000),
  UserID nvarchar(36),
  IPAddress nvarchar(50),
  CreateTime datetime default (datetime('now', 'localtime'))
);
