-- 图片与上传文件的记录：TargetID为所属记录，PostType为内容类型
create table Images(
  ID nvarchar(36) primary key,
  TargetID nvarchar(36),
  PostType nvarchar(20),
  ImageURL nvarchar(300),
  Context nvarchar(1000),
  UserID nvarchar(36),
  CreateTime datetime default (datetime('now', 'localtime'))
);
