-- 流程：所属模块（ModuleID）与步骤说明
create table Admin_Flows(
  ID nvarchar(36) primary key,
  FlowName nvarchar(100),
  ModuleID nvarchar(36),
  Steps nvarchar(4000),
  Sort int default 0,
  CreateTime datetime default (datetime('now', 'localtime'))
);
