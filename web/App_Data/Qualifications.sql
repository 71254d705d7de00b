-- 资质证书：UserID为所属企业
create table Qualifications(
  ID nvarchar(36) primary key,
  UserID nvarchar(36),
  Title nvarchar(200),
  Image nvarchar(300),
  CreateTime datetime default (datetime('now', 'localtime'))
);
