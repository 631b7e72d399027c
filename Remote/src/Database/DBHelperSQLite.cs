using System;
using System.Configuration;
using System.Data;
using System.Data.SQLite;
using System.IO;

namespace Remote.Database.SQLite.Helper
{
    /// <summary>
    /// 本地SQLite数据库访问。库文件由appSettings的SQLiteDBPath指定（相对路径以程序目录为准），
    /// 缺少的表在第一次打开（或库文件新建）时由Schema.sql建立。
    /// </summary>
    public static class DBHelperSQLite
    {
        /// <summary>
        /// Read once when the type is first used. The script runs against databases that may
        /// already have their tables, so every statement in it must tolerate being rerun.
        /// </summary>
        private static readonly string schema = new StreamReader(typeof(DBHelperSQLite).Assembly.GetManifestResourceStream("Remote.Database.Schema.sql")).ReadToEnd();
        /// <summary>
        /// 已建过表的库文件
        /// </summary>
        private static string preparedPath;

        private static SQLiteConnection Open()
        {
            // A relative setting resolves under the program directory, and an absolute one
            // replaces it in Path.Combine. Remote.db is used when the key is absent.
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ConfigurationManager.AppSettings["SQLiteDBPath"] ?? "Remote.db");
            // The schema is also rerun when the file has disappeared since it was prepared,
            // because opening then creates an empty database.
            bool prepare = path != preparedPath || !File.Exists(path);
            var conn = new SQLiteConnection("Data Source=" + path);
            conn.Open();
            if (prepare)
            {
                using (var cmd = new SQLiteCommand(schema, conn))
                {
                    cmd.ExecuteNonQuery();
                }
                preparedPath = path;
            }
            return conn;
        }

        /// <summary>
        /// cmdParms may be null for statements without parameters.
        /// </summary>
        private static SQLiteCommand Command(SQLiteConnection conn, string sql, SQLiteParameter[] cmdParms)
        {
            var cmd = new SQLiteCommand(sql, conn);
            if (cmdParms != null)
            {
                cmd.Parameters.AddRange(cmdParms);
            }
            return cmd;
        }

        /// <summary>
        /// 执行SQL语句，返回影响的记录数
        /// </summary>
        public static int ExecuteSql(string sql, params SQLiteParameter[] cmdParms)
        {
            // Each call opens and disposes its own connection, so separate calls never share a
            // transaction.
            using (var conn = Open())
            using (var cmd = Command(conn, sql, cmdParms))
            {
                return cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// 执行查询语句，返回DataTable
        /// </summary>
        public static DataTable ExecuteQuery(string sql, SQLiteParameter[] cmdParms)
        {
            using (var conn = Open())
            using (var cmd = Command(conn, sql, cmdParms))
            using (var da = new SQLiteDataAdapter(cmd))
            {
                var dt = new DataTable();
                da.Fill(dt);
                return dt;
            }
        }

        public static DataTable Query(string sql)
        {
            return ExecuteQuery(sql, null);
        }

        public static DataTable GetList(string tableName, string strWhere, string orderBy)
        {
            return Query("select * from " + tableName + Where(strWhere) + " order by " + orderBy);
        }

        /// <summary>
        /// 分页取数据，startIndex从1开始计行
        /// </summary>
        public static DataTable GetListByPage(string tableName, string strWhere, string orderBy, int startIndex, int pageSize, ref int totalCount)
        {
            // The count uses the same filter as the page query, so totalCount describes the whole
            // result the pages walk through.
            totalCount = Convert.ToInt32(Query("select count(*) from " + tableName + Where(strWhere)).Rows[0][0]);
            // startIndex is 1-based: startIndex 21 with pageSize 10 gives offset 20 and returns
            // rows 21–30. Zero or a negative value is clamped to offset 0.
            return ExecuteQuery("select * from " + tableName + Where(strWhere) + " order by " + orderBy + " limit @pageSize offset @offset",
                new[] { new SQLiteParameter("@pageSize", pageSize), new SQLiteParameter("@offset", Math.Max(startIndex - 1, 0)) });
        }

        private static string Where(string strWhere)
        {
            // A null, empty or whitespace filter adds no where clause. Any other text is appended
            // as is, without its own "where".
            return string.IsNullOrWhiteSpace(strWhere) ? "" : " where " + strWhere;
        }
    }
}
