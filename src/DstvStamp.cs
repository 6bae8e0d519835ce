using System;
using System.IO;
using System.Text;
using TALLENEX.StruCam;

namespace TALLENEX.DSTV
{
    /// <summary>
    /// Object which contains information for a piece of Stamping Text
    /// </summary>
    [Serializable]
    public class DstvStamp : Location, ICloneable
    {
        #region Constructors

        public DstvStamp()
        {
            // Stamps start with no code until a caller sets one.
            Code = DstvUtility.StampCode.None;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// The Text
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// The height of the text
        /// </summary>
        public double TextHeight { get; set; }

        /// <summary>
        /// The angle of the text
        /// </summary>
        public double TextAngle { get; set; }

        /// <summary>
        /// the code representing what is being stamped
        /// </summary>
        public DstvUtility.StampCode Code { get; set; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Writes the data for this instance to the DSTV file containing steel data for beams/columns and holes and cuts
        /// </summary>
        /// <param name="outputStream">Output Stream</param>
        /// <param name="metricOutput">is metric file</param>
        /// <returns>Operation Status</returns>
        public bool Write(StreamWriter outputStream, bool metricOutput)
        {
            if (outputStream == null)
            {
                throw new ArgumentNullException(nameof(outputStream));
            }

            bool isSuccessful = false;
            // Only the face lookup's result is returned; a failed reference lookup is overwritten,
            // and coordRef is never written.
            isSuccessful = EnumUtility.GetEnumDescription(DimensionReference, out string coordRef);
            isSuccessful = EnumUtility.GetEnumDescription(Face, out string face);

            //Truncate to Whole Positive/Negative Number
            int textHeightInt = (int)TextHeight;

            // X and Y take eight characters here rather than the nine used for holes, and the
            // reference is always the fixed stamping character.
            StringBuilder writeString = new StringBuilder("  " + face + " " + Format.DblToString(X, DstvConstants.WIDTHOFPOSITIONINSIBLOCK, ' ') +
                                                           DstvConstants.DIMENSIONALREFERENCEFORSTAMPING + Format.DblToString(Y, DstvConstants.WIDTHOFPOSITIONINSIBLOCK, ' ') + " " +
                                                           Format.DblToString(TextAngle, DstvConstants.WIDTHOFANGLEINSIBLOCK, ' ') + " " +
                                                           Format.IntToString(textHeightInt, DstvConstants.WIDTHFOFTEXTHEIGHT, ' ') + " " + Text);

            outputStream.WriteLine(writeString);

            return isSuccessful;
        }

        /// <summary>
        /// Clone (Deep copy)
        /// </summary>
        /// <returns>Clone</returns>
        public object Clone()
        {
            // all members are values or immutable strings, so a member copy is a deep copy
            return MemberwiseClone();
        }

        #endregion Methods
    }
}
