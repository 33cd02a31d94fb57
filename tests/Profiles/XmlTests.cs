/*
 * Tests the XML serializer and deserializer for basic types through a Bundle. The first test
 * round-trips every supported type and a nested bundle while the current culture uses comma
 * decimals. The second feeds malformed values that must log an error rather than throw. The third
 * reads a bundle with no items element, which must fail without blocking. RoundTrip writes to one
 * memory stream, rewinds it and reads it back.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using Cyvatix.Core;
using UnityEngine;
using Xunit;

namespace Game.Tests.Profiles
{
    public class XmlTests : EngineTest
    {
        private static object RoundTrip(object value)
        {
            var stream = new MemoryStream();
            // Writing ends with this using block, before the stream is rewound for reading.
            using (var serializer = new XMLSerializerBasicTypes(stream))
            {
                Assert.True(serializer.Serialize(value));
            }
            // Rewinding puts the deserializer at the start of what was just written.
            stream.Position = 0;
            object result;
            using (var deserializer = new XMLDeserializerBasicTypes(stream))
            {
                deserializer.Deserialize(out result);
            }
            return result;
        }

        [Fact]
        public void ABundleOfEveryBasicTypeWithANestedBundleRoundTrips()
        {
            var inner = new Bundle();
            inner.SetValue("level", 3);
            var bundle = new Bundle();
            bundle.SetValue("points", 42);
            bundle.SetValue("inner", inner);
            bundle.SetValue("speed", 1.5f);
            bundle.SetValue("sound", true);
            bundle.SetValue("name", "Tap");
            bundle.SetValue("skins", new List<string> { "a", "b" });
            bundle.SetValue("size", new Vector2(1.5f, 2));
            bundle.SetValue("place", new Vector3(1, 2.5f, 3));
            bundle.SetValue("tint", new Vector4(1, 2, 3.5f, 4));
            bundle.SetValue("area", new Rect(1, 2, 3, 4.5f));
            // A comma decimal separator checks that values such as 1.5 are written and read
            // independently of the current culture. The finally block restores the original
            // culture for other tests.
            var culture = CultureInfo.CurrentCulture;
            var commaDecimals = (CultureInfo)CultureInfo.InvariantCulture.Clone();
            commaDecimals.NumberFormat.NumberDecimalSeparator = ",";
            CultureInfo.CurrentCulture = commaDecimals;

            Bundle result;
            try
            {
                result = (Bundle)RoundTrip(bundle);
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }

            // The key sequences are compared in order, not only as sets.
            Assert.Equal(bundle.Dictionary.Keys, result.Dictionary.Keys);
            Assert.Equal(3, result.GetValue<Bundle>("inner").GetValue<int>("level"));
            foreach (var key in new[] { "points", "speed", "sound", "name", "skins", "size", "place", "tint", "area" })
            {
                Assert.Equal(bundle.GetValue(key), result.GetValue(key));
            }
        }

        [Theory]
        [InlineData("Single", "2,5")]
        [InlineData("Int32", "many")]
        [InlineData("Boolean", "yes")]
        [InlineData("Rect", "1,2")]
        public void BadTextIsReportedNotThrown(string type, string text)
        {
            // The XML is a root holding one bundle, whose items hold one key-value pair with a
            // typed item. The test expects each text to be rejected for its stated type.
            var xml = "<rootItem><bundle valueType=\"Bundle\"><items>"
                + "<keyValuePair key=\"bad\" valueType=\"KeyValuePair`2\"><item valueType=\"" + type + "\">" + text + "</item></keyValuePair>"
                + "</items></bundle></rootItem>";
            object result;
            using (var deserializer = new XMLDeserializerBasicTypes(new MemoryStream(Encoding.UTF8.GetBytes(xml))))
            {
                deserializer.Deserialize(out result);
            }

            // The result is still a Bundle, and the bad value shows up only as an error logged
            // with the prefix checked below.
            Assert.IsType<Bundle>(result);
            Assert.Contains(Debug.Logged, line => line.StartsWith("Error: Некорректный тип входных данных"));
        }

        [Fact]
        public void ABundleWithoutItemsEndsAsAFailure()
        {
            var xml = "<rootItem><bundle valueType=\"Bundle\"></bundle></rootItem>";
            // The read runs on a task with a five-second wait, so a read that never finishes fails
            // the test instead of blocking it.
            var read = Task.Run(() =>
            {
                object result;
                using (var deserializer = new XMLDeserializerBasicTypes(new MemoryStream(Encoding.UTF8.GetBytes(xml))))
                {
                    return deserializer.Deserialize(out result);
                }
            });

            Assert.True(read.Wait(5000));
            // Deserialize must report failure for a bundle without items.
            Assert.False(read.Result);
        }
    }
}
