/*
 * Checks DstvUtility's conversions between section names, Shape values, DSTV shape and profile
 * codes, and the single-character codes for stamps, dimension references, notches, hole types and
 * power. It also checks the default stamp face for a section name and IsSharedPlate. Each
 * conversion returns true with its result, or false for input it does not know.
 */
using TALLENEX.StruCam;
using Xunit;

namespace TALLENEX.DSTV.Tests
{
    /// <summary>
    /// The section name and DSTV code conversions of DstvUtility.
    /// </summary>
    public class UtilityTests
    {
        [Fact]
        public void ConvertsKnownCodesAndRefusesUnknownOnes()
        {
            // Section names match whatever their case, so "pfc" gives Shape U.
            Assert.True(DstvUtility.ConvertShapeToDstvShape("pfc", out DstvUtility.Shape shape));
            Assert.Equal(DstvUtility.Shape.U, shape);
            Assert.False(DstvUtility.ConvertShapeToDstvShape("XYZ", out _));

            Assert.True(DstvUtility.ConvertDstvShapeToShape(DstvUtility.Shape.M, out string name));
            Assert.Equal("RHS", name);
            Assert.False(DstvUtility.ConvertDstvShapeToShape(DstvUtility.Shape.SO, out _));

            Assert.True(DstvUtility.ConvertToDSTVShapeCode("CHS", out string code));
            Assert.Equal("RO", code);
            // ConvertToDSTVShapeCode is case-sensitive: "CHS" converts but "chs" does not.
            Assert.False(DstvUtility.ConvertToDSTVShapeCode("chs", out _));

            // ConvertFromDSTVShapeCode accepts the lower-case code "su".
            Assert.True(DstvUtility.ConvertFromDSTVShapeCode("su", out name));
            Assert.Equal("CHS", name);
            Assert.False(DstvUtility.ConvertFromDSTVShapeCode("Q", out _));

            Assert.True(DstvUtility.ConvertProfileCode("ru", out shape));
            Assert.Equal(DstvUtility.Shape.RU, shape);
            // SO is a Shape value, yet the string "SO" has no profile code.
            Assert.False(DstvUtility.ConvertProfileCode("SO", out _));

            // The single-character codes are matched in lower case, and an unmatched character
            // returns false.
            Assert.True(DstvUtility.ConvertStampCode('r', out DstvUtility.StampCode stampCode));
            Assert.Equal(DstvUtility.StampCode.TextFollow, stampCode);
            Assert.False(DstvUtility.ConvertStampCode('x', out _));

            Assert.True(DstvUtility.ConvertReferenceCodeToDimensionalReference('u', out DimensionReference reference));
            Assert.Equal(DimensionReference.PreviousPoint, reference);
            Assert.False(DstvUtility.ConvertReferenceCodeToDimensionalReference('x', out _));

            Assert.True(DstvUtility.ConvertNotch('w', out DstvUtility.NotchType notch));
            Assert.Equal(DstvUtility.NotchType.WNotch, notch);
            Assert.False(DstvUtility.ConvertNotch('x', out _));

            Assert.True(DstvUtility.ConvertHoleCodeToHoleType('s', out DstvHole.HoleType holeType));
            Assert.Equal(DstvHole.HoleType.Countersunk, holeType);
            Assert.False(DstvUtility.ConvertHoleCodeToHoleType('x', out _));

            // Only the result for 'z' is asserted here, not the return value.
            DstvUtility.ConvertPowerCodeCharToPowerCode('z', out DstvUtility.SLPowerCode power);
            Assert.Equal(DstvUtility.SLPowerCode.Reduced, power);

            Assert.True(DstvUtility.GetDefaultStampFace("flat", out Face face));
            Assert.Equal(Face.Web, face);
            Assert.False(DstvUtility.GetDefaultStampFace("XYZ", out face));
            // On failure the out face is set to Undefined.
            Assert.Equal(Face.Undefined, face);
        }

        [Fact]
        public void SharedPlatesAreTheFlatFacesOfASection()
        {
            Assert.True(DstvUtility.IsSharedPlate(DstvUtility.Shape.I, Face.Web));
            Assert.False(DstvUtility.IsSharedPlate(DstvUtility.Shape.I, Face.TopFlange));
            Assert.True(DstvUtility.IsSharedPlate(DstvUtility.Shape.L, Face.BottomFlange));
            // A round RO section, the SO shape and an Undefined face are not shared plates here.
            Assert.False(DstvUtility.IsSharedPlate(DstvUtility.Shape.RO, Face.Web));
            Assert.False(DstvUtility.IsSharedPlate(DstvUtility.Shape.SO, Face.Web));
            Assert.False(DstvUtility.IsSharedPlate(DstvUtility.Shape.B, Face.Undefined));
        }
    }
}
