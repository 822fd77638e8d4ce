/*
 * Tests how ReturnValuesClass.Deserialize turns a web service answer into the library's result
 * type. The answer may be a proxy object, an instance of the library type, the XmlNode array of an
 * untyped member, or any other value. It also tests how SelectPaginationParameter, with its
 * SerializableHashtable, goes through XmlSerializer and back. The proxy type is declared here with
 * the same three properties.
 */
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Services.PUBLIC;
using Xunit;

namespace Services.UI.ServiceWeb
{
    /// <summary>The shape of the web service's own proxy type.</summary>
    public class ReturnValuesClass
    {
        public bool IsOK { get; set; }
        public string Message { get; set; }
        public short DisType { get; set; }
    }
}

public class ReturnValuesClassTests
{
    [Fact]
    public void WebServiceResultIsRead()
    {
        // The proxy's IsOK, Message and DisType are copied across.
        ReturnValuesClass fromProxy = ReturnValuesClass.Deserialize(
            new Services.UI.ServiceWeb.ReturnValuesClass { IsOK = false, Message = "m", DisType = 2 });
        Assert.False(fromProxy.IsOK);
        Assert.Equal("m", fromProxy.Message);
        Assert.Equal(2, fromProxy.DisType);

        ReturnValuesClass own = new ReturnValuesClass("own", false);
        // An instance of the library type comes back as the same object.
        Assert.Same(own, ReturnValuesClass.Deserialize(own));

        XmlDocument doc = new XmlDocument();
        doc.LoadXml("<r xmlns:xsi='http://www.w3.org/2001/XMLSchema-instance' xsi:type='q1:ReturnValuesClass'>" +
            "<IsOK>false</IsOK><Message>from xml</Message><DisType>1</DisType></r>");
        XmlElement r = doc.DocumentElement;
        // Attributes[1] is the xsi:type attribute, since Attributes[0] is the xmlns:xsi
        // declaration; together with the three elements it makes up the array passed in.
        XmlNode[] nodes = { r.Attributes[1], r.ChildNodes[0], r.ChildNodes[1], r.ChildNodes[2] };
        ReturnValuesClass fromXml = ReturnValuesClass.Deserialize(nodes);
        Assert.False(fromXml.IsOK);
        Assert.Equal("from xml", fromXml.Message);
        Assert.Equal(1, fromXml.DisType);
        // Arrays lacking some of the three elements give null.
        Assert.Null(ReturnValuesClass.Deserialize(new XmlNode[] { r.Attributes[1], r.ChildNodes[0] }));
        Assert.Null(ReturnValuesClass.Deserialize(new XmlNode[] { r.ChildNodes[1] }));

        // Any other value counts as success, with its ToString text as the message; null gives
        // null.
        ReturnValuesClass other = ReturnValuesClass.Deserialize(42);
        Assert.True(other.IsOK);
        Assert.Equal("42", other.Message);
        Assert.Null(ReturnValuesClass.Deserialize(null));
    }

    [Fact]
    public void QueryParametersGoAsXmlAndBack()
    {
        // The constructor argument sets IsNotPagination; StrSelectField is left unset and comes
        // back as its default " * ".
        SelectPaginationParameter p = new SelectPaginationParameter(true);
        p.StrTableName = "Orders";
        p.StrSqlSelectCondition = "Id > 3";
        p.IntPageSize = 20;
        p.IntPageIndex = 2;
        // Keys of different types, a null value and a proxy object check that each key and value
        // keeps its type through the XML.
        p.ExtendedProperties.Add("Export", true);
        p.ExtendedProperties.Add(7, "seven");
        p.ExtendedProperties.Add("None", null);
        p.ExtendedProperties.Add("Result", new Services.UI.ServiceWeb.ReturnValuesClass { Message = "r" });

        XmlSerializer xs = new XmlSerializer(typeof(SelectPaginationParameter));
        StringWriter w = new StringWriter();
        xs.Serialize(w, p);
        Assert.Contains("<KeyValuePair>", w.ToString());
        SelectPaginationParameter back = (SelectPaginationParameter)xs.Deserialize(new StringReader(w.ToString()));

        Assert.True(back.IsNotPagination);
        Assert.Equal("Orders", back.StrTableName);
        Assert.Equal("Id > 3", back.StrSqlSelectCondition);
        Assert.Equal(" * ", back.StrSelectField);
        Assert.Equal(20, back.IntPageSize);
        Assert.Equal(2, back.IntPageIndex);
        Assert.Equal(4, back.ExtendedProperties.Count);
        Assert.Equal(true, back.ExtendedProperties["Export"]);
        Assert.Equal("seven", back.ExtendedProperties[7]);
        Assert.True(back.ExtendedProperties.ContainsKey("None"));
        Assert.Null(back.ExtendedProperties["None"]);
        Assert.Equal("r", ((Services.UI.ServiceWeb.ReturnValuesClass)back.ExtendedProperties["Result"]).Message);
    }

    [Fact]
    public void UnexpectedNodeInHashtableXmlIsAnError()
    {
        // A KeyValuePair that opens with Value and has no Key element makes ReadXml throw
        // ApplicationException.
        XmlReader reader = XmlReader.Create(new StringReader(
            "<h><KeyValuePairs><KeyValuePair><Value Type='System.String'><string>v</string></Value></KeyValuePair></KeyValuePairs></h>"));
        reader.MoveToContent();
        Assert.Throws<System.ApplicationException>(() => new SerializableHashtable().ReadXml(reader));
    }
}
