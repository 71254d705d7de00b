-- 投票：VoteTotal为答案数，Answer为以|分隔的答案
create table Votes(
  ID nvarchar(36) primary key,
  Title nvarchar(200),
  VoteTotal int default 0,
  Answer nvarchar(2000),
  CreateTime datetime default (datetime('now', 'localtime'))
);
