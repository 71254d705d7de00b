-- 动作提醒：请求TriggerAction（~为站点根）时以TemplatePath（模板文字）给AdminId发消息；AppID为所属应用程序
create table Admin_RemindModules(
  ID integer primary key,
  AppID int,
  ModuleID nvarchar(36),
  TriggerAction nvarchar(200),
  TemplatePath nvarchar(4000),
  AdminId nvarchar(36),
  CreateTime datetime default (datetime('now', 'localtime'))
);
