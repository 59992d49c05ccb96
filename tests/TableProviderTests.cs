/*
 * Tests table access against a fresh SQLite file seeded with two Users rows: ann with score 1.5
 * and bob with no score. The cases cover clause queries, mapping to a nullable property, inserts
 * against a NOT NULL column, a mapped batch copy and deletion.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Game.Kernel;
using Xunit;

namespace Game.Tests
{
    public class User
    {
        /// <summary>
        /// Score is the only property because every property needs a same-named column; double?
        /// exercises both the nullable unwrapping and the skipping of NULL values.
        /// </summary>
        public double? Score { get; set; }
    }

    public class TableProviderTests
    {
        private readonly TableProvider _users;

        public TableProviderTests()
        {
            // xUnit builds a new instance for each test, and the new file name gives each test its
            // own database.
            string connString = "Data Source=" + Guid.NewGuid() + ".db";
            SqlConnection connection = new SqlConnection(connString);
            connection.Open();
            new SqlCommand("CREATE TABLE [Users] ([UserID] INTEGER PRIMARY KEY, [Name] TEXT NOT NULL, [Score] REAL);"
                + "INSERT INTO [Users] VALUES (1, 'ann', 1.5), (2, 'bob', NULL)", connection).ExecuteNonQuery();
            connection.Close();
            _users = new TableProvider(connString, "Users");
        }

        [Fact]
        public void QueriesRows()
        {
            // Only ann matches, because bob's NULL score fails the comparison.
            Assert.Single(_users.Get("WHERE Score > 1").Tables[0].Rows);
            Assert.Equal("bob", _users.GetOne("WHERE UserID = 2")["Name"]);
            Assert.Null(_users.GetOne("WHERE UserID = 9"));
            Assert.Equal(1, _users.GetRecordsCount("WHERE Name = 'ann'"));
        }

        [Fact]
        public void QueriesModelObjects()
        {
            Assert.Equal(1.5, _users.GetObject<User>("WHERE UserID = 1").Score);
            // Row 1 in UserID order is bob, whose NULL score leaves the property null.
            Assert.Null(_users.GetObjectList<User>("ORDER BY UserID")[1].Score);
            Assert.Null(_users.GetObject<User>("WHERE UserID = 9"));
            Assert.Null(_users.GetObjectList<User>("WHERE UserID = 9"));
        }

        [Fact]
        public void InsertsRowAndRefusesEmptyNotNullColumn()
        {
            DataRow row = _users.NewRow();
            row["Name"] = "cat";
            _users.Insert(row);
            // SQLite assigns the empty INTEGER PRIMARY KEY the next value, 3, and returns it as a
            // long.
            Assert.Equal(3L, _users.GetOne("WHERE Name = 'cat'")["UserID"]);
            // A blank row leaves Name null, which the NOT NULL column refuses, so the count stays
            // at the two seeded rows plus cat.
            Assert.ThrowsAny<Exception>(() => _users.Insert(_users.NewRow()));
            Assert.Equal(3, _users.GetRecordsCount(null));
        }

        [Fact]
        public void BatchCommitsMappedColumns()
        {
            DataTable table = new DataTable();
            table.Columns.Add("nick");
            table.Rows.Add("dan");
            // Each map pair is written as source column then destination column, so nick fills
            // Name.
            _users.BatchCommitData(table, new[] { new[] { "nick", "Name" } });
            Assert.Equal(1, _users.GetRecordsCount("WHERE Name = 'dan'"));
        }

        [Fact]
        public void DeletesMatchingRows()
        {
            // Unlike Get, the test passes the Delete condition without the WHERE keyword.
            _users.Delete("UserID = 1");
            Assert.Equal(1, _users.GetRecordsCount(null));
        }
    }
}
