-- 邀请：UserID邀请Email；IsAccept为1时已接受
create table InviteInfos(
  ID nvarchar(36) primary key,
  UserID nvarchar(36),
  Email nvarchar(100),
  IsAccept bit default 0,
  AcceptTime datetime,
  CreateTime datetime default (datetime('now', 'localtime'))
);
