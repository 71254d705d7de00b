/*
 * Tests the data layer against a database file that is rebuilt from data/schema.sql once, before
 * the first test in the class runs. Each test gets a map for "Test.Item" and works on that same
 * file, so rows left by one test stay visible to the others. The tests check several things: that
 * values are written and read back as plain data, that child rows are nested under their parents,
 * that paging and ordering are applied, that the schema dictionary describes the tables, and that
 * failures come out as DALException.
 */
using System;
using System.Collections;
using System.Data.Common;
using System.IO;
using Ralvinex.Core.Excpetion;
using Ralvinex.DALService.Map;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The data layer (Map, SqlHelper, DBDictionary) on the SQLite stand-in, with the maps and
    /// schema under data/.
    /// </summary>
    public class DataLayerTests
    {
        /// <summary>
        /// Runs once per test run, so every test shares one freshly built test.db rather than each
        /// getting its own.
        /// </summary>
        static DataLayerTests()
        {
            string directory = AppDomain.CurrentDomain.BaseDirectory;
            // Points the app domain's DataDirectory at the output folder, the same folder where
            // test.db is created below.
            AppDomain.CurrentDomain.SetData("DataDirectory", directory);
            // Removes the previous run's file so the schema script below always starts from an
            // empty database; File.Delete does nothing if the file is absent.
            File.Delete(Path.Combine(directory, "test.db"));
            // GetFactory throws if no provider with this invariant name is registered, which stops
            // every test in the class.
            DbProviderFactory factory = DbProviderFactories.GetFactory("Mono.Data.Sqlite");
            using (DbConnection connection = factory.CreateConnection())
            {
                connection.ConnectionString = "Data Source=" + Path.Combine(directory, "test.db");
                connection.Open();
                DbCommand command = connection.CreateCommand();
                // The whole schema script goes in as a single command text, so the provider must
                // accept several statements in one command.
                command.CommandText = File.ReadAllText(Path.Combine(directory, "data", "schema.sql"));
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Builds a parameter dictionary from alternating keys and values, so Values("ID", 5) maps
        /// "ID" to 5. An odd count throws IndexOutOfRangeException on the last key, a repeated key
        /// keeps its later value, and no arguments give an empty table.
        /// </summary>
        private static IDictionary Values(params object[] pairs)
        {
            IDictionary values = new Hashtable();
            for (int i = 0; i < pairs.Length; i += 2)
                values[pairs[i]] = pairs[i + 1];
            return values;
        }

        [Fact]
        public void InsertGetUpdateDelete()
        {
            Map map = Map.GetMap("Test.Item");
            // Price goes in as the string "3" and is read back below as the integer 3, so the map
            // converts the value to the column's type.
            object id = map.Insert("Item", Values("Name", "pen", "Price", "3"));
            Assert.True(Convert.ToInt64(id) > 0);
            IDictionary row = map.Get("Item", Values("ID", id));
            Assert.Equal("pen", row["Name"]);
            Assert.Equal(3L, Convert.ToInt64(row["Price"]));

            // Update returns the affected row count, and an empty Price string is stored as null,
            // as checked a few lines below.
            Assert.Equal(1, map.Update("Item", Values("ID", id, "Name", "Bob's ink", "Price", "")));
            row = map.Get("Item", Values("ID", id));
            Assert.Equal("Bob's ink", row["Name"]);
            // The quote in the value is kept as part of one literal, so the condition cannot widen
            // and no row matches.
            Assert.Null(map.Get("Item", Values("ID", "0' or ID = '" + id)));
            Assert.Null(row["Price"]);
            Assert.NotEmpty(map.Select("Item", null));

            // The "Form" statement reads its fields from a dictionary nested under the "forms"
            // key, and the apostrophe in the name survives the round trip.
            id = map.Insert("Form", Values("forms", Values("Name", "O'Neil")));
            Assert.Equal("O'Neil", map.Get("Item", Values("ID", id))["Name"]);

            Assert.Equal(1, map.Delete("Item", Values("ID", id)));
            Assert.Null(map.Get("Item", Values("ID", id)));
        }
    
        [Fact]
        public void SelectNestsChildQueriesUnderTheirParents()
        {
            Map map = Map.GetMap("Test.Item");
            object first = map.Insert("Item", Values("Name", "nest-a"));
            object second = map.Insert("Item", Values("Name", "nest-b"));
            // Writes raw SQL through the named connection "Test": two parts go under the first
            // item and one under the second.
            Map.Execute("insert into Part(ItemID, Title) values(" + first + ", 'a1'), (" + first + ", 'a2'), (" + second + ", 'b1')", "Test");

            IList rows = (IList)map.Select("WithParts", Values());
            IDictionary a = null, b = null;
            foreach (IDictionary row in rows)
            {
                // Concatenating with "" turns a null Name into an empty string instead of
                // throwing; if either item is missing, a or b stays null and the asserts below
                // fail with an exception.
                if (row["Name"] + "" == "nest-a") a = row;
                if (row["Name"] + "" == "nest-b") b = row;
            }
            Assert.Equal(2, ((IList)a["Parts"]).Count);
            Assert.Equal("b1", ((IDictionary)((IList)b["Parts"])[0])["Title"]);
        }

        [Fact]
        public void PageChildrenAfterAChildWithAParentReadTheirOwnRows()
        {
            Map map = Map.GetMap("Test.Item");
            object id = map.Insert("Item", Values("Name", "paged-parts"));
            Map.Execute("insert into Part(ItemID, Title) values(" + id + ", 'p1')", "Test");
            // The Name filter limits the page to this test's item, so rows[0] is the one that owns
            // the part p1.
            IList rows = (IList)map.GetPage("PageParts", new QueryPage { Size = 10, Current = 1, Form = Values("Name", "paged-parts") });
            Assert.Equal("p1", ((IDictionary)((IList)((IDictionary)rows[0])["Parts"])[0])["Title"]);
        }

        [Fact]
        public void GetPageReturnsTheRequestedPageInOrderWithTotals()
        {
            Map map = Map.GetMap("Test.Item");
            foreach (string name in new[] { "page-c", "page-a", "page-e", "page-b", "page-d" })
                map.Insert("Item", Values("Name", name));

            // Size 2, page 2, Way 1 orders descending: e, d, c, b, a, so the second page is c and
            // b. The "page-" filter matches all five names, which gives Total 5 and PageTotal 3
            // (five rows over pages of two, rounded up).
            QueryPage page = new QueryPage { Size = 2, Current = 2, Order = "Name", Way = 1, Form = Values("Name", "page-") };
            IList rows = (IList)map.GetPage("Item", page);
            Assert.Equal(5, page.Total);
            Assert.Equal(3, page.PageTotal);
            Assert.Equal(new[] { "page-c", "page-b" }, new[] { ((IDictionary)rows[0])["Name"], ((IDictionary)rows[1])["Name"] });

            // Way 0 orders ascending, so the first row of page 1 is page-a.
            page = new QueryPage { Size = 2, Current = 1, Order = "Name", Way = 0, Form = Values("Name", "page-") };
            Assert.Equal("page-a", ((IDictionary)((IList)map.GetPage("Item", page))[0])["Name"]);
        }

        [Fact]
        public void DictionaryDescribesTablesFieldsAndPrimaryKeys()
        {
            IDictionary dictionary = DBDictionary.GetRelationDictionary("Test");
            Assert.Equal("SQLOLEDB", dictionary["__DBTYPE__"]);
            Assert.Contains("Item", (System.Collections.Generic.IList<string>)dictionary["Tables_"]);
            Assert.Equal("ID", dictionary["Item"]);
            // Index 1 is the Name column, the second field of Item in the schema.
            Field name = DBDictionary.getFields("Test", "Item")[1];
            Assert.Equal("Name", name.Name);
            Assert.Equal("nvarchar", name.Type);
            Assert.Equal(50, name.Len);
            Assert.False(name.IsNullable);
        }

        [Theory]
        [InlineData("Oracle", "Oracle.sql")]
        [InlineData("Access", "Access.sql")]
        [InlineData("MySQL", "MySQL.sql")]
        public void DictionaryKnowsEachProviderByName(string database, string template)
        {
            // Each provider name leads to an exception whose message names that provider's
            // template file, for example Oracle and Oracle.sql.
            Assert.Contains(template, Assert.ThrowsAny<Exception>(() => DBDictionary.GetRelationDictionary(database)).Message);
        }

        [Fact]
        public void ErrorsAreReportedAsDataLayerExceptions()
        {
            Assert.Throws<DALException>(() => Map.GetMap("Test.Item").Get("NoSuchStatement", Values()));
            Assert.Throws<DALException>(() => Map.GetMap("Test.NoSuchFile"));
            Assert.Throws<DALException>(() => Map.GetMap("Test.Missing"));
            // Paging through the NoKey map fails even with an empty filter.
            Assert.Throws<DALException>(() => Map.GetMap("Test.NoKey").GetPage("Item", new QueryPage { Form = Values() }));
            Assert.Throws<DALException>(() => Map.GetMap("Test.Item").GetPage("Item", new QueryPage { Form = Values(), Order = "NoSuchColumn" }));
            // An order that is an expression, not a column name, is refused with a DALException.
            Assert.Throws<DALException>(() => Map.GetMap("Test.Item").GetPage("Item", new QueryPage { Size = 1, Form = Values(), Order = "length(Name)" }));
        }
    }
}
