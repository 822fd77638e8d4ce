/*
 * Small list helpers for WinForms control collections, SQL IN lists and cloning. getSql_In relies
 * on isEmpty, so a null or empty list still yields usable SQL text.
 */
using System.Windows.Forms;
using System.Collections.Generic;
using System;

namespace Services.PUBLIC
{
    /// <summary>
    /// List处理方法类
    /// </summary>
    public static class ListMethod
    {
        /// <summary>
        /// 将ControlCollection转换为list
        /// </summary>
        /// <param name="ctrols"></param>
        /// <returns></returns>
        public static List<Control> getList(Control.ControlCollection ctrols)
        {
            // Items are copied into a separate list, so later changes to the control collection do
            // not alter the returned list.
            List<Control> list = new List<Control>();
            foreach (Control c in ctrols)
            {
                list.Add(c);
            }
            return list;
        }

        /// <summary>
        /// 判断是否list为空
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        public static bool isEmpty(List<string> list)
        {
            return list == null || list.Count < 1;
        }

        /// <summary>
        /// 获取in关键词的sql拼写
        /// </summary>
        public static string getSql_In(List<string> list)
        {
            // A null or empty list yields one empty literal, so the text placed inside IN (...) is
            // never blank.
            if (isEmpty(list)) return "''";
            string sql = "";
            list.ForEach(txt =>
            {
                if (sql.Length > 0) sql += ",";
                // Single quotes are doubled and null entries become empty literals, e.g. ["a",
                // "it's", null] gives 'a','it''s',''.
                sql += "'" + (txt ?? "").Replace("'", "''") + "'";
            }
            );
            return sql;
        }

        /// <summary>
        /// 将List类型字节拷贝指定List里面
        /// </summary>
        public static void CloneList<T>(this List<T> source, List<T> target) where T : class, ICloneable
        {
            if (null == target) target = new List<T>();
            // target is always cleared first, so a null source leaves it empty; each item is then
            // added as its own Clone() cast back to T.
            target.Clear();
            if (source == null) return;
            source.ForEach(delegate(T mdl)
            {
                target.Add(mdl.Clone() as T);
            }
            );
        }

    }
}
