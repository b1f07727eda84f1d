/*
 * Declares an error enum with a single named value.
 */
namespace Numeric
{
    public enum NumericError
    {
        /// <summary>
        /// Being 1, this leaves the enum's default value 0 unnamed.
        /// </summary>
        Overflow = 1
    }
}
