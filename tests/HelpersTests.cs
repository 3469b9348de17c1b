/*
 * xUnit tests fixing the helpers' observable behaviour: culture lookup with fallback and caching,
 * and plural operands built from numbers or text with an offset.
 */
using System.Globalization;
using Fenmeren.MessageFormat.Helpers;
using Xunit;

namespace Fenmeren.MessageFormat.Tests
{
    public class CultureCacheTests
    {
        [Fact]
        public void GetCultureInfoResolvesAndCachesTheLocale()
        {
            Assert.Equal("fr-FR", CultureCache.GetCultureInfo("fr-FR").Name);
            // An unresolvable name is expected to yield the invariant culture instance, not an
            // exception.
            Assert.Same(CultureInfo.InvariantCulture, CultureCache.GetCultureInfo("not a locale!"));
            // Assert.Same checks identity, so repeat lookups must return the cached object.
            Assert.Same(CultureCache.GetCultureInfo("de-DE"), CultureCache.GetCultureInfo("de-DE"));
        }
    }

    public class PluralizerHelperTests
    {
        [Fact]
        public void ComputePluralOperandsTakesTheOffsetOff()
        {
            // Operands describe the shifted value: 3 minus 1 gives n and i of 2, while
            // originalNumber keeps 3.
            PluralOperands po = PluralizerHelper.ComputePluralOperands("en", 3, 1);

            Assert.Equal(2, po.n);
            Assert.Equal(2, po.i);
            Assert.Equal(3, po.originalNumber);
        }

        [Fact]
        public void ParseCulturesAreTriedInTurn()
        {
            // Expected parse order: the locale's culture, then invariant, then current; the
            // culture that succeeded is recorded.
            PluralOperands own = PluralizerHelper.ComputePluralOperands("fr-FR", "1,50", 0);
            Assert.Equal(1.5, own.n);
            Assert.Equal("fr-FR", own.culture.Name);
            Assert.Equal(2, own.v);

            PluralOperands invariant = PluralizerHelper.ComputePluralOperands("fr-FR", "1.50", 0);
            Assert.Equal(1.5, invariant.n);
            Assert.Same(CultureInfo.InvariantCulture, invariant.culture);
            Assert.Equal(2, invariant.v);

            CultureInfo saved = CultureInfo.CurrentCulture;
            try
            {
                // Restored in finally so later tests on this thread keep their culture.
                CultureInfo.CurrentCulture = new CultureInfo("de-DE");
                PluralOperands current = PluralizerHelper.ComputePluralOperands("en", "1,5", 0);
                Assert.Equal(1.5, current.n);
                Assert.Equal("de-DE", current.culture.Name);
                Assert.Equal(1, current.v);
            }
            finally
            {
                CultureInfo.CurrentCulture = saved;
            }

            // Text no culture parses is expected to give n of 0 rather than throw.
            Assert.Equal(0, PluralizerHelper.ComputePluralOperands("en", "abc", 0).n);
        }

        [Fact]
        public void ExponentIsReadAfterE()
        {
            PluralOperands po = PluralizerHelper.ComputePluralOperands("en", "1e3", 0);

            Assert.Equal(3, po.e);
            Assert.Equal(1000, po.n);
        }

        /// <summary>
        /// Row "1.050": v counts 3 fraction digits, w 2 without the trailing zero, f is 50 as an
        /// integer and t 5 with trailing zeros dropped.
        /// </summary>
        [Theory]
        [InlineData("1.50", 2, 1, "50", "5")]
        [InlineData("1.05", 2, 2, "5", "5")]
        [InlineData("1.050", 3, 2, "50", "5")]
        [InlineData("1.00", 2, 0, "0", "0")]
        [InlineData("1", 0, 0, "0", "0")]
        public void FractionDigitsGiveVWFT(string value, int v, int w, string f, string t)
        {
            PluralOperands po = PluralizerHelper.ComputePluralOperands("en", value, 0);

            Assert.Equal((v, w, f, t), (po.v, po.w, po.f, po.t));
        }

        /// <summary>
        /// The shifted text keeps the input's fraction digits and separator, so "3,50" minus 1
        /// under fr-FR gives "2,50".
        /// </summary>
        [Theory]
        [InlineData("en", "1e3", 0, "1e3")]
        [InlineData("en", "3.50", 1, "2.50")]
        [InlineData("fr-FR", "3,50", 1, "2,50")]
        public void ReconstructWithOffsetGivesTheShiftedText(string locale, string value, double offset, string expected)
        {
            Assert.Equal(expected, PluralizerHelper.ComputePluralOperands(locale, value, offset).ReconstructWithOffset());
        }

        [Fact]
        public void ToStringListsTheOperands()
        {
            Assert.Equal("n: 1.50\t\ti: 1\tv: 2\tw: 1\tf: 50\tt: 5", PluralizerHelper.ComputePluralOperands("en", "1.50", 0).ToString());
        }
    }
}
