-- 广告块（广告的显示位置）
create table ADBlocks(
  ID nvarchar(36) primary key,
  BlockName nvarchar(100),
  Width int,
  Height int,
  CreateTime datetime default (datetime('now', 'localtime'))
);
