using System;

namespace GrapeCity.BarCode.ValueType
{
    /// <summary>
    /// The roteate variable of rotation.
    /// </summary>
    public enum Rotate
    {
        /// <summary>Not rotated.</summary>
        Rotate0 = 0,
        /// <summary>Rotate clockwise 90 degrees.</summary>
        Rotate90 = 90,
        /// <summary>Rotate clockwise 180 degrees.</summary>
        Rotate180 = 180,
        /// <summary>Rotate clockwise 270 degrees.</summary>
        Rotate270 = 270,
    }
}
