/*
 * Names the two choices, Bottom and Centre, for DstvHole's static SquareOrigin.
 */
using System;

namespace TALLENEX.DSTV.DstvHoleSettings
{
    [Serializable]
    public enum SquareHoleOrigin
    {
        Bottom,
        Centre
    }
}
