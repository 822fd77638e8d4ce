/*
 * Serializable container for the settings of a paged query: table, where clause, selected columns,
 * ordering, page size and index, and flags. It holds no logic beyond defaults and creating its
 * extended property table on first read. The selected columns start as " * ", the numeric settings
 * at 0 and the flags at false.
 */
using System;

namespace Services.PUBLIC
{
    /// <summary>
    /// 带分页的查询条件
    /// </summary>
    [Serializable]
    public class SelectPaginationParameter
    {
        public SelectPaginationParameter() { }
        /// <summary>
        /// Only sets IsNotPagination; all other settings keep their defaults.
        /// </summary>
        public SelectPaginationParameter(bool IsNotPagination)
        {
            this.m_IsNotPagination = IsNotPagination;
        }
        #region 字段

        //扩展，传递参数类型
        private SerializableHashtable m_ExtendedProperties = null;
        /// <summary>
        /// 扩展，传递参数类型：一般用于导出
        /// </summary>
        public SerializableHashtable ExtendedProperties
        {
            get
            {
                // Created on first read, so the getter does not return null; assigning null just
                // makes the next read create a fresh empty table.
                if (this.m_ExtendedProperties == null)
                {
                    this.m_ExtendedProperties = new SerializableHashtable();
                }

                return (m_ExtendedProperties);
            }
            set
            {
                this.m_ExtendedProperties = value;
            }
        }

        /// <summary>
        /// Sql where条件
        /// </summary>
        private string m_SqlSelectCondition;
        /// <summary>
        /// Sql where条件
        /// </summary>
        public string StrSqlSelectCondition
        {
            // Stored and returned as given, with no validation or escaping here.
            get { return m_SqlSelectCondition; }
            set { m_SqlSelectCondition = value; }
        }

        /// <summary>
        /// 查询列
        /// </summary>
        private string m_SelectField = " * ";
        /// <summary>
        /// 查询列
        /// </summary>
        public string StrSelectField
        {
            // The default " * " selects every column; the surrounding spaces are part of the
            // value.
            get { return m_SelectField; }
            set { m_SelectField = value; }
        }

        /// <summary>
        /// 数据库 表名
        /// </summary>
        private string m_TableName;
        /// <summary>
        /// 数据库 表名
        /// </summary>
        public string StrTableName
        {
            get { return m_TableName; }
            set { m_TableName = value; }
        }

        /// <summary>
        /// 查询返回DataSet中的Table名称
        /// </summary>
        private string m_DsTablename;
        /// <summary>
        /// 查询返回DataSet中的Table名称
        /// </summary>
        public string StrDsTablename
        {
            get { return m_DsTablename; }
            set { m_DsTablename = value; }
        }

        /// <summary>
        /// 分页大小
        /// </summary>
        private int m_PageSize;
        /// <summary>
        /// 分页大小
        /// </summary>
        public int IntPageSize
        {
            // Defaults to 0 with no range check; whatever the caller sets is passed on unchanged.
            get { return m_PageSize; }
            set { m_PageSize = value; }
        }

        /// <summary>
        /// 请求的页码
        /// </summary>
        private int m_PageIndex;
        /// <summary>
        /// 请求的页码
        /// </summary>
        public int IntPageIndex
        {
            get { return m_PageIndex; }
            set { m_PageIndex = value; }
        }

        /// <summary>
        /// 排序规则
        /// </summary>
        private int m_OrderType;
        /// <summary>
        /// 排序规则
        /// </summary>
        public int IntOrderType
        {
            // A plain integer with no enum or check here; its meaning is left to the code that
            // reads it.
            get { return m_OrderType; }
            set { m_OrderType = value; }
        }

        private string m_OrderField;
        public string StrOrderField
        {
            get { return m_OrderField; }
            set { m_OrderField = value; }
        }

        private bool m_AllSelect = false;
        public bool BlAllSelect
        {
            get { return m_AllSelect; }
            set { m_AllSelect = value; }
        }

        /// <summary>
        /// 不加载 Pager 分页
        /// </summary>
        private bool m_IsNotPagination = false;
        /// <summary>
        /// Can also be changed after construction; the parameterless constructor leaves it false.
        /// </summary>
        public bool IsNotPagination
        {
            get { return m_IsNotPagination; }
            set { m_IsNotPagination = value; }
        }

        #endregion
    }
}
