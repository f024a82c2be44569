/*
 * Feeds XML tables to XmlReader.ReadXmlData and checks both the records it fills, keyed by the id
 * attribute, and the error messages it logs. Record covers every field type expected to load; Odd
 * holds fields expected to fail or be left alone.
 */
using System.Collections.Generic;
using System.Globalization;
using LanbeRa;
using Xunit;

public class XmlReaderTests
{
    public class Record
    {
        public int id;
        public uint count;
        public string name;
        public float weight;
        public bool active;
        public short level;
        public ushort slot;
        public double rate;
        public byte tier;
        public sbyte delta;
    }

    public class Odd
    {
        public int id;
        public int missing;
        public int bad;
        public bool flag;
        public int empty;
        public long unsupported;
    }

    private static List<string> ReadLoggingErrors<TRECORD>(string xml, Dictionary<int, TRECORD> records)
        where TRECORD : new()
    {
        List<string> errors = new List<string>();
        // The engine stub keeps a single handler, so this replaces any other handler during the
        // read, and the finally leaves none registered.
        UnityEngine.Application.RegisterLogCallback((condition, stackTrace, type) =>
        {
            if (type == UnityEngine.LogType.Error)
                errors.Add(condition);
        });
        try
        {
            XmlReader.ReadXmlData(xml, "id", records);
        }
        finally
        {
            UnityEngine.Application.RegisterLogCallback(null);
        }
        return errors;
    }

    [Fact]
    public void ReadsEachChildIntoARecordKeyedByTheNamedField()
    {
        // The entities &lt; and &amp; decode to < and &; count exceeds int's range but fits uint,
        // while slot, tier and delta sit at the ends of ushort, byte and sbyte.
        string xml = "<table>"
            + "<row id=\"7\" count=\"4000000000\" name=\"&lt;Gold &amp; Gems&gt;\" weight=\"1.5\" active=\"true\" level=\"-3\""
            + " slot=\"65535\" rate=\"0.25\" tier=\"255\" delta=\"-128\" />"
            + "<row id=\"8\" count=\"1\" name=\"Bronze\" weight=\"2\" active=\"1\" level=\"1\" slot=\"1\" rate=\"1\" tier=\"1\" delta=\"1\" />"
            + "</table>";
        Dictionary<int, Record> records = new Dictionary<int, Record>();
        CultureInfo culture = CultureInfo.CurrentCulture;
        // A culture with a decimal comma must not change how the table's decimals read.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            Assert.Empty(ReadLoggingErrors(xml, records));
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
        }

        Assert.Equal(new[] { 7, 8 }, records.Keys);
        Record gold = records[7];
        Assert.Equal(4000000000u, gold.count);
        Assert.Equal("<Gold & Gems>", gold.name);
        Assert.Equal(1.5f, gold.weight);
        Assert.True(gold.active);
        Assert.Equal((short)-3, gold.level);
        Assert.Equal((ushort)65535, gold.slot);
        Assert.Equal(0.25, gold.rate);
        Assert.Equal((byte)255, gold.tier);
        Assert.Equal((sbyte)-128, gold.delta);
        // Both true and 1 are expected to read as true.
        Assert.True(records[8].active);
    }

    [Fact]
    public void LogsEachFieldThatCannotBeSet()
    {
        string xml = "<table><row id=\"1\" bad=\"x1\" flag=\"0\" empty=\"\" unsupported=\"5\" /></table>";
        Dictionary<int, Odd> records = new Dictionary<int, Odd>();

        List<string> errors = ReadLoggingErrors(xml, records);

        // The order follows Odd's fields, not the attributes: missing has no attribute yet comes
        // first, and flag=0 and the empty value raise no error.
        Assert.Equal(new[] { "fieldName = missing", "fieldName = bad", "fieldName = unsupported" }, errors);
        Odd odd = records[1];
        // Failed fields keep their default value, and the record is still stored.
        Assert.Equal(0, odd.bad);
        Assert.False(odd.flag);
        Assert.Equal(0L, odd.unsupported);
    }
}
