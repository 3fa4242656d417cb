/*
 * Points EvletixResource at the test assembly's Tests.Strings resources. It checks lookup with and
 * without a prefix, the fallback to the key itself, and the effect of Culture. Each test sets
 * ResourceManager itself, because the property is static and its value left by an earlier test
 * cannot be assumed.
 */
using System.Globalization;
using System.Resources;
using Lormerio.Common;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Every test that sets EvletixResource's static properties stays in this class.
    /// </summary>
    public class ResourceTests
    {
        private static readonly ResourceManager m_strings = new ResourceManager("Tests.Strings", typeof(ResourceTests).Assembly);

        [Fact]
        public void GetStringFindsPrefixedAndPlainKeys()
        {
            EvletixResource.ResourceManager = m_strings;
            // The prefixed lookup finds an entry distinct from the plain "Key" entry, and its
            // value keeps its line breaks.
            Assert.Equal("One\nTwo\nThree", EvletixResource.GetString("Pre", "Key"));
            Assert.Equal("Plain", EvletixResource.GetString(null, "Key"));
        }

        [Fact]
        public void GetStringGivesBackTheKeyWhenNothingIsFound()
        {
            EvletixResource.ResourceManager = m_strings;
            Assert.Equal("Missing", EvletixResource.GetString("Pre", "Missing"));
            // With no manager at all, GetString still answers with the key instead of failing.
            EvletixResource.ResourceManager = null;
            Assert.Equal("Key", EvletixResource.GetString(null, "Key"));
        }

        [Fact]
        public void GetStringReadsTheCultureTheCallerSet()
        {
            EvletixResource.ResourceManager = m_strings;
            try
            {
                EvletixResource.Culture = new CultureInfo("fr");
                // The "fr" resources give a different value for the same key than the default
                // culture.
                Assert.Equal("Simple", EvletixResource.GetString(null, "Key"));
            }
            finally
            {
                // Resetting in finally keeps "fr" from leaking into later lookups even when the
                // assert above fails.
                EvletixResource.Culture = null;
            }
            // With Culture null again, the default resources answer.
            Assert.Equal("Plain", EvletixResource.GetString(null, "Key"));
        }
    }
}
