/*
 * Static SQLite access helpers. Each call opens its own connection from a connection string that
 * the static constructor builds once. Callers pass either whole SQL text or text plus
 * SQLiteParameter arrays. The parameterized methods go through PrepareCommand, which opens the
 * connection, binds the command and any transaction, and appends the parameters. Most failures are
 * turned into return values: -1 or 0 for row counts, null for scalars and readers, false for
 * transactions, and a DataSet without data for queries. The content and binary overloads, and
 * connection opening in some methods, let exceptions through.
 */
using GARLEZO.CALMERIX.SAD_RTM.GlobalHelper;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;

namespace GARLEZO.CALMERIX.SAD_RTM.DB.SQLite
{
    /// <summary>
    /// All members are static, and the class is abstract, so it is used through its static methods
    /// and never instantiated directly.
    /// </summary>
    public abstract class DbHelperSQLite
    {
        /// <summary>
        /// 数据库文件绝对路径
        /// </summary>
        public static string G_FilePath;
        /// <summary>
        /// 数据库连接字符串
        /// </summary>
        public static string G_ConnectionString;

        /// <summary>
        /// Runs once before any member is first used. The config root is joined to the file name
        /// with no separator, so the root is expected to end with one. Both fields are public and
        /// writable, and changing G_ConnectionString redirects every later call.
        /// </summary>
        static DbHelperSQLite()
        {
            G_FilePath = $"{CommonHelper.G_ConfigPathRoot}SAD_RTM_MeasureData.sqlite";
            G_ConnectionString = $"Data Source={G_FilePath};Version=3;";
        }

        /// <summary>
        /// Asks for max(field)+1 in one scalar query. An empty table gives NULL, which GetSingle
        /// turns into null, so the result is 1. A failed query also gives 1. Ids 1 to 7 give 8.
        /// </summary>
        public static int GetMaxID(string FieldName, string TableName)
        {
            string strsql = "select max(" + FieldName + ")+1 from " + TableName;
            object obj = GetSingle(strsql);
            if (obj == null)
            {
                return 1;
            }
            else
            {
                return int.Parse(obj.ToString());
            }
        }

