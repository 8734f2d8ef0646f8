create table 自定义字段(原字段名 text, 新字段名 text, 数据引用 text, 字段类型 text, 位数 integer, 生效 integer);
insert into 自定义字段 values
('字段1', '员工编号', '', '文本', 3, 1),
('字段2', '姓名', '', '文本', 2, 1),
('字段3', '性别', '性别', '文本', 0, 1),
('字段4', '部门', '部门', '文本', 1, 1),
('字段5', '职务', '', '文本', 0, 1),
('字段6', '入职日期', '', '日期', 0, 1),
('字段7', '身份证号', '', '文本', 0, 1),
('字段8', '电话', '', '文本', 0, 1),
('字段9', '备注', '', '文本', 0, 0);
create table Lag_Employee(字段1 text, 字段2 text, 字段3 text, 字段4 text, 字段5 text, 字段6 text, 字段7 text, 字段8 text, 字段9 text);
create table infosys(id integer primary key, 类别 text, 名称 text);
insert into infosys(类别, 名称) values ('性别', '男'), ('性别', '女'), ('部门', '人事部'), ('部门', '财务部'), ('部门', '生产部');
create table 人事其它资料(employeeid text, 内容 text);
create table 宿舍(员工编号 text, 内容 text);
create table 工作表现(员工编号 text, 内容 text);
create table 合同(员工编号 text, 内容 text);
