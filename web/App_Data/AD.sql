-- 广告：ADBlockID为所在广告块，ADTypeID为广告类型
create table AD(
  ID nvarchar(36) primary key,
  ADName nvarchar(100),
  ADBlockID nvarchar(36),
  ADTypeID nvarchar(36),
  ImageURL nvarchar(300),
  LinkURL nvarchar(300),
  Sort int default 0,
  CreateTime datetime default (datetime('now', 'localtime'))
);
