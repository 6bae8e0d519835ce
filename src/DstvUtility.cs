/*
 * Translates between profile names such as "UB" or "RHS", the Shape enum, and DSTV profile codes
 * such as "I" or "RO". It also decodes the single characters DSTV uses for stamps, notches,
 * dimension references, power levels and hole types. Each Convert method sets its out value to a
 * default first and returns false for input it does not recognise, leaving that default in place;
 * ConvertPowerCodeCharToPowerCode never fails. Several names share one code, so converting a name
 * to a code and back can give a different name. The methods also differ on whether input case
 * matters.
 */
using System;
using TALLENEX.StruCam;
using System.ComponentModel;

namespace TALLENEX.DSTV
{
    public class DstvUtility
    {

        /***********************************************************************************
        * Processes' return an enum of the Shape name
        ***********************************************************************************/
        public enum Shape
        {
            /// <summary>
            /// Values are numbered from 0 in declaration order, so inserting a member shifts every
            /// later value; none of the text converters here produce SO.
            /// </summary>
            I = 0,
            U,
            L,
            M,
            RO,
            RU,
            B,
            C,
            T,
            SO,
        };
        /// <summary>
        /// Each Description matches the character ConvertStampCode accepts, except None, whose
        /// input character is a space.
        /// </summary>
        public enum StampCode
        {
            [Description("")]
            None = 0,
            [Description("r")]
            TextFollow,
            [Description("z")]
            Force,
        };

        /// <summary>
        /// The Description characters match those ConvertNotch reads, including the space for None.
        /// </summary>
        public enum NotchType
        {
            [Description(" ")]
            None = 0,
            [Description("t")]        // tangential
            Tangential,
            [Description("w")]
            WNotch,

        }

        /// <summary>
        /// Any power character other than 'z' is read as Full.
        /// </summary>
        public enum SLPowerCode
        {
            [Description("")]
            Full = 0,
            [Description("z")]
            Reduced,
        };

        /// <summary>
        /// Upper-cases with the invariant culture, so "rhs" gives M, and a null string throws. On
        /// failure the shape stays I, so callers must check the return value. No name produces C or
        /// SO.
        /// </summary>
        public static bool ConvertShapeToDstvShape(string strShape, out Shape dstvShape)
        {
            bool returnValue = true;
            dstvShape = Shape.I;   // Standard default: I shape
            switch (strShape.ToUpper(System.Globalization.CultureInfo.InvariantCulture))
            {
                case "UB":
                case "ASB":        // give same as UB
                    dstvShape = Shape.I;
                    break;
                case "RSA":
                    dstvShape = Shape.L;
                    break;
                case "PFC":
                case "RSC":
                    dstvShape = Shape.U;
                    break;
                case "PLT":
                case "FLT":
                case "FLAT":
                    dstvShape = Shape.B;
                    break;
                case "CHS":
                    dstvShape = Shape.RO;
                    break;
                case "ROD":
                    dstvShape = Shape.RU;
                    break;
                case "SHS":
                case "RHS":
                    dstvShape = Shape.M;
                    break;
                case "TEE":
                    dstvShape = Shape.T;
                    break;
                default:
                    returnValue = false;
                    break;
            }
            return returnValue;
        }

        public static bool ConvertDstvShapeToShape(Shape dstvShape, out string shape)
        {
            bool returnValue = true;
            shape = string.Empty;

            switch (dstvShape)
            {
                case DstvUtility.Shape.I:
                    shape = "UB";
                    break;
                case DstvUtility.Shape.U:
                    shape = "PFC";
                    break;
                case DstvUtility.Shape.L:
                    shape = "RSA";
                    break;
                case DstvUtility.Shape.M:
                    shape = "RHS";
                    break;
                case DstvUtility.Shape.RO:
                    shape = "CHS";
                    break;
                case DstvUtility.Shape.RU:
                    shape = "ROD";
                    break;
                case DstvUtility.Shape.B:
                    shape = "FLAT";
                    break;
                case DstvUtility.Shape.T:
                    shape = "TEE";
                    break;
                case DstvUtility.Shape.SO:
                    returnValue = false;
                    break;
                case DstvUtility.Shape.C:
                    break;
                default:
                    returnValue = false;
                    break;
            }

            return returnValue;
        }

