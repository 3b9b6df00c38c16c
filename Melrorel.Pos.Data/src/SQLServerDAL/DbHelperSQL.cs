/*
 * Runs SQL Server commands for the data-access classes, opening a fresh SqlConnection on every
 * call from the ConnectionString entry in appSettings and disposing it before returning. Text SQL
 * goes through ExecuteSql, GetSingle, ExecuteScalar and Query. Stored procedures go through
 * RunProcedure, which builds its command in BuildQueryCommand. The int form of RunProcedure hands
 * back the procedure's RETURN value, which the entity classes use as their ID, existence or count
 * result. The DataSet form returns every result set the procedure produces. No state is kept
 * between calls apart from the configuration lookup, so calls can be made in any order.
 */
using System;
using System.Collections;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;

namespace Melrorel.Pos.Data.SQLServerDAL
{
    /// <summary>
    /// 数据访问基础类(基于SQLServer)，连接串取 appSettings 的 ConnectionString
    /// </summary>
    public abstract class DbHelperSQL
    {
        /// <summary>
        /// Looked up from appSettings on every access, so each method reads whatever value the
        /// configuration currently holds.
        /// </summary>
        public static string connectionString
        {
            get { return ConfigurationSettings.AppSettings["ConnectionString"]; }
        }

        #region 执行SQL语句

        /// <summary>
        /// 执行SQL语句，返回影响的记录数
        /// </summary>
        public static int ExecuteSql(string SQLString)
        {
            // Passing an empty array lets the text-only and parameterised overloads share one
            // implementation.
            return ExecuteSql(SQLString, new SqlParameter[0]);
        }

        /// <summary>
        /// 执行带参数的SQL语句，返回影响的记录数
        /// </summary>
        public static int ExecuteSql(string SQLString, params SqlParameter[] cmdParms)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            using (SqlCommand cmd = new SqlCommand(SQLString, connection))
            {
                connection.Open();
                cmd.Parameters.AddRange(cmdParms);
                int rows = cmd.ExecuteNonQuery();
                // Detaching the parameters lets the caller's SqlParameter objects be added to
                // another command later, since a parameter can sit in only one collection at a
                // time.
                cmd.Parameters.Clear();
                return rows;
            }
        }

        /// <summary>
        /// 执行多条SQL语句，实现数据库事务；全部成功返回 true，否则回滚返回 false
        /// </summary>
        public static bool ExecuteSqlTran(ArrayList SQLStringList)
        {
            using (SqlConnection conn = new SqlConnection(connectionString))
            {
                // Every statement runs on this one connection and is enlisted in tx; an empty list
                // commits nothing and returns true.
                conn.Open();
                SqlTransaction tx = conn.BeginTransaction();
                try
                {
                    foreach (object sql in SQLStringList)
                    {
                        // Each list item is run as the text of its ToString.
                        using (SqlCommand cmd = new SqlCommand(sql.ToString(), conn, tx))
                        {
                            cmd.ExecuteNonQuery();
                        }
                    }
                    tx.Commit();
                    return true;
                }
                catch (SqlException)
                {
                    tx.Rollback();
                    return false;
                }
            }
        }

