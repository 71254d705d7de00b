-- 模块授权：权限（AdminPowerId）可用的模块（ModuleID）
create table Admin_PowerAllot(
  AdminPowerId nvarchar(36) not null,
  ModuleID nvarchar(36) not null,
  primary key(AdminPowerId, ModuleID)
);