        /// <summary>
        /// Matching is case-sensitive, so 'R' fails and leaves None.
        /// </summary>
        public static bool ConvertStampCode(char strucadStampCode, out StampCode code)
        {
            bool returnValue = true;
            code = StampCode.None;
            if (strucadStampCode == ' ')
            {
                code = StampCode.None;
            }
            else if (strucadStampCode == 'r')
            {
                code = StampCode.TextFollow;
            }
            else if (strucadStampCode == 'z')
            {
                code = StampCode.Force;
            }
            else
            {
                returnValue = false; // not able to convert
            }
            return returnValue;
        
        }
        /// <summary>
        /// converts a string shape to a DSTV shape code
        /// </summary>
        /// <param name="shape"></param>
        /// <param name="dstvCode"></param>
        /// <returns></returns>
        public static bool ConvertToDSTVShapeCode(string shape, out string dstvCode)
        {
            // Unlike ConvertShapeToDstvShape, this match is case-sensitive, so "ub" returns false;
            // a null shape reaches the default and returns false rather than throwing.
            bool returnValue = true;

            dstvCode = string.Empty;

            switch (shape)
            {
                case "UB":
                case "ASB":
                    {
                        dstvCode = "I";
                        break;
                    }
                case "RSA":
                    {
                        dstvCode = "L";
                        break;
                    }
                case "RSC":
                case "PFC":
                    {
                        dstvCode = "U";
                        break;
                    }
                case "FLAT":
                case "PLT":
                case "FLT":
                    {
                        dstvCode = "B";
                        break;
                    }
                case "TEE":
                    {
                        dstvCode = "T";
                        break;
                    }
                case "RHS":
                case "SHS":
                    {
                        dstvCode = "M";
                        break;
                    }
                case "CHS":
                    {
                        dstvCode = "RO";
                        break;
                    }
                case "ROD":
                    {
                        dstvCode = "RU";
                        break;
                    }
                default:
                    {
                        returnValue = false;
                        break;
                    }
            }

            return returnValue;
        }

        /// <summary>
        /// Upper-cases first, so "ro" gives "CHS", and "SU" is also read as "CHS". B gives "PLT"
        /// here but "FLAT" in ConvertDstvShapeToShape, and "C" is not accepted.
        /// </summary>
        public static bool ConvertFromDSTVShapeCode(string dstvCode, out string shape)
        {
            bool returnValue = true;

            shape = string.Empty;

            switch (dstvCode.ToUpper(System.Globalization.CultureInfo.InvariantCulture))
            {
                case "I":
                    {
                        shape = "UB";
                        break;
                    }
                case "L":
                    {
                        shape = "RSA";
                        break;
                    }
                case "U":
                    {
                        shape = "PFC";
                        break;
                    }
                case "B":
                    {
                        shape = "PLT";
                        break;
                    }
                case "T":
                    {
                        shape = "TEE";
                        break;
                    }
                case "RO":
                case "SU":
                    {
                        shape = "CHS";
                        break;
                    }
                case "RU":
                    {
                        shape = "ROD";
                        break;
                    }
                case "M":
                    {
                        shape = "RHS";
                        break;
                    }
                default:
                    {
                        returnValue = false;
                        break;
                    }
            }

            return returnValue;
        }

        /// <summary>
        /// returns whether the given DSTV shape with given face should be a shared plate
        /// </summary>
        public static bool IsSharedPlate(Shape shape, Face face)
        {
            bool returnValue = false;

            if (face == Face.Undefined)
            {
                return false;
            }

            if (shape == Shape.SO)
            {
                return false;
            }

            switch (face)
            {
                case Face.Web:
                case Face.BackWeb:
                    {
                        switch (shape)
                        {
                            case Shape.I:
                            case Shape.U:
                            case Shape.L:
                            case Shape.B:
                            case Shape.C:
                            case Shape.T:
                                {
                                    returnValue = true;
                                    break;
                                }
                            default:
                                {
                                    returnValue = false;
                                    break;
                                }
                        }
                        break;
                    }
                case Face.TopFlange:
                case Face.BottomFlange:
                    {
                        switch (shape)
                        {
                            case Shape.L:
                            case Shape.B:
                            case Shape.T:
                                {
                                    returnValue = true;
                                    break;
                                }
                            default:
                                {
                                    returnValue = false;
                                    break;
                                }
                        }
                        break;
                    }
                default:
                    {
                        returnValue = false;
                        break;
                    }
            }

            return returnValue;
        }

        /// <summary>
        /// Recognises 'o', 's', 'u' and a space; any other character, including upper case, returns
        /// false with None.
        /// </summary>
        public static bool ConvertReferenceCodeToDimensionalReference(char code, out DimensionReference dstvDimensionalReference)
        {
            bool returnValue = true;

            dstvDimensionalReference = DimensionReference.None;

            if (code == 'o')
            {
                dstvDimensionalReference = DimensionReference.Origin;
            }
            else if (code == ' ')
            {
                dstvDimensionalReference = DimensionReference.None;
            }
            else if (code == 's')
            {
                dstvDimensionalReference = DimensionReference.StartPoint;
            }
            else if (code == 'u')
            {
                dstvDimensionalReference = DimensionReference.PreviousPoint; 
            }
            else
            {
                returnValue = false;
            }

            return returnValue;
        }

