/*
 * Selects which lengths DstvHeader.Write emits: actual, saw, or both.
 */
namespace TALLENEX.DSTV.LengthSettings
{
    public enum LengthOutput
    {
        ACTUALLENGTH,
        BOTHLENGTHS,
        EXTENDEDLENGTH
    }
}
