-- 标签：TargetID为所标记的记录，PostType为其内容类型
create table Tags(
  ID integer primary key,
  TargetID nvarchar(36),
  PostType nvarchar(20),
  TagName nvarchar(50)
);
