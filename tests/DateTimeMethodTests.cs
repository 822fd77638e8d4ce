/*
 * Checks DateTimeMethod's date tests, text formats and month and week arithmetic, including the
 * overloads that read a DateEdit's DateTime and Text.
 */
using System;
using DevExpress.XtraEditors;
using Services.PUBLIC;
using Xunit;

public class DateTimeMethodTests
{
    [Fact]
    public void DatesAreChecked()
    {
        // Both DateTime.MinValue and a date in year 9999 count as empty.
        Assert.True(DateTimeMethod.IsEmpty(DateTime.MinValue));
        Assert.True(DateTimeMethod.IsEmpty(new DateTime(9999, 1, 1)));
        Assert.False(DateTimeMethod.IsEmpty(new DateTime(2026, 1, 1)));

        // Text that parses is a date, except in year 9999, which IsDate rejects like null or junk.
        Assert.True(DateTimeMethod.IsDate("2026-02-03"));
        Assert.False(DateTimeMethod.IsDate("no date"));
        Assert.False(DateTimeMethod.IsDate(null));
        Assert.False(DateTimeMethod.IsDate("9999-12-31"));
        Assert.True(DateTimeMethod.IsNotDate("no date"));

        // Only the day counts and the time is ignored, with string and DateTime arguments mixed
        // freely; two nulls match, but null against a date, or two unparseable strings, do not.
        Assert.True(DateTimeMethod.IsSameDate("2026-02-03 08:00", new DateTime(2026, 2, 3, 23, 59, 0)));
        Assert.False(DateTimeMethod.IsSameDate("2026-02-03", "2026-02-04"));
        Assert.True(DateTimeMethod.IsSameDate(null, null));
        Assert.False(DateTimeMethod.IsSameDate(null, "2026-02-03"));
        Assert.False(DateTimeMethod.IsSameDate("x", "y"));
    }

    [Fact]
    public void DatesAreWrittenAsTextAlsoFromADateEdit()
    {
        DateTime d = new DateTime(2026, 2, 3, 13, 4, 5, 6);
        Assert.Equal("2026-02-03 13:04:05.006", DateTimeMethod.GetLongStr(d));
        Assert.Equal("2026-02-03", DateTimeMethod.GetShortStr(d));
        Assert.Equal("20260203", DateTimeMethod.GetShortStrNoDeli(d));
        Assert.True(DateTimeMethod.IsSameDate(DateTimeMethod.GetDate(), DateTime.Now));
        Assert.Equal(DateTime.Now.ToString("yyyy-MM-dd"), DateTimeMethod.GetShortStr());

        DateEdit edit = new DateEdit();
        // An edit that was never set gives "" in the short form but formats DateTime.MinValue in
        // the long one.
        Assert.Equal("", DateTimeMethod.GetShortStr(edit));
        Assert.Equal("0001-01-01 00:00:00.000", DateTimeMethod.GetLongStr(edit));
        edit.DateTime = d;
        Assert.Equal("2026-02-03", DateTimeMethod.GetShortStr(edit));
        Assert.Equal("2026-02-03 13:04:05.006", DateTimeMethod.GetLongStr(edit));
        // The offset is in days: 13:04 plus half a day is 01:04 on the 4th, so the short form
        // moves to the next date.
        Assert.Equal("2026-02-04", DateTimeMethod.GetShortStr(edit, 0.5));
        Assert.Equal("2026-02-01 13:04:05.006", DateTimeMethod.GetLongStr(edit, -2));
        // A null edit gives "" in both forms.
        Assert.Equal("", DateTimeMethod.GetShortStr(null, 1));
        Assert.Equal("", DateTimeMethod.GetLongStr((DateEdit)null));
    }

    [Fact]
    public void MonthFirstNextMonthAndMonday()
    {
        // A year and month roll over the year's end to 1 January; a full date keeps its day and
        // moves on one month; text that isn't a date gives "".
        Assert.Equal("2027-01-01", DateTimeMethod.GetNextMonthFirst("2026-12"));
        Assert.Equal("2026-03-15", DateTimeMethod.GetNextMonthFirst("2026-02-15"));
        Assert.Equal("", DateTimeMethod.GetNextMonthFirst("bad"));
        Assert.Equal(new DateTime(2026, 2, 1), DateTimeMethod.GetMonthFirst(new DateTime(2026, 2, 17, 9, 0, 0)));
        Assert.Equal(1, DateTimeMethod.GetMonthFirst().Day);
        // Sunday belongs to the week that began six days before; the time of day stays.
        Assert.Equal(new DateTime(2026, 12, 7, 9, 30, 0), DateTimeMethod.GetMonday(new DateTime(2026, 12, 13, 9, 30, 0)));
        // 16 December 2026 is a Wednesday, so its Monday is the 14th, two days back.
        Assert.Equal(new DateTime(2026, 12, 14), DateTimeMethod.GetMonday(new DateTime(2026, 12, 16)));
    }
}
