-- 企业站点的菜单：MenuAction为页面（Company下的动作名），IsShow为站点选用
create table Admin_T_Menus(
  ID nvarchar(36) primary key,
  MenuName nvarchar(100),
  MenuAction nvarchar(100),
  Image nvarchar(300),
  IsShow bit default 0,
  Sort int default 0,
  CreateTime datetime default (datetime('now', 'localtime'))
);
