-- 附件：OverseasPreviewFile为附件文件的站点地址，TargetID为分配到的记录
create table Attachments(
  ID nvarchar(36) primary key,
  AttachmentName nvarchar(200),
  OverseasPreviewFile nvarchar(300),
  TargetID nvarchar(36),
  UserID nvarchar(36),
  AppID int,
  IPAddress nvarchar(50),
  CreateTime datetime default (datetime('now', 'localtime'))
);
