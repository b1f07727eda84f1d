using System;

namespace GrapeCity.BarCode.ValueType
{

	/// <summary>
	/// The unit variables.
	/// </summary>
	public enum Unit 
	{
		/// <summary>mm</summary>
		MilliMetric = 1,

		/// <summary>inch</summary>
		Inch,

		/// <summary>point</summary>
		Point,

		/// <summary>twips</summary>
		Twips,

		/// <summary>pixel</summary>
		Pixel
	};
}
