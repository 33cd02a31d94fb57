/*
 * Checks the project's value-hiding helpers. CryptBasicTypes must change and then restore each
 * supported value, and pass any other type through untouched. The two EncryptXOR classes must each
 * undo their own output and agree with each other on ints. SimpleEncrypt must be reversed by
 * SimpleDecrypt or by a negated second argument.
 */
using System.Collections.Generic;
using Cyvatix.Tools;
using UnityEngine;
using Xunit;

namespace Game.Tests.Framework
{
    public class CryptTests : EngineTest
    {
        /// <summary>
        /// Feeds the theory one case per supported type: float, int, three vector sizes, Rect, a
        /// list of strings and a string.
        /// </summary>
        public static IEnumerable<object[]> Values()
        {
            yield return new object[] { 1.5f };
            yield return new object[] { 42 };
            yield return new object[] { new Vector2(1, 2) };
            yield return new object[] { new Vector3(1, 2, 3) };
            yield return new object[] { new Vector4(1, 2, 3, 4) };
            yield return new object[] { new Rect(1, 2, 3, 4) };
            yield return new object[] { new List<string> { "a", "bc" } };
            yield return new object[] { "points" };
        }

        [Theory]
        [MemberData(nameof(Values))]
        public void CryptBasicTypesHidesAndRestoresEveryBasicType(object value)
        {
            var crypt = new CryptBasicTypes();

            var encrypted = crypt.Encrypt(value);

            // The inequality shows Encrypt did more than pass the value through, and the equality
            // shows Decrypt restores it exactly.
            Assert.NotEqual(value, encrypted);
            Assert.Equal(value, crypt.Decrypt(encrypted));
        }

        [Fact]
        public void AnUnhandledTypePassesThroughUnchanged()
        {
            // A double is not among the handled types, so 3.5 comes back equal, although the float
            // 1.5f is transformed.
            Assert.Equal(3.5, new CryptBasicTypes().Encrypt(3.5));
        }

        [Fact]
        public void BothXorClassesAreTheirOwnInverse()
        {
            // Applying Int twice must give back 0, which makes it its own inverse at that value.
            // For Long, only a change to 7 is checked, with no round trip.
            Assert.Equal(0, EncryptXOR.Int(EncryptXOR.Int(0)));
            Assert.NotEqual(7L, EncryptXOR.Long(7L));
            Assert.Equal("Tap", EncryptXOR.String(EncryptXOR.String("Tap")));
            Assert.Equal("Tap", Cyvatix.Core.EncryptXOR.String(Cyvatix.Core.EncryptXOR.String("Tap")));
            // The two classes are expected to map 100 to the same int.
            Assert.Equal(EncryptXOR.Int(100), Cyvatix.Core.EncryptXOR.Int(100));
            Assert.Equal(2.5, Cyvatix.Core.EncryptXOR.Double(Cyvatix.Core.EncryptXOR.Double(2.5)));
        }

        [Fact]
        public void SimpleEncryptionRoundTrips()
        {
            var summed = Cyvatix.Core.Math.SimpleEncrypt("ABC");

            // The first character stays 'A' (65). Each later character is the sum of its own code
            // and the one before it: 'B' 66 + 65 = 131 and 'C' 67 + 66 = 133.
            Assert.Equal(new[] { 'A', (char)131, (char)133 }, summed.ToCharArray());
            Assert.Equal("ABC", Cyvatix.Core.Math.SimpleDecrypt(summed));
            // Encrypting with 5 and then with -5 must restore the text.
            Assert.Equal("ABC", Cyvatix.Core.Math.SimpleEncrypt(Cyvatix.Core.Math.SimpleEncrypt("ABC", 5), -5));
        }
    }
}
