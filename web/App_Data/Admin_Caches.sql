-- 共享数据定义：Type 1全局 2应用程序 3用户；IsClassTree 2为类别树；IsGet 1为单条
create table Admin_Caches(
  ID integer primary key,
  Type int,
  IsClassTree int default 0,
  CacheKey nvarchar(100),
  AppKey nvarchar(100),
  AdditionalKey nvarchar(100),
  IdentityKey nvarchar(100),
  Alias nvarchar(100),
  IsGet int default 0
);