        /// <summary>
        /// 执行一条计算查询结果语句，返回第一行第一列（原样）
        /// </summary>
        public static object ExecuteScalar(string SQLString)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            using (SqlCommand cmd = new SqlCommand(SQLString, connection))
            {
                connection.Open();
                // ExecuteScalar gives null when there are no rows and DBNull.Value for a SQL NULL;
                // both are passed through here, unlike GetSingle.
                return cmd.ExecuteScalar();
            }
        }

        /// <summary>
        /// 执行一条计算查询结果语句，无结果或空值时返回 null
        /// </summary>
        public static object GetSingle(string SQLString)
        {
            return GetSingle(SQLString, new SqlParameter[0]);
        }

        /// <summary>
        /// The parameterised core of GetSingle; its parameters are detached after execution so the
        /// caller can reuse them.
        /// </summary>
        public static object GetSingle(string SQLString, params SqlParameter[] cmdParms)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            using (SqlCommand cmd = new SqlCommand(SQLString, connection))
            {
                connection.Open();
                cmd.Parameters.AddRange(cmdParms);
                object obj = cmd.ExecuteScalar();
                cmd.Parameters.Clear();
                // Both "no row" and "NULL value" become null, so callers need only one check; for
                // example, Employee.Getid turns either case into 0.
                if (Object.Equals(obj, null) || Object.Equals(obj, System.DBNull.Value))
                {
                    return null;
                }
                return obj;
            }
        }

        /// <summary>
        /// 执行查询语句，返回DataSet
        /// </summary>
        public static DataSet Query(string SQLString)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                DataSet ds = new DataSet();
                // Fill opens and closes the still-closed connection itself; the first result set
                // is named "ds", and any later ones are named "ds1", "ds2" and so on.
                new SqlDataAdapter(SQLString, connection).Fill(ds, "ds");
                return ds;
            }
        }

        /// <summary>
        /// 执行查询语句，返回第一个结果表（无结果集时为空表）
        /// </summary>
        public static DataTable GetDataTable(string SQLString)
        {
            DataSet ds = Query(SQLString);
            // Tables.Count is 0 when the statement produced no result set, for example a plain
            // UPDATE.
            return ds.Tables.Count > 0 ? ds.Tables[0] : new DataTable();
        }

        #endregion

        #region 存储过程操作

        /// <summary>
        /// 执行存储过程，返回存储过程的 RETURN 值，rowsAffected 为影响的行数
        /// </summary>
        public static int RunProcedure(string storedProcName, IDataParameter[] parameters, out int rowsAffected)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                connection.Open();
                SqlCommand command = BuildQueryCommand(connection, storedProcName, parameters);
                // The ReturnValue direction makes SQL Server fill this parameter whatever its
                // position in the collection; a procedure that ends without RETURN yields 0.
                command.Parameters.Add(new SqlParameter("ReturnValue", SqlDbType.Int, 4, ParameterDirection.ReturnValue, false, 0, 0, string.Empty, DataRowVersion.Default, null));
                // rowsAffected is -1 when the procedure ran no counted INSERT, UPDATE or DELETE.
                rowsAffected = command.ExecuteNonQuery();
                // The value is read only after execution completes; the unboxing cast relies on
                // SQL Server RETURN values always being int.
                int result = (int)command.Parameters["ReturnValue"].Value;
                command.Parameters.Clear();
                return result;
            }
        }

        /// <summary>
        /// 执行存储过程，返回DataSet
        /// </summary>
        public static DataSet RunProcedure(string storedProcName, IDataParameter[] parameters, string tableName)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                DataSet dataSet = new DataSet();
                connection.Open();
                SqlDataAdapter sqlDA = new SqlDataAdapter();
                sqlDA.SelectCommand = BuildQueryCommand(connection, storedProcName, parameters);
                // The result sets become tables tableName, tableName1 and so on; PreSales reads
                // its detail rows from the second of these.
                sqlDA.Fill(dataSet, tableName);
                // Releases the caller's parameter objects from this command so they can be
                // attached elsewhere.
                sqlDA.SelectCommand.Parameters.Clear();
                return dataSet;
            }
        }

        /// <summary>
        /// 构建 SqlCommand 对象(用来返回一个结果集，而不是一个整数值)
        /// </summary>
        private static SqlCommand BuildQueryCommand(SqlConnection connection, string storedProcName, IDataParameter[] parameters)
        {
            SqlCommand command = new SqlCommand(storedProcName, connection);
            command.CommandType = CommandType.StoredProcedure;
            // The array itself must not be null, though an empty one is fine; every non-null
            // element must be a SqlParameter or the cast throws, and null elements are skipped.
            foreach (SqlParameter parameter in parameters)
            {
                if (parameter != null)
                {
                    command.Parameters.Add(parameter);
                }
            }
            return command;
        }

        #endregion
    }
}
