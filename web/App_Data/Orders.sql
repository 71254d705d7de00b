-- 订单：UserID为买家，SellerID为卖家（所购产品的发布人）；CartID与CartAmout为逗号分隔、一一对应的产品ID与数量；
-- State：0未付款 1已付款 2卖家确认收款 3交易完成
create table Orders(
  ID nvarchar(36) primary key,
  AppID int,
  UserID nvarchar(36),
  SellerID nvarchar(36),
  CartID nvarchar(1000),
  CartAmout nvarchar(1000),
  Address nvarchar(200),
  Contact nvarchar(200),
  Remark nvarchar(1000),
  State int default 0,
  PayTime datetime,
  IPAddress nvarchar(50),
  CreateTime datetime default (datetime('now', 'localtime'))
);