        /// <summary>
        /// 是否存在（根据指令查询是否存在）
        /// </summary>
        /// <param name="strSql"></param>
        /// <returns></returns>
        public static bool Exists(string strSql)
        {
            // Treats the scalar as a count. Null, DBNull and 0 mean false, and any other integer
            // means true: a count(*) of 3 gives true. A query error also reads as false, because
            // GetSingle returns null. A non-numeric scalar makes int.Parse throw.
            object obj = GetSingle(strSql);
            int cmdresult;
            if ((Object.Equals(obj, null)) || (Object.Equals(obj, System.DBNull.Value)))
            {
                cmdresult = 0;
            }
            else
            {
                cmdresult = int.Parse(obj.ToString());
            }
            if (cmdresult == 0)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Uses the same count rule, with values bound through the parameterized GetSingle.
        /// </summary>
        public static bool Exists(string strSql, params SQLiteParameter[] cmdParms)
        {
            object obj = GetSingle(strSql, cmdParms);
            int cmdresult;
            if ((Object.Equals(obj, null)) || (Object.Equals(obj, System.DBNull.Value)))
            {
                cmdresult = 0;
            }
            else
            {
                cmdresult = int.Parse(obj.ToString());
            }
            if (cmdresult == 0)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// 执行SQL语句，返回影响的记录数
        /// </summary>
        /// <param name="SQLString">SQL语句</param>
        /// <returns>影响的记录数</returns>
        public static int ExecuteSql(string SQLString)
        {
            // Returns the affected-row count. Any SQLiteException, including one raised while
            // opening the connection, gives -1; other exception types propagate.
            using (SQLiteConnection connection = new SQLiteConnection(G_ConnectionString))
            {
                using (SQLiteCommand cmd = new SQLiteCommand(SQLString, connection))
                {
                    try
                    {
                        connection.Open();
                        return cmd.ExecuteNonQuery();
                    }
                    catch (SQLiteException)
                    {
                        connection.Close();
                        return -1;
                    }
                }
            }
        }

        /// <summary>
        /// 执行多条SQL语句，实现数据库事务。
        /// </summary>
        /// <param name="SQLStringList">多条SQL语句</param>		
        public static bool ExecuteSqlTran(ArrayList SQLStringList)
        {
            // Runs all entries on one connection inside one transaction. The first SQLiteException
            // rolls back every earlier statement and returns false. An empty list commits nothing
            // and returns true. Open is called before the try, so failing to open throws.
            using (SQLiteConnection conn = new SQLiteConnection(G_ConnectionString))
            {
                conn.Open();
                SQLiteCommand cmd = new SQLiteCommand();
                cmd.Connection = conn;
                SQLiteTransaction tx = conn.BeginTransaction();
                cmd.Transaction = tx;
                try
                {
                    for (int n = 0; n < SQLStringList.Count; n++)
                    {
                        string strsql = SQLStringList[n].ToString();
                        // Skips entries whose trimmed text is at most one character, such as a
                        // lone ";" left by a split on separators.
                        if (strsql.Trim().Length > 1)
                        {
                            cmd.CommandText = strsql;
                            cmd.ExecuteNonQuery();
                        }
                    }
                    tx.Commit();
                    return true;
                }
                catch (SQLiteException)
                {
                    tx.Rollback();
                    return false;
                }
            }
        }

        /// <summary>
        /// 执行带一个存储过程参数的的SQL语句。
        /// </summary>
        /// <param name="SQLString">SQL语句</param>
        /// <param name="content">参数内容,比如一个字段是格式复杂的文章，有特殊符号，可以通过这个方式添加</param>
        /// <returns>影响的记录数</returns>
        public static int ExecuteSql(string SQLString, string content)
        {
            // The SQL must use the name @content. The value is bound as a string parameter rather
            // than placed in the text, so quotes need no escaping. Nothing is caught here; finally
            // only disposes and closes.
            using (SQLiteConnection connection = new SQLiteConnection(G_ConnectionString))
            {
                SQLiteCommand cmd = new SQLiteCommand(SQLString, connection);
                SQLiteParameter myParameter = new SQLiteParameter("@content", DbType.String);
                myParameter.Value = content;
                cmd.Parameters.Add(myParameter);
                try
                {
                    connection.Open();
                    return cmd.ExecuteNonQuery();
                }
                finally
                {
                    cmd.Dispose();
                    connection.Close();
                }
            }
        }

        /// <summary>
        /// 执行带一个二进制参数的SQL语句。
        /// </summary>
        /// <param name="strSQL">SQL语句</param>
        /// <param name="fs">二进制参数内容</param>
        /// <returns>影响的记录数</returns>
        public static int ExecuteSqlInsertImg(string strSQL, byte[] fs)
        {
            // Same pattern with a binary parameter that the SQL must name @fs.
            using (SQLiteConnection connection = new SQLiteConnection(G_ConnectionString))
            {
                SQLiteCommand cmd = new SQLiteCommand(strSQL, connection);
                SQLiteParameter myParameter = new SQLiteParameter("@fs", DbType.Binary);
                myParameter.Value = fs;
                cmd.Parameters.Add(myParameter);
                try
                {
                    connection.Open();
                    return cmd.ExecuteNonQuery();
                }
                finally
                {
                    cmd.Dispose();
                    connection.Close();
                }
            }
        }

        /// <summary>
        /// 执行一条计算查询结果语句，返回查询结果（object）。
        /// </summary>
        /// <param name="SQLString">计算查询结果语句</param>
        /// <returns>查询结果（object）</returns>
        public static object GetSingle(string SQLString)
        {
            // Returns the first column of the first row. No row and SQL NULL both become null, and
            // so does any exception, so callers cannot tell a missing value from a failed query.
            using (SQLiteConnection connection = new SQLiteConnection(G_ConnectionString))
            {
                using (SQLiteCommand cmd = new SQLiteCommand(SQLString, connection))
                {
                    try
                    {
                        connection.Open();
                        object obj = cmd.ExecuteScalar();
                        if ((Object.Equals(obj, null)) || (Object.Equals(obj, System.DBNull.Value)))
                        {
                            return null;
                        }
                        else
                        {
                            return obj;
                        }
                    }
                    catch
                    {
                        connection.Close();
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 执行查询语句，返回SQLiteDataReader ( 注意：调用该方法后，一定要对SQLiteDataReader进行Close )
        /// </summary>
        /// <param name="strSQL">查询语句</param>
        /// <returns>SQLiteDataReader</returns>
        public static SQLiteDataReader ExecuteReader(string strSQL)
        {
            // The connection stays open for the reader; closing the reader closes it.
            SQLiteConnection connection = new SQLiteConnection(G_ConnectionString);
            SQLiteCommand cmd = new SQLiteCommand(strSQL, connection);
            try
            {
                connection.Open();
                // CloseConnection ties the connection to the reader. On failure the connection is
                // closed here and null returned, so callers must check for null.
                return cmd.ExecuteReader(CommandBehavior.CloseConnection);
            }
            catch
            {
                connection.Close();
                return null;
            }
        }

        /// <summary>
        /// 执行查询语句，返回DataSet
        /// </summary>
        /// <param name="SQLString">查询语句</param>
        /// <returns>DataSet</returns>
        public static DataSet Query(string SQLString)
        {
            // Fills a table named "ds". A SQLite error is dropped, and the DataSet then has no
            // "ds" table, so code reading Tables[0] must expect that.
            using (SQLiteConnection connection = new SQLiteConnection(G_ConnectionString))
            {
                DataSet ds = new DataSet();
                try
                {
                    connection.Open();
                    SQLiteDataAdapter command = new SQLiteDataAdapter(SQLString, connection);
                    command.Fill(ds, "ds");
                }
                catch (SQLiteException)
                {
                }
                return ds;
            }
        }

        /// <summary>
        /// 执行SQL语句，返回影响的记录数
        /// </summary>
        /// <param name="SQLString">SQL语句</param>
        /// <returns>影响的记录数</returns>
        public static int ExecuteSql(string SQLString, params SQLiteParameter[] cmdParms)
        {
            // A SQLiteException, including one from opening inside PrepareCommand, gives 0. That
            // is the same value as a statement that matched no rows.
            using (SQLiteConnection connection = new SQLiteConnection(G_ConnectionString))
            {
                using (SQLiteCommand cmd = new SQLiteCommand())
                {
                    try
                    {
                        PrepareCommand(cmd, connection, null, SQLString, cmdParms);
                        int rows = cmd.ExecuteNonQuery();
                        // Clearing lets go of the caller's parameter objects once the command has
                        // run.
                        cmd.Parameters.Clear();
                        return rows;
                    }
                    catch (SQLiteException)
                    {
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// 执行多条SQL语句，实现数据库事务。
        /// </summary>
        /// <param name="SQLStringList">SQL语句的哈希表（key为sql语句，value是该语句的SQLiteParameter[]）</param>
        public static bool ExecuteSqlTran(Hashtable SQLStringList)
        {
            // Keys are SQL texts and values are their parameter arrays. Hashtable enumeration does
            // not follow insertion order, and keys are unique, so dependent or repeated statements
            // belong in the List overload. Any exception, including a value that is not a
            // SQLiteParameter[], rolls back and returns false.
            using (SQLiteConnection conn = new SQLiteConnection(G_ConnectionString))
            {
                conn.Open();
                using (SQLiteTransaction trans = conn.BeginTransaction())
                {
                    SQLiteCommand cmd = new SQLiteCommand();
                    try
                    {
                        //循环
                        foreach (DictionaryEntry myDE in SQLStringList)
                        {
                            string cmdText = myDE.Key.ToString();
                            SQLiteParameter[] cmdParms = (SQLiteParameter[])myDE.Value;
                            PrepareCommand(cmd, conn, trans, cmdText, cmdParms);
                            cmd.ExecuteNonQuery();
                            // One command object is reused, so clearing stops one statement's
                            // parameters from being sent with the next.
                            cmd.Parameters.Clear();
                        }
                        trans.Commit();
                        return true;
                    }
                    catch
                    {
                        trans.Rollback();
                        return false;
                    }
                }
            }
        }

        /// <summary>
        /// Same as the Hashtable overload, but statements run in list order and the same SQL may
        /// repeat, such as one INSERT per row with its own parameters. A null parameter array adds
        /// nothing.
        /// </summary>
        public static bool ExecuteSqlTran(List<Tuple<string, SQLiteParameter[]>> stringSQLTuple_List)
        {
            using (SQLiteConnection conn = new SQLiteConnection(G_ConnectionString))
            {
                conn.Open();
                using (SQLiteTransaction trans = conn.BeginTransaction())
                {
                    SQLiteCommand cmd = new SQLiteCommand();
                    try
                    {
                        //循环
                        foreach (var tuple in stringSQLTuple_List)
                        {
                            string cmdText = tuple.Item1;
                            SQLiteParameter[] cmdParms = tuple.Item2;
                            PrepareCommand(cmd, conn, trans, cmdText, cmdParms);
                            cmd.ExecuteNonQuery();
                            cmd.Parameters.Clear();
                        }
                        trans.Commit();
                        return true;
                    }
                    catch
                    {
                        trans.Rollback();
                        return false;
                    }
                }
            }
        }

        /// <summary>
        /// 执行查询语句，返回查询结果（object）
        /// </summary>
        /// <param name="SQLString">查询语句</param>
        /// <returns>查询结果（object）</returns>
        public static object GetSingle(string SQLString, params SQLiteParameter[] cmdParms)
        {
            // Same null mapping as the plain GetSingle, but only SQLiteException is swallowed;
            // other failures reach the caller.
            using (SQLiteConnection connection = new SQLiteConnection(G_ConnectionString))
            {
                using (SQLiteCommand cmd = new SQLiteCommand())
                {
                    try
                    {
                        PrepareCommand(cmd, connection, null, SQLString, cmdParms);
                        object obj = cmd.ExecuteScalar();
                        cmd.Parameters.Clear();
                        if ((Object.Equals(obj, null)) || (Object.Equals(obj, System.DBNull.Value)))
                        {
                            return null;
                        }
                        else
                        {
                            return obj;
                        }
                    }
                    catch (SQLiteException)
                    {
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 执行查询语句，返回SQLiteDataReader
        /// </summary>
        /// <param name="SQLString">查询语句</param>
        /// <returns>SQLiteDataReader</returns>
        public static SQLiteDataReader ExecuteReader(string SQLString, params SQLiteParameter[] cmdParms)
        {
            // The connection stays open for the reader; closing the reader closes it.
            SQLiteConnection connection = new SQLiteConnection(G_ConnectionString);
            SQLiteCommand cmd = new SQLiteCommand();
            try
            {
                PrepareCommand(cmd, connection, null, SQLString, cmdParms);
                SQLiteDataReader myReader = cmd.ExecuteReader(CommandBehavior.CloseConnection);
                cmd.Parameters.Clear();
                return myReader;
            }
            catch (SQLiteException)
            {
                // Only a SQLiteException lands here. The connection opened by PrepareCommand is
                // closed and null returned. On success the caller owns the reader and, through it,
                // the connection.
                connection.Close();
            }
            return null;
        }

        /// <summary>
        /// 执行查询语句，返回DataSet
        /// </summary>
        /// <param name="SQLString">查询语句</param>
        /// <returns>DataSet</returns>
        public static DataSet Query(string SQLString, params SQLiteParameter[] cmdParms)
        {
            // PrepareCommand runs outside the try, so a failure to open the connection throws.
            // Errors during Fill are swallowed.
            using (SQLiteConnection connection = new SQLiteConnection(G_ConnectionString))
            {
                using (SQLiteCommand cmd = new SQLiteCommand())
                {
                    PrepareCommand(cmd, connection, null, SQLString, cmdParms);
                    using (SQLiteDataAdapter da = new SQLiteDataAdapter(cmd))
                    {
                        DataSet ds = new DataSet();
                        try
                        {
                            da.Fill(ds, "ds");
                            cmd.Parameters.Clear();
                        }
                        catch (SQLiteException)
                        {
                        }
                        return ds;
                    }
                }
            }
        }

        #region 私有方法
        /// <summary>
        /// Opens the connection only if it is not already open, so transactional callers reuse
        /// theirs. Attaches the transaction only when one is given. Parameters are appended, not
        /// replaced, which is why callers clear them after each run.
        /// </summary>
        private static void PrepareCommand(SQLiteCommand cmd, SQLiteConnection conn, SQLiteTransaction trans, string cmdText, SQLiteParameter[] cmdParms)
        {
            if (conn.State != ConnectionState.Open)
                conn.Open();
            cmd.Connection = conn;
            cmd.CommandText = cmdText;
            if (trans != null)
                cmd.Transaction = trans;
            cmd.CommandType = CommandType.Text;
            if (cmdParms != null)
            {
                foreach (SQLiteParameter parameter in cmdParms)
                {
                    cmd.Parameters.Add(parameter);
                }
            }
        }
        #endregion
    }
}
