/*
 * xUnit tests for RemindDAL, each against its own SQLite file. xUnit creates a new class instance
 * per test, so the constructor gives every test a fresh empty database, and Dispose deletes it
 * afterwards. NewModel fills every stored field with fixed values so that round trips can be
 * compared field by field. The tests cover the round trip of Add and GetListArray, updates and
 * deletes that touch one row, and filtering by a WHERE clause.
 */
using System;
using System.IO;
using System.Linq;
using Microsoft.Data.Sqlite;
using Solredex.CC.MainModel;
using Solredex.CC.MainService;
using Xunit;

namespace Solredex.CC.MainService.Tests
{
    public class RemindDALTests : IDisposable
    {
        /// <summary>
        /// A GUID file name keeps tests from sharing or reusing a database file.
        /// </summary>
        private string m_DbPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db");
        private RemindDAL m_RemindDAL;

        public RemindDALTests()
        {
            m_RemindDAL = new RemindDAL(m_DbPath);
        }

        public void Dispose()
        {
            // Pooled connections can keep the file open after disposal; clearing the pools first
            // lets File.Delete remove it.
            SqliteConnection.ClearAllPools();
            File.Delete(m_DbPath);
        }

        private static RemindModel NewModel(string title, int type, int week, int isOpen)
        {
            return new RemindModel()
            {
                Title = title,
                Type = type,
                RemindTime = new DateTime(2026, 12, 13, 8, 30, 0),
                Week = week,
                IsOpen = isOpen,
                Remarks = "备注 " + title,
                SoundFileUrl = @"C:\sound\" + title + ".wav",
                CreateTime = new DateTime(2026, 12, 1, 9, 15, 20)
            };
        }

        [Fact]
        public void Add_then_GetListArray_gives_back_every_stored_field()
        {
            // The titles contain an apostrophe and Chinese text, which must survive parameter
            // binding unchanged.
            RemindModel daily = NewModel("Tom's 会议", 1, 0, 0);
            // Week 69 is 0x45, the Monday, Wednesday and Sunday bits.
            RemindModel weekly = NewModel("周报", 3, 69, 1);

            Assert.Equal(1, m_RemindDAL.Add(daily));
            Assert.Equal(1, m_RemindDAL.Add(weekly));

            // An empty filter returns all rows in ID order, so index 0 is the first one added.
            var list = m_RemindDAL.GetListArray("");
            Assert.Equal(2, list.Count);
            // AUTOINCREMENT gives each added row its own ID.
            Assert.NotEqual(list[0].ID, list[1].ID);
            for (int i = 0; i < 2; i++)
            {
                RemindModel expected = i == 0 ? daily : weekly;
                Assert.Equal(expected.Title, list[i].Title);
                Assert.Equal(expected.Type, list[i].Type);
                Assert.Equal(expected.RemindTime, list[i].RemindTime);
                Assert.Equal(expected.Week, list[i].Week);
                Assert.Equal(expected.IsOpen, list[i].IsOpen);
                Assert.Equal(expected.Remarks, list[i].Remarks);
                Assert.Equal(expected.SoundFileUrl, list[i].SoundFileUrl);
                Assert.Equal(expected.CreateTime, list[i].CreateTime);
            }
        }

        [Fact]
        public void Update_changes_only_that_row_and_keeps_its_CreateTime()
        {
            m_RemindDAL.Add(NewModel("一", 1, 0, 0));
            m_RemindDAL.Add(NewModel("二", 1, 0, 0));
            // This is the ID of the first row added, the one titled 一.
            int id = m_RemindDAL.GetListArray("")[0].ID;

            // The edit save sends a model whose CreateTime is unset.
            RemindModel edited = NewModel("改", 2, 0, 1);
            edited.ID = id;
            // If Update wrote CreateTime, this default value would replace the stored one; the
            // later check expects the value from NewModel instead.
            edited.CreateTime = default(DateTime);
            edited.RemindTime = new DateTime(2027, 1, 2, 23, 59, 0);
            m_RemindDAL.Update(edited);

            var list = m_RemindDAL.GetListArray("");
            Assert.Equal("改", list[0].Title);
            Assert.Equal(2, list[0].Type);
            Assert.Equal(edited.RemindTime, list[0].RemindTime);
            Assert.Equal(1, list[0].IsOpen);
            Assert.Equal(new DateTime(2026, 12, 1, 9, 15, 20), list[0].CreateTime);
            Assert.Equal("二", list[1].Title);
            Assert.Equal(0, list[1].IsOpen);
        }

        [Fact]
        public void Delete_removes_only_that_row()
        {
            m_RemindDAL.Add(NewModel("一", 1, 0, 0));
            m_RemindDAL.Add(NewModel("二", 1, 0, 0));

            m_RemindDAL.Delete(m_RemindDAL.GetListArray("")[0].ID);

            // Comparing the titles as a sequence also proves that exactly one row is left.
            Assert.Equal(new[] { "二" }, m_RemindDAL.GetListArray("").Select(m => m.Title));
        }

        [Fact]
        public void GetListArray_selects_the_rows_of_the_where_clause()
        {
            m_RemindDAL.Add(NewModel("开", 1, 0, 0));
            m_RemindDAL.Add(NewModel("关", 1, 0, 1));

            // Only 开 was added with IsOpen 0, so the filter must drop 关.
            Assert.Equal(new[] { "开" }, m_RemindDAL.GetListArray("IsOpen=0").Select(m => m.Title));
        }
    }
}
