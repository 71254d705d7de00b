-- 群组成员：申请加入时IsPass为0，群主通过后为1
create table GroupUsers(
  ID nvarchar(36) primary key,
  GroupID nvarchar(36),
  UserID nvarchar(36),
  IsPass bit default 0,
  CreateTime datetime default (datetime('now', 'localtime'))
);
