-- 产品：UserID为发布人（卖家）
create table Products(
  ID nvarchar(36) primary key,
  AppID int,
  UserID nvarchar(36),
  ProductName nvarchar(200),
  Price decimal(18,2),
  Content nvarchar(4000),
  CreateTime datetime default (datetime('now', 'localtime'))
);
