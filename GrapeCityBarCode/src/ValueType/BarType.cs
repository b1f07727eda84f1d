using System;


namespace GrapeCity.BarCode.ValueType
{
	/// <summary>
	/// The barcode type variables.
	/// </summary>
	public enum BarType 
	{
        /// <summary>Code 39</summary>
         Code39 = 1,
         /// <summary>Code 49</summary>
        Code49 = 3,
        /// <summary>Code 93</summary>
        Code93 = 4,
        /// <summary>Code 128</summary>
        Code128 = 5,
        /// <summary>JAN 8</summary>
        JAN8 = 6,
        /// <summary>JAN 13</summary>
        JAN13 = 7,
        /// <summary>EAN 128</summary>
        EAN128 = 8,
        /// <summary>ITF</summary>
        ITF = 9,
        /// <summary>POST Net</summary>
        PostNet = 10,
        /// <summary>UPC</summary>
        UPC = 13,
        /// <summary>NW7</summary>
        NW7 = 17,
        /// <summary>JP-POSTAL</summary>
        JapanesePostal = 18,
        /// <summary>PDF417</summary>
        PDF417 = 19,
        /// <summary>QR Code</summary>
        QRCode = 20,
        /// <summary>RSS 14</summary>
        RSS14 = 22,
        /// <summary>RSS 14 Truncated</summary>
        RSS14Truncated = 23,
        /// <summary>RSS 14 Stacked</summary>
        RSS14Stacked = 24,
        /// <summary>RSS 14 Stacked Omnidirectional</summary>
        RSS14StackedOmnidirectional = 25,
        /// <summary>RSS Expanded</summary>
        RSSExpanded = 26,
        /// <summary>RSS Expanded Stacked</summary>
        RSSExpandedStacked = 27,

	}


}
