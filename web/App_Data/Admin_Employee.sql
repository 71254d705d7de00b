-- 员工：UserID加入AppID（公司）时的员工编号
create table Admin_Employee(
  ID integer primary key,
  UserID nvarchar(36),
  AppID int,
  EmployeeNO int,
  CreateTime datetime default (datetime('now', 'localtime'))
);
