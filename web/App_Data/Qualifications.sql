-- 资质证书：UserID为所属用户
create table Qualifications(
  ID nvarchar(36) primary key,
  UserID nvarchar(36),
  QualificationName nvarchar(100),
  CertNo nvarchar(50),
  ImageURL nvarchar(300),
  Content nvarchar(1000),
  CreateTime datetime default (datetime('now', 'localtime'))
);
