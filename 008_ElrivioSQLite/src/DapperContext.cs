/*
 * A singleton over a local SQLite file, queried through Dapper. The constructor resolves dbPath
 * from configuration and creates its folder. When the file doesn't exist yet, it runs Schema.sql
 * in one transaction. Each method then opens its own connection, runs its statement and disposes
 * the connection. Results map onto T by Dapper's column-to-property matching, and the bulk insert
 * builds its column list from T's properties.
 */
using Dapper;
using Mono.Data.Sqlite;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Elrivio.SQLite
{
    /// <summary>
    /// 本地SQLite数据库访问（Dapper）
    /// 数据库文件取自配置 dbPath；文件不存在时按 Schema.sql 建表
    /// </summary>
    public class DapperContext
    {
        private static DapperContext instance;
        private static readonly object locker = new object();

        private readonly string connectionString;

        private DapperContext()
        {
            string dbPath = ConfigurationManager.AppSettings["dbPath"];
            if (!Path.IsPathRooted(dbPath))
            {
                // A relative setting such as data\app.db resolves under the application's base
                // folder, not the working directory.
                dbPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, dbPath);
            }
            Directory.CreateDirectory(Path.GetDirectoryName(dbPath));
            // Existence is checked before the first connection opens, because opening creates an
            // empty file that would then look like an existing database.
            bool isNew = !File.Exists(dbPath);
            connectionString = "Data Source=" + dbPath + ";Version=3;";
            if (isNew)
            {
                // Schema.sql is read from the base folder, not the database folder. The whole
                // script runs as one Execute inside one transaction.
                string schema = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Schema.sql"));
                using (var conn = GetConnection())
                using (var tran = conn.BeginTransaction())
                {
                    conn.Execute(schema, null, tran);
                    tran.Commit();
                }
            }
        }

        /// <summary>
        /// 获取实例
        /// </summary>
        /// <returns></returns>
        public static DapperContext GetInstance()
        {
            if (instance == null)
            {
                lock (locker)
                {
                    if (instance == null)
                    {
                        instance = new DapperContext();
                    }
                }
            }
            return instance;
        }

        private SqliteConnection GetConnection()
        {
            // Each call opens a new connection, so calls from different threads never share one.
            var conn = new SqliteConnection(connectionString);
            conn.Open();
            return conn;
        }

        /// <summary>
        /// 查询第一条，没有返回null；值以参数 param 传入
        /// </summary>
        public T GetFirst<T>(string sql, object param = null)
        {
            using (var conn = GetConnection())
            {
                // With no row, the result is default(T): null for classes, 0 for numbers.
                return conn.QueryFirstOrDefault<T>(sql, param);
            }
        }

        /// <summary>
        /// 查询列表；值以参数 param 传入
        /// </summary>
        public List<T> GetList<T>(string sql, object param = null)
        {
            using (var conn = GetConnection())
            {
                // ToList materialises the rows before the using block disposes the connection.
                return conn.Query<T>(sql, param).ToList();
            }
        }

        /// <summary>
        /// 执行SQL，返回影响行数
        /// </summary>
        public int ExecuteNonQuery(string sql)
        {
            using (var conn = GetConnection())
            {
                // There is no parameter argument, so any values must already be in the SQL text.
                return conn.Execute(sql);
            }
        }

        /// <summary>
        /// 批量插入：列为实体的映射属性（不含[NotMapped]与数据库生成的主键），值以参数传入
        /// </summary>
        public void SqlBulkCopyByDatatable<T>(string tableName, List<T> list)
        {
            // Public readable properties are kept unless they are [NotMapped] or
            // database-generated. For example, Id marked [DatabaseGenerated(Identity)], plus Name
            // and Age, gives the columns Name and Age. An Id marked with option None stays.
            var columns = typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.CanRead
                    && p.GetCustomAttribute<NotMappedAttribute>() == null
                    && (p.GetCustomAttribute<DatabaseGeneratedAttribute>() == null
                        || p.GetCustomAttribute<DatabaseGeneratedAttribute>().DatabaseGeneratedOption == DatabaseGeneratedOption.None))
                .Select(p => p.Name).ToList();
            // Property names double as parameter names, so Dapper binds each item's values by
            // name. For example, insert into "T"("Name","Age")values(@Name,@Age).
            string sql = "insert into \"" + tableName + "\"(" + string.Join(",", columns.Select(c => "\"" + c + "\""))
                + ")values(" + string.Join(",", columns.Select(c => "@" + c)) + ")";
            using (var conn = GetConnection())
            using (var tran = conn.BeginTransaction())
            {
                // Rows are inserted one by one in a single transaction. If any insert throws,
                // Commit is never reached and disposing the transaction rolls all of them back. An
                // empty list commits nothing.
                foreach (var item in list)
                {
                    conn.Execute(sql, item, tran);
                }
                tran.Commit();
            }
        }
    }
}
