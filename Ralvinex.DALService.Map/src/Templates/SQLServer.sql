select m.name as tablename,
  p.cid + 1 as fieldorder,
  p.name as fieldname,
  lower(case when instr(p.type, '(') > 0 then substr(p.type, 1, instr(p.type, '(') - 1) else p.type end) as fieldtype,
  case when instr(p.type, '(') > 0 then cast(substr(p.type, instr(p.type, '(') + 1) as integer) else 0 end as fieldlen,
  case when p.pk > 0 then 1 else 0 end as isPrimaryKey,
  case when p."notnull" = 0 and p.pk = 0 then 1 else 0 end as isnullable,
  case when p.pk > 0 and upper(p.type) = 'INTEGER' then 1 else 0 end as isIdentity,
  0 as isForeign,
  case when p.pk > 0 then 1 else 0 end as isClusterKey
from sqlite_master m join pragma_table_info(m.name) p
where m.type = 'table' and m.name not like 'sqlite_%'
order by m.name, p.cid;
select '9.0 ' || sqlite_version() as version;
