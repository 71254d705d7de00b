-- 积分规则：请求地址（路径与查询串）为IntegralURL（~为站点根）时奖励Integral积分；Query为须相等的context值（JSON）；
-- UpperLimit为该规则的积分总数上限，TimeInterval为两次奖励的最短间隔（分钟），不大于0时不限
create table IntegralRules(
  ID nvarchar(36) primary key,
  IntegralURL nvarchar(500),
  Query nvarchar(1000),
  Integral int default 0,
  UpperLimit int default 0,
  TimeInterval int default 0,
  Descript nvarchar(500),
  CreateTime datetime default (datetime('now', 'localtime'))
);
