-- 关于我们
create table About(
  ID nvarchar(36) primary key,
  AboutTitle nvarchar(100),
  AboutContent nvarchar(4000),
  CreateTime datetime default (datetime('now', 'localtime'))
);
