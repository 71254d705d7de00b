-- 评价：TargetID为被评价者，UserID为评价者，BuyEvaluate为1时是购买者（个人）所作的评价
create table Evaluations(
  ID nvarchar(36) primary key,
  TargetID nvarchar(36),
  UserID nvarchar(36),
  BuyEvaluate bit default 0,
  Score int,
  Content nvarchar(1000),
  IPAddress nvarchar(50),
  CreateTime datetime default (datetime('now', 'localtime'))
);
