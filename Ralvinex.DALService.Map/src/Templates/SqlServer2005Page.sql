#set($offset = $pfrom - 1)
select $filter from $table$!where $!query order by $order limit $size offset $offset;
#if($count)$count;#else select count(*) as total from $table$!where;#end
$!children
