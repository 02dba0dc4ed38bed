/*
 * Creates Access database files and tables, and reads or writes their rows through OLE DB and
 * ADOX, for callers that pass a file path and an optional password. Each database method builds
 * its connection string the same way: ACE 12.0 by default, Jet 4.0 when
 * Global.appConfig.DBVerForRead is V2003, and ACE again whenever isx64PlateFormRunMode reports a
 * 64-bit process. Each call opens its own connection, so no connection or state is shared between
 * calls. A typical flow is CreateDB, then CreateDBTable, then ConstructInsertSql fed to
 * ExecuteNonQuery, with ReadDB fetching one matching row as a column-to-value dictionary. Results
 * come back through a bool or int return plus the ref msg string.
 */
using ADODB;
using ADOX;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Text;
using System.Windows.Forms;

/// <summary>
/// MDB数据库操作帮助类
/// </summary>
namespace Notion.ProductionTools
{
    /// <summary>
    /// All members are static and the class holds no fields, so it is used only through calls such
    /// as MDBHelper.CreateDB.
    /// </summary>
    public class MDBHelper
    {
        /// <summary>
        /// 判断平台运行模式是否为64
        /// </summary>
        /// <returns>如果是64位返回true，如果是32位返回false</returns>
        public static bool isx64PlateFormRunMode()
        {
            //判断指针是否为8个字节
            // IntPtr为32位系统上的指针4字节，为64位的系统上的指针8字节
            if (4 == IntPtr.Size)
            {
                return false;
            }
            if (8 == IntPtr.Size)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 创建MDB数据库：xx.mdb
        /// </summary>
        /// <param name="fullPath">完整文件路径</param>
        /// <param name="msg">操作结果</param>
        /// <param name="dbPassWord">数据库访问密码</param>
        /// <param name="alwaysCreate">是否强制删除原文件重新创建</param>
        /// <returns>创建成功返回true</returns>
        public static bool CreateDB(string fullPath, ref string msg, string dbPassWord = "", bool alwaysCreate = false)
        {
            if (alwaysCreate)
            {
                // The delete sits outside the try, so an exception from File.Delete, such as one
                // for a locked file, reaches the caller instead of being turned into msg.
                File.Delete(fullPath);
                msg = string.Concat(new string[] { "delete DBFile:[", fullPath, "]" });
            }
            // When the file already exists and alwaysCreate is false, nothing is created and msg
            // is left untouched, yet the method still returns true at the end.
            if (!File.Exists(fullPath))
            {
                try
                {
                    Catalog catalog = new Catalog();
                    string dataProviach = "Provider=Microsoft.ACE.OLEDB.12.0;";
                    // The 64-bit check runs after the version check and forces ACE, so bitness
                    // overrides the configured version. For example, a 32-bit process with V2003
                    // gets Jet 4.0, while a 64-bit process with V2003 gets ACE 12.0.
                    if (Global.appConfig.DBVerForRead == AllEnum.MDBType.V2003)
                    {
                        dataProviach = "Provider=Microsoft.Jet.OLEDB.4.0;";
                    }
                    if (MDBHelper.isx64PlateFormRunMode())
                    {
                        dataProviach = "Provider=Microsoft.ACE.OLEDB.12.0;";
                    }
                    string connectionString = dataProviach + "Data Source=" + fullPath + ";";
                    if (!string.IsNullOrEmpty(dbPassWord))
                    {
                        // The password keyword follows the process bitness rather than the chosen
                        // provider. Example for a 32-bit process, V2003 and password pw:
                        // Provider=Microsoft.Jet.OLEDB.4.0;Data Source=x.mdb;Jet OLEDB:Database
                        // Password=pw;
                        if (MDBHelper.isx64PlateFormRunMode())
                        {
                            connectionString = dataProviach + "Data Source=" + fullPath + ";ACE OLEDB:Database Password=" + dbPassWord + ";";
                        }
                        else
                        {
                            connectionString = dataProviach + "Data Source=" + fullPath + ";Jet OLEDB:Database Password=" + dbPassWord + ";";
                        }
                    }
                    // ADOX Catalog.Create writes the new file; Engine Type=5 requests the Jet 4.0
                    // file format and is appended after the trailing semicolon of the built
                    // string.
                    catalog.Create(connectionString + "Jet OLEDB:Engine Type=5");
                    catalog = null;
                    msg = string.Concat(new string[] { "create DBFile:[", fullPath, "]" });
                }

                catch (Exception msg1)
                {
                    msg = "Create DB Ex:" + msg1.Message;
                    return false;
                }
            }
            // Success is judged by whether the file exists afterwards, not by the Create call
            // alone.
            return File.Exists(fullPath);
        }

        /// <summary>
        /// 创建指定数据表（列名完全自定义）
        /// </summary>
        /// <param name="fullPath">完整数据库文件路径</param>
        /// <param name="tableName">表名</param>
        /// <param name="columnList">列名集合</param>
        /// <param name="msg">操作结果</param>
        /// <param name="dbPassWord">数据库访问密码</param>
        /// <param name="AutoIncrement">是否自增数据ID，将生成ID列，带下划线则不会被添加上去</param>
        /// <returns>创建结果</returns>
        public static bool CreateDBTable(string fullPath, string tableName, ArrayList columnList, ref string msg, string dbPassWord = "", bool AutoIncrement = false)
        {
            Catalog catalog = new Catalog();
            string dataProviach = "Provider=Microsoft.ACE.OLEDB.12.0;";
            if (Global.appConfig.DBVerForRead == AllEnum.MDBType.V2003)
            {
                dataProviach = "Provider=Microsoft.Jet.OLEDB.4.0;";
            }
            if (MDBHelper.isx64PlateFormRunMode())
            {
                dataProviach = "Provider=Microsoft.ACE.OLEDB.12.0;";
            }
            string connectionString = dataProviach + "Data Source=" + fullPath + ";";
            if (!string.IsNullOrEmpty(dbPassWord))
            {
                if (MDBHelper.isx64PlateFormRunMode())
                {
                    connectionString = dataProviach + "Data Source=" + fullPath + ";ACE OLEDB:Database Password=" + dbPassWord + ";";
                }
                else
                {
                    connectionString = dataProviach + "Data Source=" + fullPath + ";Jet OLEDB:Database Password=" + dbPassWord + ";";
                }
            }
            // Both connections are opened before the try, so a wrong path or password throws to
            // the caller instead of returning false; the OleDb connection is only opened and
            // closed here, while ADOX works through the ADODB connection.
            OleDbConnection oleDbConnection = new OleDbConnection(connectionString);
            oleDbConnection.Open();
            ADODB.Connection connection = new ADODB.Connection();
            connection.Open(connectionString, null, null, -1);
            catalog.ActiveConnection = connection;
            Table table = new Table();
            table.ParentCatalog = catalog;
            table.Name = tableName;
            Column column;
            if (AutoIncrement)
            {
                column = new Column();
                // ParentCatalog is set before Properties is used because ADOX exposes the
                // provider-specific AutoIncrement property only once the column is bound to a
                // catalog; the ID column is appended first, so it becomes the table's first
                // column.
                column.ParentCatalog = catalog;
                column.Type = DataTypeEnum.adInteger;
                column.Name = "ID";
                column.Properties["AutoIncrement"].Value = true;
                table.Columns.Append(column, DataTypeEnum.adInteger, 0);
                msg = "add ID Column";
            }
            IEnumerator enumerator = columnList.GetEnumerator();
            while (enumerator.MoveNext())
            {
                // Each entry must be a string, or InvalidCastException is thrown here outside the
                // try. Every user column is created as adVarWChar of length 500, so all data is
                // stored as text.
                string columnName = (string)enumerator.Current;
                column = new Column();
                column.ParentCatalog = catalog;
                column.Name = columnName;
                table.Columns.Append(column, DataTypeEnum.adVarWChar, 500);
            }
            // The key named PrimaryKey is added only together with the ID column, so without
            // AutoIncrement the table has no key. msg is overwritten at each stage and in the end
            // reflects only whether the table append succeeded.
            if (AutoIncrement)
            {
                msg = "set PrimaryKey Column:ID";
                //添加主键约束
                table.Keys.Append("PrimaryKey", KeyTypeEnum.adKeyPrimary, "ID", "", "");

            }
            // The table reaches the database only through Tables.Append; a duplicate table name or
            // an invalid column definition fails here and is reported through msg with a false
            // result.
            try
            {
                catalog.Tables.Append(table);
                msg = "create table success";
                table = null;
                catalog = null;
                oleDbConnection.Close();
                return true;
            }
            catch (Exception ex)
            {
                oleDbConnection.Close();
                msg = ex.Message;
                return false;
            }
        }
        /// <summary>
        /// 执行SQL语句 主要用于批量插入，需要更快速度，不建议高并发多线程情况下使用
        /// </summary>
        /// <param name="fullPath">完整文件路径</param>
        /// <param name="sql">要执行的语句</param>
        /// <param name="msg">操作结果</param>
        /// <param name="dbPassWord">密码</param>
        /// <returns></returns>
        public static int ExecuteNonQuery(string fullPath, string sql, ref string msg, string dbPassWord = "")
        {
            // -1 is returned when opening or executing fails, and msg is written only on failure,
            // so callers must test the return value rather than msg.
            int result = -1;
            string dataProviach = "Provider=Microsoft.ACE.OLEDB.12.0;";
            if (Global.appConfig.DBVerForRead == AllEnum.MDBType.V2003)
            {
                dataProviach = "Provider=Microsoft.Jet.OLEDB.4.0;";
            }
            if (MDBHelper.isx64PlateFormRunMode())
            {
                dataProviach = "Provider=Microsoft.ACE.OLEDB.12.0;";
            }
            string connectionString = dataProviach + "Data Source=" + fullPath + ";";
            if (!string.IsNullOrEmpty(dbPassWord))
            {
                if (MDBHelper.isx64PlateFormRunMode())
                {
                    connectionString = dataProviach + "Data Source=" + fullPath + ";ACE OLEDB:Database Password=" + dbPassWord + ";";
                }
                else
                {
                    connectionString = dataProviach + "Data Source=" + fullPath + ";Jet OLEDB:Database Password=" + dbPassWord + ";";
                }
            }
            OleDbConnection oleDbConnection = new OleDbConnection(connectionString);
            try
            {
                oleDbConnection.Open();
                OleDbCommand oleDbCommand = new OleDbCommand(sql, oleDbConnection);
                // The result is the number of rows affected as reported by the provider, for
                // example 1 for a single INSERT built by ConstructInsertSql.
                result = oleDbCommand.ExecuteNonQuery();
                oleDbConnection.Close();
            }
            //如果异常直接释放连接
            catch (Exception ex)
            {
                oleDbConnection.Close();
                msg = ex.Message;
            }
            return result;
        }

        /// <summary>
        /// 根据DICT 生成插入语句（此处值全是字符串型，如果想优化，表中列属性严格限定为，数字型为Integer，字符型为Varchar）
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="data">键值对数组（列名-值集合）</param>
        /// <returns></returns>
        public static string ConstructInsertSql(string tableName, Dictionary<string, string> data)
        {
            StringBuilder sb = new StringBuilder();
            ArrayList keyList = new ArrayList();
            ArrayList valueList = new ArrayList();
            string keys;
            string values;
            // Keys and values are copied into parallel lists in the dictionary's enumeration
            // order, and that order fixes the column order of the generated statement.
            foreach (KeyValuePair<string, string> kv in data)
            {
                keyList.Add(kv.Key);
                valueList.Add(kv.Value);
            }
            keys = "";
            values = "";
            for (int i = 0; i < keyList.Count; i++)
            {                
                // Column names are wrapped in brackets with any closing bracket doubled, and
                // values are wrapped in single quotes with any quote doubled; a null value becomes
                // '' because Convert.ToString of a null object returns an empty string.
                keys += "[" + Convert.ToString(keyList[i]).Replace("]", "]]") + "]";
                values += "'" + Convert.ToString(valueList[i]).Replace("'", "''") + "'";
                if (i != keyList.Count - 1)
                {
                    keys += ",";
                    values += ",";
                }
            }
            // tableName is inserted as given, without brackets or escaping. Example: table T with
            // SN=A'1 and IMEI=123 produces INSERT INTO T([SN],[IMEI]) VALUES ('A''1','123'), while
            // an empty dictionary produces INSERT INTO T() VALUES ().
            sb.Append(" INSERT INTO ");
            sb.Append(tableName);
            sb.Append("(");
            sb.Append(keys);
            sb.Append(") VALUES (");
            sb.Append(values);
            sb.Append(")");
            return sb.ToString();
        }

        /// <summary>
        /// 执行指定语句读取数据
        /// </summary>
        /// <param name="conditionValue">条件值</param>
        /// <param name="dbPassWord">数据库密码</param>
        /// <param name="mdbFile">数据库文件</param>
        /// <param name="dbTableName">数据库表名</param>
        /// <param name="Dbdata">读取结果</param>
        /// <param name="msg">操作结果</param>
        /// <param name="condition">查询条件 0IMEI 1SN 2MAC</param>
        /// <returns>成功返回true</returns>
        public static bool ReadDB(string conditionValue, string dbPassWord, string mdbFile, string dbTableName, ref Dictionary<string, string> Dbdata, ref string msg, AllEnum.SelectCondition condition = AllEnum.SelectCondition.IMEI, int readiccid = 0)
        {
            // A missing file is reported before Dbdata is touched, so in that case the caller
            // keeps its previous dictionary.
            if (!File.Exists(mdbFile))
            {
                msg = "MDB Not Exist:" + mdbFile;
                return false;
            }
            // A fresh dictionary replaces whatever the caller passed in, so a successful call with
            // no matching row returns true with an empty Dbdata.
            Dbdata = new Dictionary<string, string>();
            try
            {
                string dataProviach = "Provider=Microsoft.ACE.OLEDB.12.0;";
                if (Global.appConfig.DBVerForRead == AllEnum.MDBType.V2003)
                {
                    dataProviach = "Provider=Microsoft.Jet.OLEDB.4.0;";
                }
                if (MDBHelper.isx64PlateFormRunMode())
                {
                    dataProviach = "Provider=Microsoft.ACE.OLEDB.12.0;";
                }
                string connectionString = dataProviach + "Data Source=" + mdbFile + ";";
                if (!string.IsNullOrEmpty(dbPassWord))
                {
                    if (MDBHelper.isx64PlateFormRunMode())
                    {
                        connectionString = dataProviach + "Data Source=" + mdbFile + ";ACE OLEDB:Database Password=" + dbPassWord + ";";
                    }
                    else
                    {
                        connectionString = dataProviach + "Data Source=" + mdbFile + ";Jet OLEDB:Database Password=" + dbPassWord + ";";
                    }
                }
                DataTable dataTable = new DataTable();
                OleDbConnection oleDbConnection = new OleDbConnection(connectionString);
                oleDbConnection.Open();
                OleDbCommand oleDbCommand = oleDbConnection.CreateCommand();
                string cmdTxt = "";
                // SN and MAC select their column directly; every other condition value, IMEI
                // included, falls into the readiccid branch.
                if (condition == AllEnum.SelectCondition.SN)
                {
                    cmdTxt = "SELECT * FROM " + dbTableName + "  where SN =?;";
                    
                }
                else if (condition == AllEnum.SelectCondition.MAC)
                {
                    cmdTxt = "SELECT * FROM " + dbTableName + "  where MAC =?;";
                    
                }
                else
                {
                    // readiccid selects the column: 0 IMEI, 1 ICCID, 2 VICCID, 3 ESIMICCID, 4
                    // ESIM2ICCID, 5 ESIM3ICCID, 6 PCBASN. Any other number leaves cmdTxt empty, so
                    // ExecuteReader throws and the catch returns false.
                    if (readiccid == 0)
                    {
                        // Only the IMEI lookup adjusts its input: a 14-character value has the
                        // result of Global.GetIMEICheckDigit appended before matching, and values
                        // of other lengths are used as given. A null conditionValue throws here
                        // and is caught.
                        if (conditionValue.Length == 14)
                        {
                            conditionValue = conditionValue + Global.GetIMEICheckDigit(conditionValue).ToString();
                        }
                        cmdTxt = $"SELECT * FROM {dbTableName}  where IMEI =?;";
                    }
                    else if (readiccid == 1)
                    {
                        cmdTxt = "SELECT * FROM " + dbTableName + "  where ICCID =?;";
                    }
                    else if (readiccid == 2)
                    {
                        cmdTxt = "SELECT * FROM " + dbTableName + "  where VICCID =?;";
                    }
                    else if (readiccid == 3)
                    {
                        cmdTxt = "SELECT * FROM " + dbTableName + "  where ESIMICCID =?;";
                    }
                    else if (readiccid == 4)
                    {
                        cmdTxt = "SELECT * FROM " + dbTableName + "  where ESIM2ICCID =?;";
                    }
                    else if (readiccid == 5)
                    {
                        cmdTxt = "SELECT * FROM " + dbTableName + "  where ESIM3ICCID =?;";
                    }
                    else if (readiccid == 6)
                    {
                        cmdTxt = "SELECT * FROM " + dbTableName + "  where PCBASN =?;";
                    }
                }
                // The lookup value is bound through one positional ? parameter, while the table
                // name is concatenated into the command text.
                oleDbCommand.CommandText = cmdTxt;
                oleDbCommand.Parameters.AddWithValue("?", (object)conditionValue ?? DBNull.Value);
                OleDbDataReader oleDbDataReader = oleDbCommand.ExecuteReader();
                int fieldCount = oleDbDataReader.FieldCount;
                string fieldName = null;
                string fieldValue = null;
                bool breakFlag = false;
                // Only the first matching row is copied, because breakFlag is set after the first
                // pass and any further rows are ignored.
                while (oleDbDataReader.Read() && !breakFlag)
                {
                    for (int i = 0; i < fieldCount; i++)
                    {
                        fieldName = oleDbDataReader.GetName(i).Trim();
                        // Column names and values are trimmed, and a DBNull value becomes an empty
                        // string through ToString.
                        fieldValue = (oleDbDataReader[fieldName] == null) ? "" : oleDbDataReader[fieldName].ToString().Trim();
                        // Add throws if two column names are equal after trimming, which sends the
                        // call to the catch with Dbdata set to null.
                        Dbdata.Add(fieldName, fieldValue);
                    }
                    breakFlag = true;
                }
                oleDbDataReader.Close();
                oleDbConnection.Close();
                return true;
            }
            catch (Exception ex)
            {
                // On any failure Dbdata is set to null rather than left empty, so callers must
                // check the return value before using it.
                Dbdata = null;
                string ss = "Select Ex:" + ex.Message;
                msg = ss;
                return false;
            }
        }
    }
}
