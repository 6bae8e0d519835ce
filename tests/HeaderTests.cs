/*
 * Checks that DstvHeader's setters throw ArgumentException for negative lengths and sizes and for
 * a quantity below one. It also checks that Equals compares lengths within a tolerance, while text
 * fields and the profile name must match exactly, including case.
 */
using System;
using Xunit;

namespace TALLENEX.DSTV.Tests
{
    /// <summary>
    /// DstvHeader's value checks and Equals.
    /// </summary>
    public class HeaderTests
    {
        [Fact]
        public void RefusesNegativeSizesAndQuantitiesBelowOne()
        {
            // The setters accept zero for Length and ProfileHeight. Only negative values are
            // refused.
            DstvHeader header = new DstvHeader { Length = 0, ProfileHeight = 0 };

            Assert.Throws<ArgumentException>(() => header.Quantity = 0);
            Assert.Throws<ArgumentException>(() => header.Length = -1);
            Assert.Throws<ArgumentException>(() => header.SawLength = -1);
            Assert.Throws<ArgumentException>(() => header.ProfileHeight = -1);
            Assert.Throws<ArgumentException>(() => header.WebThickness = -1);
        }

        [Fact]
        public void EqualsWithinTheToleranceOnly()
        {
            DstvHeader header = new DstvHeader { Quantity = 1, Length = 100, ProfileName = "PL10" };
            DstvHeader other = (DstvHeader)header.Clone();
            // A difference of 0.0009 is inside the tolerance and 0.002 is outside it, so the
            // tolerance lies between the two.
            other.Length = 100.0009;
            Assert.True(header.Equals(other));

            other.Length = 100.002;
            Assert.False(header.Equals(other));

            other = (DstvHeader)header.Clone();
            other.TextInformation[3] = "text";
            Assert.False(header.Equals(other));
            // Clone copies the TextInformation array, so the edit to the copy leaves the original
            // entry an empty string.
            Assert.Equal(string.Empty, header.TextInformation[3]);

            other = (DstvHeader)header.Clone();
            other.ProfileName = "pl10";
            Assert.False(header.Equals(other));
        }
    }
}
