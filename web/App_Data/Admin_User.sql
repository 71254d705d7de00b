-- 用户（Jobmate与Zenrilia共用）：Pwd、Question、Answer为MD5；Roles为逗号分隔的角色；TemplateID为企业站点所选的模板
create table Admin_User(
  ID nvarchar(36) primary key,
  UserName nvarchar(100) not null,
  Pwd nvarchar(50),
  RealName nvarchar(50),
  Email nvarchar(100),
  Roles nvarchar(1000),
  AppID int,
  ViewHits int default 0,
  Question nvarchar(50),
  Answer nvarchar(50),
  VerifyCode nvarchar(50),
  IsVerify bit default 0,
  IsActive bit default 1,
  Money decimal(18,2) default 0,
  EmployeeNO int,
  Avatar nvarchar(200),
  TemplateID nvarchar(36),
  LoginTime datetime,
  CreateTime datetime default (datetime('now', 'localtime'))
);
insert into Admin_User(ID, UserName, Pwd, RealName, Email, Roles, AppID, IsVerify, IsActive, CreateTime)
values('5f1c2a9e-0d3b-4c6a-9e21-7a4b8c0d1e2f', 'admin', '0192023a7bbd73250516f069df18b500', '管理员', 'admin@localhost',
  'admin,AdminManager,AddNews,ModifyOwnNews,用户查看系统消息,超级管理员,管理员,管理員,JB_MGR,rootad,client_filter,client_filter_long,other_filter,d1_client_filter,v3_client_filter,service_filter',
  1, 1, 1, '2026-01-01 00:00:00');
