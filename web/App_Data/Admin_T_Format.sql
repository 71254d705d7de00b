-- 企业站点的版式（皮肤）：FormatPath为Templates下的目录（页面在其html目录中），DefaultModules为默认模块的ModuleKey（逗号分隔），
-- IsDefault为站点选用的版式
create table Admin_T_Format(
  ID nvarchar(36) primary key,
  FormatName nvarchar(100),
  FormatPath nvarchar(200),
  Image nvarchar(300),
  DefaultModules nvarchar(1000),
  IsDefault bit default 0,
  Sort int default 0,
  CreateTime datetime default (datetime('now', 'localtime'))
);
insert into Admin_T_Format(ID, FormatName, FormatPath, DefaultModules, IsDefault, Sort, CreateTime)
values('b8e0a6f2-3c1d-4e5f-8a9b-0c1d2e3f4a5b', '简洁', 'company/plain', '', 1, 0, '2026-01-01 00:00:00');
