/*
 * Checks the global key-value store end to end: values written as one type are read back
 * converted, unconvertible or absent keys yield the given default, and single-key and full
 * deletion both clear keys.
 */
using ElreTec.Settings;
using Xunit;

namespace Game.Tests.Framework
{
    public class GlobalVariablesTests
    {
        [Fact]
        public void ValuesAreSetReadWithConversionAndDeleted()
        {
            GlobalVariables.DeleteAll();
            GlobalVariables.Set("points", 12);
            GlobalVariables.Set("name", "Tap");

            Assert.True(GlobalVariables.HasKey("points"));
            Assert.Equal(12f, GlobalVariables.GetFloat("points"));
            Assert.Equal("12", GlobalVariables.GetString("points"));
            // "Tap" cannot become an int, so the default 7 comes back instead.
            Assert.Equal(7, GlobalVariables.GetInt("name", 7));
            Assert.Equal(5, GlobalVariables.GetInt("missing", 5));

            GlobalVariables.Set("points", "true");
            Assert.True(GlobalVariables.GetBool("points"));

            GlobalVariables.DeleteKey("points");
            Assert.False(GlobalVariables.HasKey("points"));
            GlobalVariables.DeleteAll();
            Assert.False(GlobalVariables.HasKey("name"));
        }
    }
}
