using System;

namespace GrapeCity.BarCode.ValueType
{

	/// <summary>
	/// The image format variables.
	/// </summary>
	public enum ImageFormat
	{
		/// <summary>GIF format.</summary>
		GIF = 1,
		
		/// <summary>PNG format.</summary>
		PNG,

		/// <summary>JPEG format.</summary>
		JPEG
	};


}
