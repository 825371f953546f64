/*
 * Checks two helpers of Cysaren.Data.Utils: reading a three-column table into typed rows, and
 * quoting text as an SQL literal.
 */
using System.Data;
using System.Data.SQLite;
using Xunit;

namespace Cysaren.Tests
{
    public class DataUtilsTests
    {
        [Fact]
        public void GetColumnReadsIdNameDescriptionRows()
        {
            var vTable = new DataTable();
            vTable.Columns.Add("id", typeof(int));
            vTable.Columns.Add("name", typeof(string));
            vTable.Columns.Add("description", typeof(string));
            vTable.Rows.Add(7, "disk", "free space");
            // The id, name and description columns fill Id, Name and Description of each row,
            // typed by the generic arguments.
            var vRows = Cysaren.Data.Utils.getColumn<int, string, string>(vTable);
            Assert.Equal(7, vRows[0].Id);
            Assert.Equal("disk", vRows[0].Name);
            Assert.Equal("free space", vRows[0].Description);
        }

        [Fact]
        public void QuoteSqlStringKeepsAnApostropheInsideTheLiteral()
        {
            using (var vConnection = new SQLiteConnection("Data Source=:memory:"))
            using (var vCommand = vConnection.CreateCommand())
            {
                vConnection.Open();
                // The quoted literal goes through SQLite's own parser in an in-memory database.
                // The query returns the text unchanged only if the apostrophe stays inside the
                // literal.
                vCommand.CommandText = "SELECT " + Cysaren.Data.Utils.QuoteSqlString("O'Brien");
                Assert.Equal("O'Brien", vCommand.ExecuteScalar());
            }
        }
    }
}
