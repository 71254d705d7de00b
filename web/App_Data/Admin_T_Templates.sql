-- 企业站点的模板：FormatID为其版式；企业所选的模板记在Admin_User.TemplateID
create table Admin_T_Templates(
  ID nvarchar(36) primary key,
  TemplateName nvarchar(100),
  FormatID nvarchar(36),
  Image nvarchar(300),
  Sort int default 0,
  CreateTime datetime default (datetime('now', 'localtime'))
);