        /// <summary>
        /// Never reports failure: a space, an unknown character or an upper-case 'Z' all give Full.
        /// </summary>
        public static void ConvertPowerCodeCharToPowerCode(char code, out DstvUtility.SLPowerCode powerCode)
        {
            powerCode = DstvUtility.SLPowerCode.Full; // default

            if (code == 'z')
            {
                powerCode = SLPowerCode.Reduced;
            }
        }

        /// <summary>
        /// Case-insensitive: plate names stamp on the web and every other known name on the bottom
        /// flange. An unknown name returns false with Undefined, and a null string throws.
        /// </summary>
        public static bool GetDefaultStampFace(string strShape, out Face stampFace)
        {
            bool returnValue = true;
            stampFace = Face.Undefined;

            switch (strShape.ToUpper(System.Globalization.CultureInfo.InvariantCulture))
            {
                case "UB":
                case "ASB":
                case "RSA":
                case "PFC":
                case "RSC":
                case "ROD":
                case "CHS":
                case "SHS":
                case "RHS":
                case "TEE":
                    { 
                        stampFace = Face.BottomFlange;
                        break;
                    }
                case "PLT":
                case "FLT":
                case "FLAT":
                    {
                        stampFace = Face.Web;
                        break;
                    }
                default:
                    {
                        returnValue = false;
                        break;
                    }
            }

            return returnValue;
        }

        /// <summary>
        /// A space means no notch; any character other than a space, 't' or 'w' returns false with
        /// None.
        /// </summary>
        public static bool ConvertNotch(char notchCharacter, out DstvUtility.NotchType notch)
        {
            bool returnValue = true;

            notch = NotchType.None;

            if (notchCharacter == ' ')
            {
                notch = DstvUtility.NotchType.None;
            }
            else if (notchCharacter == 't')
            {
                notch = DstvUtility.NotchType.Tangential;
            }
            else if (notchCharacter == 'w')
            {
                notch = DstvUtility.NotchType.WNotch;
            }
            else 
            {
                returnValue = false;
            }

            return returnValue;
        }        

        /***********************************************************************************
        * Converts a string to a Shape
        ***********************************************************************************/
        public static bool ConvertProfileCode(string shapeCode, out DstvUtility.Shape shapeProfile)
        {
            // Case-insensitive; "SO" and "SU" are not recognised. On failure the profile stays I,
            // and a null code throws at ToUpper.
            bool shapeIdentified = true;
            shapeProfile = DstvUtility.Shape.I; // Standard default: I shape
            string upperShapeCode = shapeCode.ToUpper(System.Globalization.CultureInfo.InvariantCulture);
            if (upperShapeCode.Equals("I"))
            {
                shapeProfile = DstvUtility.Shape.I;
            }
            else if (upperShapeCode.Equals("B"))
            {
                shapeProfile = DstvUtility.Shape.B;
            }
            else if (upperShapeCode.Equals("L"))
            {
                shapeProfile = DstvUtility.Shape.L;
            }
            else if (upperShapeCode.Equals("U"))
            {
                shapeProfile = DstvUtility.Shape.U;
            }
            else if (upperShapeCode.Equals("RO"))
            {
                shapeProfile = DstvUtility.Shape.RO;
            }
            else if (upperShapeCode.Equals("RU"))
            {
                shapeProfile = DstvUtility.Shape.RU;
            }
            else if (upperShapeCode.Equals("M"))
            {
                shapeProfile = DstvUtility.Shape.M;
            }
            else if (upperShapeCode.Equals("C"))
            {
                shapeProfile = DstvUtility.Shape.C;
            }
            else if (upperShapeCode.Equals("T"))
            {
                shapeProfile = DstvUtility.Shape.T;
            }
            else
            {
                shapeIdentified = false;
            }

            return shapeIdentified;
        }

        /// <summary>
        /// Case-sensitive, so 'G' fails. A space and an unrecognised code both leave Normal, so
        /// only the return value tells them apart.
        /// </summary>
        public static bool ConvertHoleCodeToHoleType(char holeCode, out DstvHole.HoleType holeType)
        {
            bool holeTypeDecoded = true;
            holeType = DstvHole.HoleType.Normal;
            
            if (holeCode.Equals('g'))
            {
                holeType = DstvHole.HoleType.RightThreaded;
            }
            else if (holeCode.Equals('l'))
            {
                holeType = DstvHole.HoleType.LeftThreaded;
            }
            else if (holeCode.Equals('s'))
            {
                holeType = DstvHole.HoleType.Countersunk;
            }
            else if (holeCode.Equals('m'))
            {
                holeType = DstvHole.HoleType.Mark;
            }
            else if (holeCode.Equals(' '))
            {
                holeType = DstvHole.HoleType.Normal;
            }
            else
            {
                holeTypeDecoded = false;
            }

            return holeTypeDecoded;
        }
    }
}
