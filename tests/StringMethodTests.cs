/*
 * Tests JSonMethod and StringMethod text helpers, plus PublicMethod's width, cleaning and Chinese
 * script conversions. The cases cover JSON round trips with a date format, full and half width,
 * splitting and joining, currency names, and separators in coded numbers.
 */
using System;
using System.Collections.Generic;
using Services.PUBLIC;
using Xunit;

public class StringMethodTests
{
    public class Item
    {
        public string Name { get; set; }
        public DateTime When { get; set; }
    }

    [Fact]
    public void JsonGoesToAndFromObjectsWithADateFormat()
    {
        // The quote inside Name must be escaped for the round trip to work; When has whole
        // seconds, so it compares equal afterwards.
        Item item = new Item { Name = "a\"b", When = new DateTime(2026, 2, 3, 4, 5, 6) };
        Item back = JSonMethod.Deserialize<Item>(JSonMethod.Serialize(item));
        Assert.Equal(item.Name, back.Name);
        Assert.Equal(item.When, back.When);
        // A format string sets how dates are written; a null property is written as null.
        Assert.Equal("{\"Name\":null,\"When\":\"2026/02/03\"}", JSonMethod.Serialize(new Item { When = item.When }, "yyyy/MM/dd"));
        Assert.ThrowsAny<Exception>(() => JSonMethod.Deserialize<Item>("{bad"));
    }

    [Fact]
    public void InputTextIsCleanedAndTurnedBetweenFullAndHalfWidth()
    {
        // The ideographic space becomes a plain space and full-width letters and digits become
        // ASCII; a character with no half-width form, such as 中, stays.
        Assert.Equal("AB 1", PublicMethod.ToDBC("ＡＢ　１"));
        Assert.Equal("ＡＢ　１", StringMethod.ToSBC("AB 1"));
        Assert.Equal("AB 1中", StringMethod.ToDBC("ＡＢ　１中"));
        // Angle brackets, braces and quotes are taken out and the ends trimmed, leaving two spaces
        // between b and c; the text is trimmed before it is cut, so " abcdef" at 3 gives abc.
        Assert.Equal("ab  c", PublicMethod.InputText("  <a>\"{b}' c  ", 20));
        Assert.Equal("abc", PublicMethod.InputText(" abcdef", 3));
        Assert.Equal("", PublicMethod.InputText(null, 3));
    }

    [Fact]
    public void ChineseTurnsTraditionalToSimplifiedAndBack()
    {
        Assert.Equal("软体开发与资料库", PublicMethod.TraditionalToSimplified("軟體開發與資料庫"));
        Assert.Equal("軟體開發與資料庫", PublicMethod.SimplifiedToTraditional("软体开发与资料库"));
    }

    [Fact]
    public void StringHelpers()
    {
        // Returns the part before the first '-' or after the last one; text without '-' comes back
        // whole, and null as "".
        Assert.Equal("A", StringMethod.ParseDelemeter("A-B-C", true));
        Assert.Equal("C", StringMethod.ParseDelemeter("A-B-C", false));
        Assert.Equal("ABC", StringMethod.ParseDelemeter("ABC", true));
        Assert.Equal("", StringMethod.ParseDelemeter(null, true));
        Assert.Equal("cd", StringMethod.Right("abcd", 2));
        Assert.Equal("ab", StringMethod.Left("abcd", 2));
        // A length longer than the text returns all of it; Right of null is null.
        Assert.Equal("ab", StringMethod.Left("ab", 5));
        Assert.Null(StringMethod.Right(null, 2));

        DateTime before = DateTime.Now.AddSeconds(-1);
        DateTime now = DateTime.ParseExact(StringMethod.GetDate(), "yyyy-MM-dd HH:mm:ss.fff", null);
        // The text parses with milliseconds and falls between one second ago and now.
        Assert.InRange(now, before, DateTime.Now);

        // DBNull and "" count as empty, while 0 is a value.
        Assert.True(StringMethod.IsNullOrEmpty(DBNull.Value));
        Assert.True(StringMethod.IsNullOrEmpty(""));
        Assert.True(StringMethod.IsNotNullAndEmpty(0));

        // With true, empty parts are dropped and the parts come back lower-cased in a List; the
        // default keeps empty parts and returns an array.
        Assert.Equal(new List<string> { "a", "b" }, StringMethod.GetStrArray("A,,B,", ',', true));
        Assert.Equal(new[] { "a", "", "b" }, StringMethod.GetStrArray("a,,b"));
        Assert.Equal("a;b", StringMethod.GetArrayStr(new List<string> { "a", "b" }, ";"));
        Assert.Equal("", StringMethod.GetArrayStr(new List<string>(), ";"));
        Assert.Equal(new List<string> { "a", "b" }, StringMethod.GetSubStringList("|a||b|", '|'));

        // A code or a Chinese name both give CODE-name; an already combined value stays as it is,
        // and an unknown code comes back unchanged.
        Assert.Equal("HKD-港币", StringMethod.DisposeCurrency("HKD"));
        Assert.Equal("RMB-人民币", StringMethod.DisposeCurrency("人民币"));
        Assert.Equal("USD-美元", StringMethod.DisposeCurrency("USD-美元"));
        Assert.Equal("EUR", StringMethod.DisposeCurrency("EUR"));

        Assert.Equal("a,b", StringMethod.DelLastComma("a,b,"));
        // DelLastChar cuts at the last separator and drops what follows it; a string without a
        // trailing comma is left as it is.
        Assert.Equal("a;b", StringMethod.DelLastChar("a;b;c", ";"));
        Assert.Equal("ab", StringMethod.DelLastComma("ab"));
    }

    [Fact]
    public void SeparatorsAreStrippedAndInsertedInCodedNumbers()
    {
        // Every separator is removed; null gives "".
        Assert.Equal("12340087912003", StringMethod.GetCleanStyle("1234.0087.9120.03", "."));
        Assert.Equal("", StringMethod.GetCleanStyle(null, "."));

        string error;
        // The pattern has 4+4+4+2 = 14 '#', matching the 14 digits, so the separators go in and
        // error is "". "123" against four '#' fails with a length error, null input gets its own
        // message, and a pattern without separators returns the digits unchanged.
        Assert.Equal("1234.0087.9120.03", StringMethod.GetNewStyle("12340087912003", "####.####.####.##", ".", out error));
        Assert.Equal("", error);
        Assert.Equal("", StringMethod.GetNewStyle("123", "##.##", ".", out error));
        Assert.Equal("样式格式的长度与输入的字符长度不符，请重新输入", error);
        Assert.Equal("", StringMethod.GetNewStyle(null, "##.##", ".", out error));
        Assert.Equal("请输入需要划分格式的字符串", error);
        Assert.Equal("1234", StringMethod.GetNewStyle("1234", "####", ".", out error));
    }
}
