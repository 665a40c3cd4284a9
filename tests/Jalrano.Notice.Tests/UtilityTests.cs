/*
 * Checks UnixTimeUtil conversions in seconds and milliseconds, and the JsonExtend string
 * extensions: date output, reading back as object, list or table, results on null input, and
 * handling of &nbsp;.
 */
using System;
using Jalrano.Notice.Utility;
using Xunit;

namespace Jalrano.Notice.Tests
{
    public class UtilityTests
    {
        public class Row
        {
            public DateTime When { get; set; }
            public string Name { get; set; }
        }

        [Fact]
        public void UnixTime_SecondsAndMilliseconds_RoundTrip()
        {
            var instant = new DateTime(2021, 3, 2, 9, 5, 0, DateTimeKind.Utc);

            // Mode 1 gives seconds since the epoch, mode 2 the same count times 1000.
            Assert.Equal("1614675900", UnixTimeUtil.DtToUnix(instant, 1));
            Assert.Equal("1614675900000", UnixTimeUtil.DtToUnix(instant, 2));
            // UnixToDt's result is compared after ToUniversalTime, so it may come back as local
            // time.
            Assert.Equal(instant, UnixTimeUtil.UnixToDt("1614675900", 1).ToUniversalTime());
            Assert.Equal(instant, UnixTimeUtil.UnixToDt("1614675900000", 2).ToUniversalTime());
        }

        [Fact]
        public void JsonExtend_WritesDatesAndReadsBack()
        {
            var row = new Row { When = new DateTime(2021, 3, 2, 9, 5, 0), Name = "a" };
            string json = row.ToJson();

            // Dates are written as yyyy-MM-dd HH:mm:ss with no offset, and properties in
            // declaration order.
            Assert.Equal("{\"When\":\"2021-03-02 09:05:00\",\"Name\":\"a\"}", json);
            // DateTime equality compares ticks only, so the date reads back equal whatever its
            // Kind.
            Assert.Equal(row.When, json.ToObject<Row>().When);
            Assert.Equal("a", ("[" + json + "]").ToList<Row>()[0].Name);
            Assert.Equal("a", ("[" + json + "]").ToTable().Rows[0]["Name"]);
        }

        [Fact]
        public void JsonExtend_NullAndNbsp()
        {
            string none = null;

            Assert.Null(none.ToObject<Row>());
            Assert.Null(none.ToList<Row>());
            Assert.Null(none.ToTable());
            // Null input gives null for object, list and table, but an empty JObject and an empty
            // JArray.
            Assert.Empty(none.ToJObject());
            Assert.Empty(none.ToJArray());
            // &nbsp; is removed, not turned into a space, so "x&nbsp;y" reads back as "xy".
            Assert.Equal("xy", (string)"{\"a\":\"x&nbsp;y\"}".ToJObject()["a"]);
        }
    }
}
