/*
 * Turns JSON text into a Hashtable through Json.Convert, and flattens a DataSet into a Hashtable
 * that maps each table name to a list of rows. Each row is a Hashtable from column name to value,
 * with DBNull turned into null so JSON output writes null. Row order is kept in each list, but the
 * Hashtables have no fixed key order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;

namespace Ralvinex.Core
{
    public static class DataConvert
    {
        public static IDictionary JsonString2IDictionary(string json)
        {
            return Json.Convert<Hashtable>(json);
        }

        /// <summary>
        /// 表名对应行列表
        /// </summary>
        public static object DataSet2HashTable(DataSet ds)
        {
            IDictionary tables = new Hashtable();
            foreach (DataTable table in ds.Tables)
            {
                IList<IDictionary> rows = new List<IDictionary>();
                foreach (DataRow row in table.Rows)
                {
                    IDictionary item = new Hashtable();
                    foreach (DataColumn column in table.Columns)
                        item[column.ColumnName] = row[column] is DBNull ? null : row[column];
                    rows.Add(item);
                }
                tables[table.TableName] = rows;
            }
            return tables;
        }
    }
}
