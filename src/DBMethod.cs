/*
 * Static helpers for moving data between ADO.NET DataSets, DataTables and DataRows, mapping rows
 * onto plain objects, and doing bulk work on rows. Copying between tables matches columns by name,
 * and the row-copying overloads all go through the shared loadDr routine. Most helpers that change
 * rows finish with AcceptChanges, so the copied or edited rows are left Unchanged rather than
 * Added or Modified. Other helpers flip a "Selected" column, sum a column, and build a quoted SQL
 * IN list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace Services.PUBLIC
{
    /// <summary>
    /// 资料库接合的方法区
    /// </summary>
    public class DBMethod
    {
        /// <summary>
        /// 转换DR内容DBNull值 to zero of string类型
        /// </summary>
        /// <param name="dr">汇入的DataRow对象</param>
        /// <returns>返回DataRow对象</returns>
        public static T disposeRowDBNullValue<T>(T dr) where T : DataRow
        {
            // A null row is handed straight back.
            if (null == dr) return dr;

            for (int i = 0; i < dr.Table.Columns.Count; i++)
            {
                if (dr[i] == DBNull.Value)
                {
                    // The choice rests on the lowercased CLR type name. For example, "String" and
                    // "Char" get "", "DateTime" gets DateTime.MaxValue, and anything else, such as
                    // "Int32" or "Decimal", gets 0.
                    string t = dr.Table.Columns[i].DataType.Name.ToLower();
                    if (t.Contains("char") || t.Contains("text") || t.Contains("string"))
                    {
                        dr[i] = "";
                    }
                    else
                    {
                        if (t.Contains("date"))
                        {
                            dr[i] = DateTime.MaxValue;
                        }
                        else
                        {
                            dr[i] = 0;
                        }
                    }
                }
            }
            return dr;
        }
        /// <summary>
        /// 转换DR内容DBNull值 to zero of string类型
        /// </summary>
        /// <param name="dr">汇入的DataRow对象</param>
        /// <returns>返回DataRow对象</returns>
        public static T DisposeRowDBNullValue<T>(DataRow dr)where T : DataRow
        {
            // The row is cleaned in place and then cast to T; the cast throws InvalidCastException
            // when the row is not really a T.
            return (T)disposeRowDBNullValue<DataRow>(dr);
        }

        /// <summary>
        /// 从别的DataSet里取得同名的Table数据导入（同名表不存在不导入）
        /// </summary>
        public static void LoadDataSetFrmDS<T>(T t, DataSet ds) where T : DataSet, new()
        {
            if (null == t) t = new T();
            // Constraints are turned off before merging, so merged rows that break keys or
            // relations do not throw. The setting stays off after the method returns.
            t.EnforceConstraints = false;//关闭数据一致性检查

            foreach (DataTable dt in t.Tables)
            {
                string tableName = dt.TableName;
                // Only tables that exist under the same name in both sets and have rows in the
                // source are merged. Other tables in t are left as they are.
                if (ds.Tables.Contains(tableName) && ds.Tables[tableName].Rows.Count > 0)
                    t.Tables[tableName].Merge(ds.Tables[tableName]);
            }
            // Accepting changes marks every merged row Unchanged instead of Added.
            t.AcceptChanges();//确认更改
        }
        /// <summary>
        /// 从别的DataSet里取得同名的Table数据导入
        /// </summary>
        /// <param name="tableName">t里的表名(ds里有同名表就取同名表，否则默认第一个表)</param>
        public static void LoadDataSetFrmDS<T>(T t, DataSet ds, string tableName) where T : DataSet, new()
        {
            if (null == t) t = new T();
            t.EnforceConstraints = false;//关闭数据一致性检查
            if (t.Tables.Contains(tableName))
            {
                DataTable copyFrmDt;
                // If ds has no table with this name, rows come from its first table. If ds has no
                // tables, nothing is copied.
                if (ds.Tables.Contains(tableName)) copyFrmDt = ds.Tables[tableName];
                else copyFrmDt = ds.Tables.Count > 0 ? ds.Tables[0] : null;//默认第一个表

                if (null != copyFrmDt)
                {
                    // loadDr copies each source row column by column, taking only columns whose
                    // names exist in both tables.
                    loadDr(t.Tables[tableName], copyFrmDt.Select());
                }
            }

            t.AcceptChanges();//确认更改
        }

        public static void LoadDataSetFrmDS<T>(T t, DataTable dt, string tableName) where T : DataSet, new()
        {
            if (null == t) t = new T();
            t.EnforceConstraints = false;//关闭数据一致性检查
            if (t.Tables.Contains(tableName))
            {
                if (null != dt)
                {
                    // Works like the DataSet overload, except the source table is given directly
                    // and a null table copies nothing.
                    loadDr(t.Tables[tableName], dt.Select());
                }
            }

            t.AcceptChanges();//确认更改
        }

        /// <summary>
        /// 载入DataRow数组
        /// </summary>
        public static void LoadDataRow<T>(T t, DataRow[] dataRow) where T : DataSet, new()
        {
            LoadDataRow(t, dataRow, null);
        }
        /// <summary>
        /// 载入DataRow数组
        /// </summary>
        public static void LoadDataRow<T>(T t, DataRow dataRow) where T : DataSet, new()
        {
            // The single row is wrapped in an array so it goes through the array overload.
            DataRow[] tmp = { dataRow };
            LoadDataRow(t, tmp);
        }
        /// <summary>
        /// 载入DataRow数组
        /// </summary>
        /// <param name="tableName">t里可用的表名</param>
        public static void LoadDataRow<T>(T t, DataRow[] dataRow, string tableName) where T : DataSet, new()
        {
            if (null == t) t = new T();
            t.EnforceConstraints = false;//关闭数据一致性检查
            // An empty array copies nothing; a null array throws here.
            if (dataRow.Length > 0)
            {
                // By default the target is the table in t whose name matches the first row's own
                // table. A non-empty tableName overrides this, and only that one table has its
                // changes accepted.
                string tname = dataRow[0].Table.TableName;//dr取同名
                if (!string.IsNullOrEmpty(tableName)) tname = tableName;//按指定

                if (t.Tables.Contains(tname))
                {
                    DataTable dt = t.Tables[tname];
                    loadDr(dt, dataRow);
                    dt.AcceptChanges();
                }
            }
        }
        /// <summary>
        /// 从DataSet中导入DataRow
        /// </summary>
        public static void LoadDataRowFrmDS<T>(T t, DataSet ds) where T : DataSet, new()
        {
            if (null == t) t = new T();
            t.EnforceConstraints = false;//关闭数据一致性检查

            foreach (DataTable dt in t.Tables)
            {
                string tableName = dt.TableName;//dr取同名
                if (ds.Tables.Contains(tableName) && ds.Tables[tableName].Rows.Count > 0)
                {
                    foreach (DataRow row in ds.Tables[tableName].Rows)
                    {
                        DataRow newRow = dt.NewRow();
                        // The loop walks the source columns and skips any the target lacks. It
                        // gives the same column matching as loadDr, which walks the target columns
                        // instead.
                        for (int i = 0; i < ds.Tables[tableName].Columns.Count; i++)
                        {
                            string columnName = ds.Tables[tableName].Columns[i].ColumnName;
                            if (dt.Columns.Contains(columnName))
                            {
                                newRow[columnName] = row[columnName];
                            }
                        }
                        dt.Rows.Add(newRow);
                    }
                }
            }
            t.AcceptChanges();//确认更改
        }
        /// <summary>
        /// 将一个数据行中内容导入一个表中
        /// </summary>
        private static void loadDr(DataTable dt, DataRow[] dataRow)
        {
            foreach (DataRow row in dataRow)
            {
                DataRow r = dt.NewRow();
                // Target columns with no same-named source column keep the defaults that NewRow
                // gave them.
                for (int i = 0; i < dt.Columns.Count; i++)
                {
                    string cname = dt.Columns[i].ColumnName;
                    if (row.Table.Columns.Contains(cname))
                    {
                        r[cname] = row[cname];
                    }
                }
                dt.Rows.Add(r);
            }
        }

        /// <summary>
        /// 根据指定条件获取DataRow，并封装成对象
        /// </summary>
        /// <typeparam name="T">对象</typeparam>
        /// <returns></returns>
        public static T LoadModeValue<T>(DataRow row) where T : new()
        {
            T t = new T();
            Type type = typeof(T);
            // Public properties are matched to columns by exact name. Properties with no column,
            // or whose cell is DBNull, keep the values given by T's constructor.
            PropertyInfo[] p = type.GetProperties();
            foreach (PropertyInfo m in p)
            {
                if (row.Table.Columns.Contains(m.Name) && row[m.Name] != null && row[m.Name] != DBNull.Value)
                {
                    // Nullable DateTime properties are filled by parsing the cell's string form
                    // with Convert.ToDateTime.
                    if (m.PropertyType == typeof(Nullable<DateTime>))
                    {
                        //2019-06-24 json问题
                        m.SetValue(t, Convert.ToDateTime(row[m.Name].ToString()), null);
                    }
                    else
                    {
                        // Convert.ChangeType throws when the cell cannot convert to the property
                        // type. A Nullable property takes the cell converted to its underlying type.
                        m.SetValue(t, Convert.ChangeType(row[m.Name], Nullable.GetUnderlyingType(m.PropertyType) ?? m.PropertyType), null);
                    }
                }
            }
            return t;
        }

        /// <summary>
        /// 根据指定条件获取DataTable，并封装成对象
        /// </summary>
        /// <returns></returns> 
        public static List<T> LoadModeValue<T>(DataTable table) where T : new()
        {
            List<T> list = new List<T>();

            foreach (DataRow m in table.Rows)
            {
                // Each row is mapped on its own through the single-row overload, so the list
                // follows the table's row order.
                list.Add(LoadModeValue<T>(m));
            }

            return list;
        }

        /// <summary>
        /// 判断ds是否为空
        /// </summary>
        /// <param name="ds">数据对象，可为空</param>
        /// <returns></returns>
        public static bool IsNullOrEmpty(DataSet ds)
        {
            // A set counts as empty when it is null, has no tables, or none of its tables has a
            // row.
            if (null == ds) return true;
            if (ds.Tables.Count < 1) return true;
            foreach (DataTable dt in ds.Tables)
            {
                if (dt.Rows.Count > 0) return false;
            }
            return true;
        }
        /// <summary>
        /// 2015-10-22修改：Type属性改为Selected
        /// </summary>
        public static void SetSelected(params DataTable[] dts)
        {
            // Each table gets every row's "Selected" set to true. Tables that are null, empty or
            // have no such column are skipped.
            foreach (DataTable dt in dts) SetSelected(dt, true);
        }

        public static void SetUnSelected(params DataTable[] dts)
        {
            foreach (DataTable dt in dts) SetSelected(dt, false);
        }

        public static void SetSelectedRevers(params DataTable[] dts)
        {
            foreach (DataTable dt in dts)
            {
                try
                {
                    // Rows whose Selected is null match neither filter and are left unchanged.
                    // Changes are not accepted here, so flipped rows stay Modified.
                    DataRow[] trues = dt.Select("Selected = true");
                    DataRow[] falses = dt.Select("Selected = false");
                    foreach (DataRow r in trues) r["Selected"] = false;
                    foreach (DataRow r in falses) r["Selected"] = true;
                }
                catch (Exception)
                { }
            }
        }

        private static void SetSelected(DataTable dt, bool selected)
        {
            if (dt != null && dt.Rows.Count > 0 && dt.Columns.Contains("Selected"))
            {
                foreach (DataRow row in dt.Rows) row["Selected"] = selected;
                dt.AcceptChanges();
            }
        }


        public static void SetCellValue(DataTable dt, string ColumnName, object value, Func<DataRow, bool> whereByRow)
        {
            DtForEach(dt, row =>
            {
                // Because the loop goes through DtForEach, the table's changes are accepted once
                // every row has been visited.
                if (whereByRow(row)) row[ColumnName] = value;
            });
        }

        /// <summary>
        /// 使用Selected来判斷是否被選取，只有值為true或"true"時
        /// <para>本方法将表dt的结构复制给新的DataSet（表为空时返回不含表的DataSet）</para>
        /// </summary>
        public static DataSet CopySelectedRow(DataTable dt)
        {
            DataSet ds = new DataSet();
            ds.EnforceConstraints = false;//关闭数据一致性检查

            if (dt == null || dt.Rows.Count < 1) return ds;

            // Clone copies the schema only, so the result holds nothing but the rows imported
            // below.
            ds.Tables.Add(dt.Clone());
            if (dt.TableName.Length > 0) ds.Tables[0].TableName = dt.TableName;

            if (dt.Columns.Contains("Selected"))
            {
                foreach (DataRow row in dt.Rows)
                {
                    // Equals does an exact match: a boolean true or the string "true" counts,
                    // while "True" or 1 does not. If there is no Selected column, the copied table
                    // stays empty.
                    if (row["Selected"].Equals(true) || row["Selected"].Equals("true"))
                    {
                        // ImportRow keeps the row's state and values, and the AcceptChanges call
                        // below then marks the copies Unchanged.
                        ds.Tables[0].ImportRow(row);
                    }
                }
            }

            ds.AcceptChanges();
            return ds;
        }
        /// <summary>
        /// 使用执行循环
        /// </summary>
        public static void DtForEach(DataTable dt, Action<DataRow> action)
        {
            if (dt == null || dt.Rows.Count < 1) return;
            foreach (DataRow row in dt.Rows)
            {
                action(row);
            }
            dt.AcceptChanges();
        }

        /// <returns>返回false代表出错了</returns>
        public static bool DtForEach(DataTable dt, Func<DataRow, bool> action)
        {
            if (dt == null || dt.Rows.Count < 1) return false;
            foreach (DataRow row in dt.Rows)
            {
                // The loop stops at the first row for which action returns true. In that case the
                // result is false and changes are not accepted; it is true only when every row
                // returned false.
                if (action(row) == true) return false;
            }
            dt.AcceptChanges();
            return true;
        }

        /// <summary>
        /// DataTable中删除符合条件的数据
        /// </summary>
        public static void DeleteRow(DataTable dt, Func<DataRow, bool> action)
        {
            if (dt == null || dt.Rows.Count < 1) return;
            // Going from the last row back to the first means removing a row does not shift the
            // indexes of rows still to be checked. RemoveAt takes the row out of the collection
            // instead of marking it Deleted.
            for (int rowCount = dt.Rows.Count - 1; rowCount >= 0; rowCount--)
            {
                if (action(dt.Rows[rowCount]) == true)
                {
                    dt.Rows.RemoveAt(rowCount);
                }
            }
        }
        /// <summary>
        /// 对整个列中的值进行求和（过滤条件为空，即是对DataTable整列求各）
        /// </summary>
        public static decimal ColumnSum(DataTable dt, string columnName)
        {
            return ColumnSum(dt, columnName, "");
        }

        /// <summary>
        /// 对整个列中的值进行求和
        /// </summary>
        public static decimal ColumnSum(DataTable dt, string columnName, string filter)
        {
            decimal result = 0;
            if (dt == null || dt.Rows.Count < 1) return result;
            // Compute gives DBNull when no rows match the filter; its empty string fails TryParse,
            // so the result stays 0. For example, cells 1.5 and 2 give "3.5", which parses to 3.5.
            object objResult = dt.Compute("SUM(" + columnName + ")", filter);
            decimal.TryParse(objResult.ToString(), out result);
            return result;
        }

        public static decimal TransToDecimal(object columnV)
        {
            decimal result = 0;
            if (null == columnV) return result;
            // Values that cannot be parsed, including DBNull, whose string form is empty, give 0.
            decimal.TryParse(columnV.ToString(), out result);
            return result;
        }
        /// <summary>
        /// 用于IN條件
        /// </summary>
        public static string getSql_In(object[] list)
        {
            // An empty or null list gives IN (''), which is still valid SQL.
            if (list == null || list.Length < 1) return " IN ('')";
            string sql = " IN (";
            for (int i = 0; i < list.Length; i++)
            {
                if (i > 0) sql += ",";
                // Each item is quoted and any single quote inside it is doubled. For example,
                // {"a", "b'c"} gives " IN ('a','b''c' )".
                sql += "'" + list[i].ToString().Replace("'", "''") + "'";
            }
            sql += " )";
            return sql;
        }
    }
}
