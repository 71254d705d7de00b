create table Item(ID integer primary key, Name nvarchar(50) not null, Price int, CreateTime datetime);
create table Part(ID integer primary key, ItemID int, Title nvarchar(50));
create table NoKey(Name nvarchar(50));
