/*
 * Keeps reminder records in one SQLite table, which the constructor creates if it is absent. Each
 * call opens its own connection from the stored connection string and disposes it before
 * returning, so no connection is held between calls. Add, Update and Delete all go through
 * Execute, which binds the model's fields as named parameters. GetListArray puts the caller's
 * filter text into the WHERE clause and maps each row back into a RemindModel, in ID order.
 */
using System;
using System.Collections.Generic;
using Microsoft.Data.Sqlite;
using Solredex.CC.MainModel;

namespace Solredex.CC.MainService
{
    /// <summary>
    /// 提醒记录的存取，保存在一个 SQLite 文件中
    /// </summary>
    public class RemindDAL
    {
        /// <summary>
        /// Built once in the constructor; every call opens a fresh connection with it.
        /// </summary>
        private string m_ConnectionString;

        public RemindDAL(string dbPath)
        {
            // SqliteConnectionStringBuilder handles quoting of dbPath, so paths with spaces or
            // semicolons still form a valid string.
            m_ConnectionString = new SqliteConnectionStringBuilder() { DataSource = dbPath }.ToString();
            //文件中没有表时建表
            Execute("CREATE TABLE IF NOT EXISTS Remind (ID INTEGER PRIMARY KEY AUTOINCREMENT, Title TEXT, Type INTEGER, RemindTime TEXT, Week INTEGER, IsOpen INTEGER, Remarks TEXT, SoundFileUrl TEXT, CreateTime TEXT)", null);
        }

        /// <summary>
        /// 查询记录，strWhere 为空时返回全部
        /// </summary>
        public List<RemindModel> GetListArray(string strWhere)
        {
            string sql = "SELECT ID, Title, Type, RemindTime, Week, IsOpen, Remarks, SoundFileUrl, CreateTime FROM Remind";
            // A null, empty or whitespace filter returns every row; otherwise the text is inserted
            // as raw SQL, so it must be a valid condition such as "IsOpen=0".
            if (!string.IsNullOrWhiteSpace(strWhere))
            {
                sql += " WHERE " + strWhere;
            }
            List<RemindModel> list = new List<RemindModel>();
            using (SqliteConnection conn = new SqliteConnection(m_ConnectionString))
            {
                conn.Open();
                // ORDER BY is appended after any WHERE, so rows come back with ascending ID, which
                // is insertion order because of AUTOINCREMENT.
                SqliteCommand cmd = new SqliteCommand(sql + " ORDER BY ID", conn);
                using (SqliteDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // RemindTime and CreateTime are stored as TEXT and parsed back by
                        // GetDateTime; unlike the three string columns they are read without a
                        // null check.
                        list.Add(new RemindModel()
                        {
                            ID = reader.GetInt32(0),
                            Title = GetString(reader, 1),
                            Type = reader.GetInt32(2),
                            RemindTime = reader.GetDateTime(3),
                            Week = reader.GetInt32(4),
                            IsOpen = reader.GetInt32(5),
                            Remarks = GetString(reader, 6),
                            SoundFileUrl = GetString(reader, 7),
                            CreateTime = reader.GetDateTime(8)
                        });
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// 新增，返回写入的行数
        /// </summary>
        public int Add(RemindModel model)
        {
            // ID comes from AUTOINCREMENT, so the model's ID is ignored; CreateTime is taken from
            // the model as given. Returns 1 when the row is written.
            return Execute("INSERT INTO Remind (Title, Type, RemindTime, Week, IsOpen, Remarks, SoundFileUrl, CreateTime) VALUES (@Title, @Type, @RemindTime, @Week, @IsOpen, @Remarks, @SoundFileUrl, @CreateTime)", model);
        }

        /// <summary>
        /// 按 ID 修改，创建时间不变
        /// </summary>
        public int Update(RemindModel model)
        {
            // CreateTime is left out of SET, so the stored value survives even when the model's
            // CreateTime is default. Returns 0 when no row has that ID.
            return Execute("UPDATE Remind SET Title=@Title, Type=@Type, RemindTime=@RemindTime, Week=@Week, IsOpen=@IsOpen, Remarks=@Remarks, SoundFileUrl=@SoundFileUrl WHERE ID=@ID", model);
        }

        public int Delete(int ID)
        {
            // Only ID matters here; the throwaway model lets Execute bind @ID with the same code
            // as the other statements.
            return Execute("DELETE FROM Remind WHERE ID=@ID", new RemindModel() { ID = ID });
        }

        /// <summary>
        /// A null model binds nothing, as for the constructor's CREATE TABLE; otherwise all nine
        /// parameters are bound whether the statement uses them or not.
        /// </summary>
        private int Execute(string sql, RemindModel model)
        {
            using (SqliteConnection conn = new SqliteConnection(m_ConnectionString))
            {
                conn.Open();
                SqliteCommand cmd = new SqliteCommand(sql, conn);
                if (model != null)
                {
                    cmd.Parameters.AddWithValue("@ID", model.ID);
                    // Null strings are passed as DBNull.Value so they are stored as SQL NULL,
                    // which GetString turns back into null.
                    cmd.Parameters.AddWithValue("@Title", (object)model.Title ?? DBNull.Value);
                    cmd.Parameters.AddWithValue("@Type", model.Type);
                    cmd.Parameters.AddWithValue("@RemindTime", model.RemindTime);
                    cmd.Parameters.AddWithValue("@Week", model.Week);
                    cmd.Parameters.AddWithValue("@IsOpen", model.IsOpen);
                    cmd.Parameters.AddWithValue("@Remarks", (object)model.Remarks ?? DBNull.Value);
                    cmd.Parameters.AddWithValue("@SoundFileUrl", (object)model.SoundFileUrl ?? DBNull.Value);
                    cmd.Parameters.AddWithValue("@CreateTime", model.CreateTime);
                }
                // Returns the number of rows changed; for CREATE TABLE this is 0 and the
                // constructor ignores it.
                return cmd.ExecuteNonQuery();
            }
        }

        private static string GetString(SqliteDataReader reader, int i)
        {
            return reader.IsDBNull(i) ? null : reader.GetString(i);
        }
    }
}
