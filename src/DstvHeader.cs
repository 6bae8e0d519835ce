using System;
using System.IO;
using System.Text;
using TALLENEX.DSTV.LengthSettings;
using TALLENEX.StruCam;

namespace TALLENEX.DSTV
{
    /// <summary>
    /// Object to contain data for the DSTV file Header
    /// </summary>
    [Serializable]
    public class DstvHeader : ICloneable
    {
        #region Fields

        /// <summary>
        /// Shared by every header because it is static; Write takes its own lengthOption argument
        /// and does not read this field.
        /// </summary>
        public static LengthOutput LengthOption = LengthOutput.BOTHLENGTHS;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// The four text lines start as empty strings so Write and Equals can rely on exactly four
        /// non-null entries.
        /// </summary>
        public DstvHeader()
        {
            TextInformation = new string[DstvConstants.NUMBEROFCOMMENTLINES];

            for (int loop = 0; loop < DstvConstants.NUMBEROFCOMMENTLINES; ++loop)
            {
                TextInformation[loop] = string.Empty;
            }
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Order Identification (ST)(10)
        /// 10 characters  –  optional
        /// </summary>
        public string OrderIdentification { get; set; }

        /// <summary>
        /// Drawing Identification (ST)(10)
        /// to be released, max. 10 characters
        /// </summary>
        public string DrawingIdentification { get; set; }

        /// <summary>
        /// Phase Identification (SA)(10)
        /// 10 characters, part of bundle
        /// </summary>
        public string PhaseIdentification { get; set; }

        /// <summary>
        /// piece ident    piece 10
        /// 10 characters unique in space of a bundle
        /// </summary>
        public string PieceIdentification { get; set; }

        /// <summary>
        /// material grade
        /// 10 characters
        /// </summary>
        public string SteelQuality { get; set; }

        // range check to ensure positive

        /// <summary>
        /// quantity
        /// 6 caracters (5 + blank)
        /// </summary>
        public int Quantity
        {
            // Zero and negative quantities are rejected, so a header cannot be written with a
            // count below one.
            get => mQuantity;
            set
            {
                if (value <= 0)
                {
                    throw new ArgumentException("Quantity is Invalid");
                }
                mQuantity = value;
            }
        }

        /// <summary>
        /// section 'kind of working'
        /// 8         -  	fix (already   mentioned above)
        /// </summary>
        public DstvUtility.Shape Shape { get; set; }

        /// <summary>
        /// actual length
        /// </summary>
        public double Length
        {
            get => mLength;
            set
            {
                // Zero is accepted here; only negative lengths throw.
                if (value < 0)
                {
                    throw new ArgumentException("Length must be Positive");
                }
                mLength = value;
            }
        }

        /// <summary>
        /// saw length
        /// </summary>
        public double SawLength
        {
            get
            {
                // An unset saw length reads as zero, so a header with no saw length compares equal
                // to one whose saw length is zero.
                if (mSawLength != null)
                {
                    return mSawLength.Value;
                }
                return 0;
            }
            set
            {
                if (value < 0)
                {
                    throw new ArgumentException("Saw Length must be Positive");
                }
                mSawLength = value;
            }
        }

        /// <summary>
        /// height
        /// </summary>
        public double ProfileHeight
        {
            // Height, width and the flange and web sizes share the same rule: negative values
            // throw, zero is allowed.
            get => mProfileHeight;
            set
            {
                if (value < 0)
                {
                    throw new ArgumentException("Profile Height must be Positive");
                }
                mProfileHeight = value;
            }
        }

        /// <summary>
        /// width
        /// </summary>
        public double ProfileWidth
        {
            get => mProfileWidth;
            set
            {
                if (value < 0)
                {
                    throw new ArgumentException("Profile Width must be Positive");
                }
                mProfileWidth = value;
            }
        }

        /// <summary>
        /// characteristic flange dimension (real cross section)
        /// '0' if not  cacluable
        /// </summary>
        public double FlangeWidth
        {
            get => mFlangeWidth;
            set
            {
                if (value < 0)
                {
                    throw new ArgumentException("Flange Width must be Positive");
                }
                mFlangeWidth = value;
            }
        }

        /// <summary>
        /// characteristic flange dimension (real cross section)
        /// '0' if not  cacluable
        /// </summary>
        public double FlangeThickness
        {
            get => mFlangeThickness;
            set
            {
                if (value < 0)
                {
                    throw new ArgumentException("Flange Thickness must be Positive");
                }
                mFlangeThickness = value;
            }
        }

        /// <summary>
        /// characteristic flange dimension (real cross section)
        /// '0' if not  cacluable
        /// </summary>
        public double WebThickness
        {
            get => mWebThickness;
            set
            {
                if (value < 0)
                {
                    throw new ArgumentException("Web Thickness must be Positive");
                }
                mWebThickness = value;
            }
        }

        /// <summary>
        /// The weight per metre of the section
        /// </summary>
        public double WeightPerMetre { get; set; }

        /// <summary>
        /// the start mitre of the web
        /// </summary>
        public double WebStartMitre { get; set; }

        /// <summary>
        /// the end mitre of the web
        /// </summary>
        public double WebEndMitre { get; set; }

        /// <summary>
        /// the start mitre of the flanges, assumes the two flanges have the same mitre
        /// </summary>
        public double FlangeStartMitre { get; set; }

        /// <summary>
        /// the end mitre of the flanges, assumes the two flanges have the same mitre
        /// </summary>
        public double FlangeEndMitre { get; set; }

        /// <summary>
        /// the values of Text claus 1-4
        /// optional
        /// </summary>
        public string[] TextInformation { get; set; }

        /// <summary>
        /// name of the profile
        /// </summary>
        public string ProfileName { get; set; }

        /// <summary>
        /// root radius of profile
        /// </summary>
        public double RootRadius { get; set; }

        /// <summary>
        /// painting surface of profile
        /// </summary>
        public double PaintingSurface { get; set; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Determines whether the specified <see cref="System.Object" /> is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="System.Object" /> to compare with this instance.</param>
        /// <returns><see langword="true" /> if the specified <see cref="System.Object" /> is equal to this instance; otherwise, <see langword="false" />.</returns>
        public override bool Equals(object obj)
        {
            // If parameter is null return false.
            if (obj == null || GetType() != obj.GetType())
            {
                // Requiring the exact runtime type means a derived header never equals a base
                // header.
                return false;
            }

            // If parameter cannot be cast to this object return false.
            if (!(obj is DstvHeader objectToCompareWith))
            {
                return false;
            }

            // Every field is checked even after a mismatch; the result only records whether any
            // field differed.
            bool isIdentical = true;

            // string equals is not ordinal and consider case of the two strings.  Compare is ordinal but consider case.
            if (string.Compare(OrderIdentification, objectToCompareWith.OrderIdentification, StringComparison.Ordinal) != 0)
            {
                isIdentical = false;
            }
            if (string.Compare(DrawingIdentification, objectToCompareWith.DrawingIdentification, StringComparison.Ordinal) != 0)
            {
                isIdentical = false;
            }
            if (string.Compare(PhaseIdentification, objectToCompareWith.PhaseIdentification, StringComparison.Ordinal) != 0)
            {
                isIdentical = false;
            }
            if (string.Compare(PieceIdentification, objectToCompareWith.PieceIdentification, StringComparison.Ordinal) != 0)
            {
                isIdentical = false;
            }
            if (string.Compare(SteelQuality, objectToCompareWith.SteelQuality, StringComparison.Ordinal) != 0)
            {
                isIdentical = false;
            }
            if (Quantity != objectToCompareWith.Quantity)
            {
                isIdentical = false;
            }
            if (string.Compare(ProfileName, objectToCompareWith.ProfileName, StringComparison.Ordinal) != 0)
            {
                isIdentical = false;
            }
            if (Shape != objectToCompareWith.Shape)
            {
                isIdentical = false;
            }
            // Measurements count as equal within 0.001, so 100.0004 and 100.0009 match.
            if (Math.Abs(Length - objectToCompareWith.Length) > CSTolerance)
            {
                isIdentical = false;
            }
            if (Math.Abs(SawLength - objectToCompareWith.SawLength) > CSTolerance)
            {
                isIdentical = false;
            }
            if (Math.Abs(ProfileHeight - objectToCompareWith.ProfileHeight) > CSTolerance)
            {
                isIdentical = false;
            }
            if (Math.Abs(ProfileWidth - objectToCompareWith.ProfileWidth) > CSTolerance)
            {
                isIdentical = false;
            }
            if (Math.Abs(FlangeWidth - objectToCompareWith.FlangeWidth) > CSTolerance)
            {
                isIdentical = false;
            }
            if (Math.Abs(FlangeThickness - objectToCompareWith.FlangeThickness) > CSTolerance)
            {
                isIdentical = false;
            }
            if (Math.Abs(WebThickness - objectToCompareWith.WebThickness) > CSTolerance)
            {
                isIdentical = false;
            }
            if (Math.Abs(RootRadius - objectToCompareWith.RootRadius) > CSTolerance)
            {
                isIdentical = false;
            }
            if (Math.Abs(WeightPerMetre - objectToCompareWith.WeightPerMetre) > CSTolerance)
            {
                isIdentical = false;
            }
            if (Math.Abs(PaintingSurface - objectToCompareWith.PaintingSurface) > CSTolerance)
            {
                isIdentical = false;
            }
            if (Math.Abs(WebStartMitre - objectToCompareWith.WebStartMitre) > CSTolerance)
            {
                isIdentical = false;
            }
            if (Math.Abs(WebEndMitre - objectToCompareWith.WebEndMitre) > CSTolerance)
            {
                isIdentical = false;
            }
            if (Math.Abs(FlangeStartMitre - objectToCompareWith.FlangeStartMitre) > CSTolerance)
            {
                isIdentical = false;
            }
            if (Math.Abs(FlangeEndMitre - objectToCompareWith.FlangeEndMitre) > CSTolerance)
            {
                isIdentical = false;
            }
            // This assumes the other header's text array is at least as long as this one; a
            // shorter array throws IndexOutOfRangeException.
            for (int loop = 0; loop < TextInformation.Length; ++loop)
            {
                if (string.Compare(TextInformation[loop], objectToCompareWith.TextInformation[loop], StringComparison.Ordinal) != 0)
                {
                    isIdentical = false;
                }
            }

            // GetHashCode is not overridden, so hash-based collections will not group headers that
            // Equals treats as the same.
            return isIdentical;
        }

        /// <summary>
        /// perform a deep copy/clone of this object
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            // copy the value members, then give the copy its own text lines
            DstvHeader copy = (DstvHeader)MemberwiseClone();
            // The array is copied so edits to the copy's text lines do not reach this header; the
            // strings themselves are immutable.
            if (TextInformation != null)
            {
                copy.TextInformation = (string[])TextInformation.Clone();
            }

            return copy;
        }

        /// <summary>
        /// Writes the data for this instance to the DSTV file containing steel data for beams/columns and holes and cuts
        /// </summary>
        /// <param name="outputStream">Output Stream</param>
        /// <param name="metricOutput">is metric output
        /// </param>
        /// <returns>Operation Status</returns>
        public bool Write(StreamWriter outputStream, bool metricOutput,
            LengthOutput lengthOption, int angleRound)
        {
            if (outputStream == null)
            {
                throw new ArgumentNullException(nameof(outputStream));
            }

            // Each header field goes on its own line with two leading spaces, in the fixed order
            // the file format expects, so the order of these writes must not change.
            outputStream.WriteLine("  " + OrderIdentification);
            outputStream.WriteLine("  " + DrawingIdentification);
            outputStream.WriteLine("  " + PhaseIdentification);
            outputStream.WriteLine("  " + PieceIdentification);
            outputStream.WriteLine("  " + SteelQuality);
            // Quantity is right-aligned in six characters, matching the 5 digits plus blank
            // described for the field.
            outputStream.WriteLine("  " + Format.IntToString(Quantity, 6, ' '));
            outputStream.WriteLine("  " + ProfileName);
            outputStream.WriteLine("  " + Shape);

            // actual length
            StringBuilder lengthInfo = new StringBuilder();
            if (lengthOption == LengthOutput.ACTUALLENGTH)
            {
                lengthInfo.Append("  " + Format.DblToString(Length, 9, ' '));
            }
            else if (lengthOption == LengthOutput.EXTENDEDLENGTH)
            {
                // An unset saw length writes the actual length.
                lengthInfo.Append("  " + Format.DblToString(mSawLength ?? Length, 9, ' '));
            }
            else if (lengthOption == LengthOutput.BOTHLENGTHS)
            {
                lengthInfo.Append("  " + Format.DblToString(Length, 9, ' '));
                // Both lengths are written only when a saw length is set and they differ by more
                // than 1; for example 6000 and 6000.5 give one length, while 6000 and 6010 give
                // "6000,6010".
                if (mSawLength != null && Math.Abs(Length - SawLength) > 1)
                {
                    lengthInfo.Append("," + Format.DblToString(SawLength, 9, ' '));
                }
            }

            outputStream.WriteLine(lengthInfo);
            outputStream.WriteLine("  " + Format.DblToString(ProfileHeight, 9, ' '));
            outputStream.WriteLine("  " + Format.DblToString(FlangeWidth, 9, ' '));
            outputStream.WriteLine("  " + Format.DblToString(FlangeThickness, 9, ' '));
            outputStream.WriteLine("  " + Format.DblToString(WebThickness, 9, ' '));
            outputStream.WriteLine("  " + Format.DblToString(RootRadius, 9, ' '));
            outputStream.WriteLine("  " + Format.DblToString(WeightPerMetre, 9, ' '));
            outputStream.WriteLine("  " + Format.DblToString(PaintingSurface, 9, ' '));
            // Only the four mitre angles use angleRound; the other values take Format's default
            // rounding.
            outputStream.WriteLine("  " + Format.DblToString(WebStartMitre, 9, ' ', angleRound));
            outputStream.WriteLine("  " + Format.DblToString(WebEndMitre, 9, ' ', angleRound));
            outputStream.WriteLine("  " + Format.DblToString(FlangeStartMitre, 9, ' ', angleRound));
            outputStream.WriteLine("  " + Format.DblToString(FlangeEndMitre, 9, ' ', angleRound));
            // Every entry is written, so the text block is as long as the array.
            foreach (string information in TextInformation)
            {
                outputStream.WriteLine("  " + information);
            }

            // Always returns true; failures show up only as exceptions.
            return true;
        }

        #endregion Methods

        #region Fields

        /// <summary>
        /// Tolerance used only by Equals for the numeric header fields.
        /// </summary>
        private const double CSTolerance = 0.001;

        private int mQuantity;
        private double mLength;
        private double? mSawLength;
        private double mProfileHeight;
        private double mProfileWidth;
        private double mFlangeWidth;
        private double mFlangeThickness;
        private double mWebThickness;

        #endregion Fields
    }
}
