-- 广告类型
create table ADType(
  ID nvarchar(36) primary key,
  ADTypeName nvarchar(100),
  CreateTime datetime default (datetime('now', 'localtime'))
);
