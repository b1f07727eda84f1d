namespace GrapeCity.BarCode.Options
{
	/// <summary>
	/// Structure for Code128 code.
	/// </summary>
	public struct Code128
	{
		/// <summary>
		/// The function variable sign( '\u2000' - '\u2003' ) to set into Data property of Code128.
		/// </summary>
		public const char FUNC1 = '\u2000';
		/// <summary>
		/// The function variable sign( '\u2000' - '\u2003' ) to set into Data property of Code128.
		/// </summary>
		public const char FUNC2 = '\u2001';
		/// <summary>
		/// The function variable sign( '\u2000' - '\u2003' ) to set into Data property of Code128.
		/// </summary>
		public const char FUNC3 = '\u2002';
		/// <summary>
		/// The function variable sign( '\u2000' - '\u2003' ) to set into Data property of Code128.
		/// </summary>
		public const char FUNC4 = '\u2003';
	}

}
