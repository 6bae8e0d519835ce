using System;
using System.ComponentModel;
using System.IO;
using System.Text;
using TALLENEX.DSTV.DstvHoleSettings;
using TALLENEX.StruCam;

namespace TALLENEX.DSTV
{
    /// <summary>
    /// Object which contains data for a single hole
    /// </summary>
    [Serializable]
    public class DstvHole : Location, ICloneable
    {
        /// <summary>
        /// Static, so one setting applies to every hole; nothing in this class reads it.
        /// </summary>
        public static SquareHoleOrigin SquareOrigin;

        #region Constructors

        public DstvHole()
        {
            TypeOfHole = HoleType.Normal;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// The Type Of Hole
        /// </summary>
        public HoleType TypeOfHole { get; set; }

        /// <summary>
        /// The diameter of the hole/mark if the type is not a mark(m) in which case it is 0
        /// </summary>
        public double Diameter { get; set; }

        /// <summary>
        /// The depth
        /// always 0 for a through hole
        /// physical value for a blind hole or countersunk hole (ie normal hole with blind hole or countersunk)
        /// angle of the depth for simple slot
        ///    http://www.cadprofessor.de/dstv-import-set/
        /// </summary>
        public double Depth { get; set; }

        /// <summary>
        /// the y size of the slot
        /// only for slots
        /// </summary>
        public double SlotHeight { get; set; }

        /// <summary>
        /// angle of the hole
        /// (only for a normal hole, ie not thread types or marks)
        /// </summary>
        public double Angle { get; set; }

        /// <summary>
        /// the x size of the slot
        /// only for slots
        /// </summary>
        public double SlotWidth { get; set; }

        /// <summary>
        /// is this hole a 'slot'
        /// </summary>
        public bool IsASlot { get; set; }

        /// <summary>
        /// The head diameter, only applicable if the type of hole is conuntersunk
        /// </summary>
        public double HeadDiameter
        {
            get => mHeadDiameter;
            set => mHeadDiameter = value;
        }

        /// <summary>
        /// The countersunk angle, only applicable if the type of hole is countersunk
        /// </summary>
        public double CounterSunkAngle
        {
            get => mCounterSunkAngle;
            set => mCounterSunkAngle = value;
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Writes the data for this instance to the DSTV file containing steel data for beams/columns and holes and cuts
        /// </summary>
        /// <param name="outputStream">Output Stream</param>
        /// <param name="metricOutput">
        /// Is metric output
        /// </param>
        /// <returns>Operation Status</returns>
        public bool Write(StreamWriter outputStream, bool metricOutput)
        {
            if (outputStream == null)
            {
                throw new ArgumentNullException(nameof(outputStream));
            }

            // The line is written even when Output fails, so a partial or empty line can reach the
            // stream.
            bool isSuccessful = Output(out StringBuilder holeOutput);

            outputStream.WriteLine(holeOutput);

            return isSuccessful;
        }

        /// <summary>
        /// return the hole data for this hole in a StringBuilder which can either be written to a stream
        /// directly or which can be used for further post processing e.g. inserting offset for stamping text
        /// </summary>
        /// <param name="holeOutput">
        /// the output string concatenation of codes and coordinates for writing to a stream
        /// </param>
        /// <returns>
        /// true/false indicating success for the output of code and coordinates
        /// </returns>
        private bool Output(out StringBuilder holeOutput)
        {
            holeOutput = new StringBuilder(string.Empty);

            // Each enum must have a Description; if any lookup fails, the hole is reported as
            // failed with whatever text was built so far.
            bool successStatus = EnumUtility.GetEnumDescription(Face, out string face);
            if (!successStatus)
            {
                return false;
            }

            successStatus = EnumUtility.GetEnumDescription(DimensionReference, out string coordRef);
            if (!successStatus)
            {
                return false;
            }

            successStatus = EnumUtility.GetEnumDescription(TypeOfHole, out string holeType);
            if (!successStatus)
            {
                return false;
            }

            // Base layout: face, X, reference, Y, hole type character, then diameter in six
            // characters.
            holeOutput.Append("  " + face + Format.DblToString(X, DstvConstants.WIDTHOFCOORDINATEOUTPUT, ' ') + coordRef +
                     Format.DblToString(Y, DstvConstants.WIDTHOFCOORDINATEOUTPUT, ' ') + holeType + Format.DblToString(Diameter, DstvConstants.WIDTHOFNONCOORDINATEOUTPUT, ' '));

            // A slot takes priority over the hole type, so a countersunk slot is written as a
            // slot.
            if (IsASlot)
            {
                holeOutput.Append(Format.DblToString(Depth, DstvConstants.WIDTHOFNONCOORDINATEOUTPUT, ' '));
                // "l" marks slot data, followed by width, height and angle, each in seven
                // characters.
                string slotData = "l" + Format.DblToString(SlotWidth, DstvConstants.WIDTHOFSLOTDATA, ' ') + Format.DblToString(SlotHeight, DstvConstants.WIDTHOFSLOTDATA, ' ') +
                                  Format.DblToString(Angle, DstvConstants.WIDTHOFSLOTDATA, ' ');
                holeOutput.Append(slotData);
            }
            else if (TypeOfHole == HoleType.Countersunk)
            {
                holeOutput.Append(Format.DblToString(Depth, DstvConstants.WIDTHOFNONCOORDINATEOUTPUT, ' '));
                // Countersunk holes reuse the slot columns with a blank marker, putting the head
                // diameter in place of the slot width and the countersink angle in place of the
                // slot angle.
                string slotData = " " + Format.DblToString(HeadDiameter, DstvConstants.WIDTHOFSLOTDATA, ' ') + Format.DblToString(SlotHeight, DstvConstants.WIDTHOFSLOTDATA, ' ') +
                                  Format.DblToString(CounterSunkAngle, DstvConstants.WIDTHOFSLOTDATA, ' ');
                holeOutput.Append(slotData);
            }
            else if (TypeOfHole == HoleType.BlindHole)
            {
                // Only the depth is added for a blind hole; normal, threaded and mark holes end
                // after the diameter.
                holeOutput.Append(Format.DblToString(Depth, DstvConstants.WIDTHOFNONCOORDINATEOUTPUT, ' '));
            }

            return true;
        }

        /// <summary>
        /// is this hole actually  a pop mark which can be combined with PU or KO DSTV blocks, it will either be of
        /// type 'Mark' or of type Normal with a near zero diameter.
        /// </summary>
        /// <returns>
        /// true if the holse is a pop mark.  otherwise false
        /// </returns>
        public bool IsAPopMark()
        {
            // A normal hole with diameter under 0.001 counts as a mark; for example diameter
            // 0.0005 qualifies and 0.002 does not.
            if (TypeOfHole == HoleType.Mark || (TypeOfHole == HoleType.Normal && Math.Abs(Diameter) < TOLD3))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Clone(Deep Copy) This Instance
        /// </summary>
        /// <returns>A copy of this instance</returns>
        public object Clone()
        {
            // all members are values, so a member copy is a deep copy
            return MemberwiseClone();
        }

        #endregion Methods

        #region Nested type: HoleType

        /// <summary>
        /// character to define the function/purpose of the hole or mark
        /// </summary>
        public enum HoleType
        {
            /// <summary>
            /// standard drill/punch hole
            /// </summary>
            [Description(" ")]
            Normal,

            /// <summary>
            /// drill/punch hole with right hand thread (vis-a-vis direction of machining) e.g. normal thread
            /// </summary>
            [Description("g")]
            RightThreaded,

            /// <summary>
            /// drill/punch hole with left hand thread (vis-a-vis direction of machining)
            /// </summary>
            [Description("l")]
            LeftThreaded,

            /// <summary>
            /// not actually a hole but a position for a mark e.g. pop, punch or laser scribe process
            /// </summary>
            [Description("m")]
            Mark,

            /// <summary>
            /// for drill operations only, tells to drill machine to use a piloted countersinking drill, the size of the
            /// original pilot hole is given under 'DIAMETER OF HOLE IN MM', and the complete diameter
            /// </summary>
            [Description("s")]
            Countersunk,

            /// <summary>
            /// not a true hole e.g. not through a part at all
            /// </summary>
            [Description(" ")]
            BlindHole
        }

        #endregion Nested type: HoleType

        #region Fields

        private const double TOLD3 = 0.001;

        private double mHeadDiameter;
        private double mCounterSunkAngle;

        #endregion Fields
    }
}
