-- 试题：ExamID为所属试卷，按Sort排列，OptionAnswer为正确答案
create table Exam_Questions(
  ID nvarchar(36) primary key,
  ExamID nvarchar(36),
  Question nvarchar(1000),
  Options nvarchar(1000),
  OptionAnswer nvarchar(50),
  Sort int default 0
);
-- 程序中没有出题的动作：示例试卷
insert into Exam_Questions(ID, ExamID, Question, Options, OptionAnswer, Sort) values
  ('sample-1', 'sample', '1 + 1 = ?', 'A. 1|B. 2|C. 3', 'B', 1),
  ('sample-2', 'sample', 'HTTP 默认端口？', 'A. 80|B. 21|C. 25', 'A', 2);
