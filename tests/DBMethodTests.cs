/*
 * Exercises DBMethod's DataTable and DataSet helpers, plus ListMethod.getSql_In, on small
 * in-memory tables and on OrderSet, a typed DataSet holding an Order table. The Table helper
 * builds every table with fixed Id, Name, Selected and Amount columns. The cases cover replacing
 * DBNull cells, loading rows into a typed set by table name, mapping rows to objects by property
 * name, setting and copying the Selected flag, walking, editing and deleting rows by condition,
 * summing a column and building SQL IN text. The assembly attribute makes xUnit run the assembly's
 * tests one at a time, so LogMethodTests, which change LogMethod's static path and _isLocal, can't
 * overlap a test that reads them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Services.PUBLIC;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class DBMethodTests
{
    /// <summary>A typed DataSet as a calling program would have: an Order table keyed on Id.</summary>
    public class OrderSet : DataSet
    {
        /// <summary>
        /// Id is the primary key, so this table can't hold two rows with the same Id; every load
        /// below uses distinct Ids, and the assertions check the order in which they arrive.
        /// </summary>
        public OrderSet()
        {
            DataTable t = Tables.Add("Order");
            t.Columns.Add("Id", typeof(int));
            t.Columns.Add("Name", typeof(string));
            t.PrimaryKey = new[] { t.Columns["Id"] };
        }
    }

    /// <summary>
    /// Nullable When and Amount let the mapping test show a DBNull cell turning into null; there is
    /// no Selected property, so that source column has nothing to land in.
    /// </summary>
    public class Order
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public DateTime? When { get; set; }
        public decimal? Amount { get; set; }
    }

    /// <summary>
    /// Each row array must give Id, Name, Selected and Amount in that order; called with no rows,
    /// it gives the empty table that several tests use as an edge case.
    /// </summary>
    static DataTable Table(string name, params object[][] rows)
    {
        DataTable t = new DataTable(name);
        t.Columns.Add("Id", typeof(int));
        t.Columns.Add("Name", typeof(string));
        t.Columns.Add("Selected", typeof(bool));
        t.Columns.Add("Amount", typeof(decimal));
        foreach (object[] r in rows) t.Rows.Add(r);
        return t;
    }

    [Fact]
    public void DBNullCellsBecomeEmptyZeroOrMaxDate()
    {
        DataTable t = new DataTable();
        t.Columns.Add("S", typeof(string));
        t.Columns.Add("N", typeof(int));
        t.Columns.Add("D", typeof(DateTime));
        t.Columns.Add("M", typeof(decimal));
        // One DBNull cell each of string, int and DateTime, next to a set decimal, shows the
        // replacement per column type: text becomes "", a number 0, a date DateTime.MaxValue, and
        // a set value is kept; the row is changed in place and returned.
        DataRow r = t.Rows.Add(DBNull.Value, DBNull.Value, DBNull.Value, 7m);
        Assert.Same(r, DBMethod.disposeRowDBNullValue(r));
        Assert.Equal(new object[] { "", 0, DateTime.MaxValue, 7m }, r.ItemArray);

        DataRow r2 = t.Rows.Add(DBNull.Value, 3, DBNull.Value, DBNull.Value);
        // The generic overload replaces in the same way; here the decimal is the DBNull cell, so
        // it becomes 0m while the int 3 stays.
        DBMethod.DisposeRowDBNullValue<DataRow>(r2);
        Assert.Equal(new object[] { "", 3, DateTime.MaxValue, 0m }, r2.ItemArray);
        // A null row gives null back rather than throwing.
        Assert.Null(DBMethod.disposeRowDBNullValue<DataRow>(null));
    }

    [Fact]
    public void TypedDataSetIsFilledFromDataSetTableAndRows()
    {
        DataSet ds = new DataSet();
        ds.Tables.Add(Table("Order", new object[] { 1, "a", true, 1m }));
        ds.Tables.Add(Table("Other", new object[] { 9, "z", true, 1m }));
        OrderSet t = new OrderSet();
        // Without a table name, only the source table whose name matches a table of the typed set
        // is loaded: Order's row 1 arrives and Other is not added.
        DBMethod.LoadDataSetFrmDS(t, ds);
        Assert.Equal(1, t.Tables["Order"].Rows.Count);
        Assert.Single(t.Tables);

        // No table of that name in the source: the first one is taken.
        DataSet other = new DataSet();
        other.Tables.Add(Table("Else", new object[] { 2, "b", false, 2m }));
        DBMethod.LoadDataSetFrmDS(t, other, "Order");
        // An empty source DataSet adds nothing.
        DBMethod.LoadDataSetFrmDS(t, new DataSet(), "Order");
        // A lone DataTable goes into the named target table whatever its own name, so row 3 is
        // added; a target name the typed set lacks, as in the next call, adds nothing.
        DBMethod.LoadDataSetFrmDS(t, Table("x", new object[] { 3, "c", false, 3m }), "Order");
        DBMethod.LoadDataSetFrmDS(t, Table("x", new object[] { 4, "d", false, 3m }), "Missing");
        // The four loads give 1 from the first call, 2 from Else as the first table, 3 from the
        // DataTable, and no 4.
        Assert.Equal(new[] { 1, 2, 3 }, t.Tables["Order"].Rows.Cast<DataRow>().Select(r => (int)r["Id"]));
        // Loaded rows are accepted, so they read as Unchanged rather than Added.
        Assert.Equal(DataRowState.Unchanged, t.Tables["Order"].Rows[2].RowState);

        DataTable src = Table("Order", new object[] { 5, "e", true, 1m }, new object[] { 6, "f", true, 1m });
        OrderSet rows = new OrderSet();
        // A single row goes into the typed table named like its own table, Order, so 5 is added.
        DBMethod.LoadDataRow(rows, src.Rows[0]);
        // Rows from table x land in Order because that name is given; in the next call, without a
        // name, 8 finds no x table and is dropped, and an empty array changes nothing.
        DBMethod.LoadDataRow(rows, new[] { Table("x", new object[] { 7, "g", true, 1m }).Rows[0] }, "Order");
        DBMethod.LoadDataRow(rows, new[] { Table("x", new object[] { 8, "h", true, 1m }).Rows[0] });
        DBMethod.LoadDataRow(rows, new DataRow[0]);
        Assert.Equal(new[] { 5, 7 }, rows.Tables["Order"].Rows.Cast<DataRow>().Select(r => (int)r["Id"]));

        DataSet narrow = new DataSet();
        DataTable n = narrow.Tables.Add("Order");
        n.Columns.Add("Id", typeof(int));
        n.Rows.Add(10);
        OrderSet byName = new OrderSet();
        // Copying is by column name: the source has only Id, so the Name cell stays DBNull.
        DBMethod.LoadDataRowFrmDS(byName, narrow);
        Assert.Equal(10, byName.Tables["Order"].Rows[0]["Id"]);
        Assert.Equal(DBNull.Value, byName.Tables["Order"].Rows[0]["Name"]);
    }

    [Fact]
    public void RowsMapToObjectsByPropertyName()
    {
        // The second row has a DBNull Name, and When, added after both rows exist, is DBNull in
        // that row too.
        DataTable t = Table("Order", new object[] { 1, "a", true, 2.5m }, new object[] { 2, DBNull.Value, false, 0m });
        t.Columns.Add("When", typeof(DateTime));
        t.Rows[0]["When"] = new DateTime(2026, 3, 4);
        // Each column goes into the Order property of the same name, including the nullable
        // decimal and DateTime; Selected has no property and is passed over.
        Order o = DBMethod.LoadModeValue<Order>(t.Rows[0]);
        Assert.Equal(1, o.Id);
        Assert.Equal("a", o.Name);
        Assert.Equal(2.5m, o.Amount);
        Assert.Equal(new DateTime(2026, 3, 4), o.When);

        // The table overload gives one object per row, in order, and reads DBNull as null for both
        // the string property and the DateTime? property.
        List<Order> all = DBMethod.LoadModeValue<Order>(t);
        Assert.Equal(2, all.Count);
        Assert.Null(all[1].Name);
        Assert.Null(all[1].When);
    }

    [Fact]
    public void DataSetWithoutRowsIsEmpty()
    {
        DataSet ds = new DataSet();
        // A null set and a set with no tables are empty; one table with rows makes the set
        // non-empty, and clearing those rows makes it empty again even though both tables remain.
        Assert.True(DBMethod.IsNullOrEmpty(null));
        Assert.True(DBMethod.IsNullOrEmpty(ds));
        ds.Tables.Add(Table("a"));
        ds.Tables.Add(Table("b", new object[] { 1, "x", true, 1m }));
        Assert.False(DBMethod.IsNullOrEmpty(ds));
        ds.Tables["b"].Rows.Clear();
        Assert.True(DBMethod.IsNullOrEmpty(ds));
    }

    [Fact]
    public void SelectedColumnIsSetClearedFlippedAndCopied()
    {
        // The third row's Selected is DBNull.
        DataTable t = Table("Order", new object[] { 1, "a", false, 1m }, new object[] { 2, "b", false, 1m }, new object[] { 3, "c", DBNull.Value, 1m });
        DataTable plain = new DataTable();
        plain.Columns.Add("X");
        plain.Rows.Add("x");
        // All three rows, the DBNull one included, become true; plain, which has no Selected
        // column, is passed over, and null is accepted as the last argument. The changes are
        // accepted, so the first row, Added before, now reads Unchanged.
        DBMethod.SetSelected(t, plain, null);
        Assert.All(t.Rows.Cast<DataRow>(), r => Assert.Equal(true, r["Selected"]));
        Assert.Equal(DataRowState.Unchanged, t.Rows[0].RowState);
        DBMethod.SetUnSelected(t);
        Assert.All(t.Rows.Cast<DataRow>(), r => Assert.Equal(false, r["Selected"]));

        t.Rows[1]["Selected"] = true;
        t.Rows[2]["Selected"] = DBNull.Value;
        // Flipping turns false into true and true into false but leaves DBNull as it is, giving
        // true, false, DBNull.
        DBMethod.SetSelectedRevers(plain, t);
        Assert.Equal(new object[] { true, false, DBNull.Value }, t.Rows.Cast<DataRow>().Select(r => r["Selected"]));

        // Only rows whose Selected is true are copied, into a new DataSet whose single table keeps
        // the source name; here that is just Id 1.
        DataSet copy = DBMethod.CopySelectedRow(t);
        Assert.Equal("Order", copy.Tables[0].TableName);
        Assert.Equal(1, copy.Tables[0].Rows[0]["Id"]);
        Assert.Single(copy.Tables[0].Rows);
        // With no selected rows, the result has no table at all, not an empty one.
        Assert.Empty(DBMethod.CopySelectedRow(Table("none")).Tables);

        // Text cells count only when they read exactly "true"; the table has no name.
        DataTable text = new DataTable();
        text.Columns.Add("Selected", typeof(string));
        text.Rows.Add("true");
        text.Rows.Add("True");
        Assert.Single(DBMethod.CopySelectedRow(text).Tables[0].Rows);
    }

    [Fact]
    public void RowsAreWalkedEditedAndDeletedByCondition()
    {
        DataTable t = Table("Order", new object[] { 1, "a", false, 1m }, new object[] { 2, "b", false, 2m }, new object[] { 3, "c", false, 3m });
        // Starting from Unchanged rows lets the following assertions tell accepted edits from
        // pending ones.
        t.AcceptChanges();
        // Name is set only where the condition holds (Id 2 and 3), and the edits are accepted, so
        // row 1 stays Unchanged.
        DBMethod.SetCellValue(t, "Name", "z", r => (int)r["Id"] > 1);
        Assert.Equal(new[] { "a", "z", "z" }, t.Rows.Cast<DataRow>().Select(r => (string)r["Name"]));
        Assert.Equal(DataRowState.Unchanged, t.Rows[1].RowState);

        int seen = 0;
        // The cast picks the Action overload, which visits every row and returns nothing.
        DBMethod.DtForEach(t, (Action<DataRow>)(r => seen++));
        Assert.Equal(3, seen);

        // A true answer stops the walk and leaves the edits so far pending.
        Assert.False(DBMethod.DtForEach(t, (Func<DataRow, bool>)(r => { r["Amount"] = 0m; return (int)r["Id"] == 2; })));
        Assert.Equal(DataRowState.Modified, t.Rows[0].RowState);
        Assert.Equal(3m, t.Rows[2]["Amount"]);
        // When no row answers true, every row is visited and the result is true; a table with no
        // rows gives false.
        Assert.True(DBMethod.DtForEach(t, (Func<DataRow, bool>)(r => false)));
        Assert.False(DBMethod.DtForEach(Table("empty"), (Func<DataRow, bool>)(r => false)));

        // Neighbouring rows that match are both removed.
        DBMethod.DeleteRow(t, r => (int)r["Id"] >= 2);
        // Single throws unless exactly one row is left, so this also checks that Id 2 and Id 3 are
        // both gone.
        Assert.Equal(1, t.Rows.Cast<DataRow>().Single()["Id"]);
    }

    [Fact]
    public void ColumnIsSummedAndDecimalRead()
    {
        DataTable t = Table("Order", new object[] { 1, "a", true, 1.5m }, new object[] { 2, "b", false, 2m });
        // 1.5 + 2 = 3.5 over all rows; the filter uses DataTable expression syntax and keeps only
        // Id 2, giving 2; no match, or a null table, gives 0.
        Assert.Equal(3.5m, DBMethod.ColumnSum(t, "Amount"));
        Assert.Equal(2m, DBMethod.ColumnSum(t, "Amount", "Selected = false"));
        Assert.Equal(0m, DBMethod.ColumnSum(t, "Amount", "Id > 5"));
        Assert.Equal(0m, DBMethod.ColumnSum(null, "Amount"));

        // Text that parses becomes the decimal; text that doesn't, and null, give 0.
        Assert.Equal(12.5m, DBMethod.TransToDecimal("12.5"));
        Assert.Equal(0m, DBMethod.TransToDecimal("abc"));
        Assert.Equal(0m, DBMethod.TransToDecimal(null));
    }

    [Fact]
    public void SqlInListQuotesEveryValue()
    {
        // Every value, the int 3 included, is quoted and any single quote doubled, as in
        // 'O''Neil', with a space before the closing bracket; an empty array gives one empty quote
        // pair. ListMethod's version returns only the quoted list, with a null item as '' and a
        // null list as ''.
        Assert.Equal(" IN ('a','O''Neil','3' )", DBMethod.getSql_In(new object[] { "a", "O'Neil", 3 }));
        Assert.Equal(" IN ('')", DBMethod.getSql_In(new object[0]));
        Assert.Equal("'a','O''Neil',''", ListMethod.getSql_In(new List<string> { "a", "O'Neil", null }));
        Assert.Equal("''", ListMethod.getSql_In(null));
    }
}
