using System;

namespace GrapeCity.BarCode.ValueType
{

	/// <summary>
	/// The position variables of display value, account, security. 
	/// </summary>

	public enum MessagePos
	{
		/// <summary>default</summary>
		Default,

		/// <summary>center</summary>
		Center,

		/// <summary>left</summary>
		Left,

		/// <summary>right</summary>
		Right,

		/// <summary>even</summary>
		Even		
	};

}
