-- 产品（Zenrilia.Products与Jobmate.Products为同一表）：ClassID为类别，UserID为发布者，Status为状态
create table Products(
  ID nvarchar(36) primary key,
  ClassID nvarchar(36),
  ProductName nvarchar(200),
  Price decimal(18,2),
  Content nvarchar(4000),
  BigImage nvarchar(300),
  SmallImage nvarchar(300),
  CommendImage nvarchar(300),
  UserID nvarchar(36),
  Status int default 0,
  CreateTime datetime default (datetime('now', 'localtime'))
);
