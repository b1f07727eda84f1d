/*
 * Holds barcode settings as designer-visible properties, turns them into a configured renderer and
 * draws images from it. Settings arrive either through the property setters or through a packed
 * parameter string: GetParameterString writes the settings as ";NN"-keyed fields and
 * Base64-encodes them, and the string constructor decodes and applies them field by field.
 * CreateBarcode picks a BarCodeBase subclass from Type, or reuses m_BarCodeBase, then copies every
 * setting onto it, converting sizes with Dpi. Each image method then clears m_BarCodeBase so the
 * next call builds a fresh renderer. Nested size and option objects report edits through INotify
 * to the target given to the internal constructor.
 */
using System;
using garretra;
using syrarexLicense;
using System.ComponentModel;

namespace GrapeCity.BarCode
{
	/// <summary>
	/// LicenseManager.Validate in the constructor looks up the provider named here to produce the
	/// license object kept in m_lic.
	/// </summary>
	[LicenseProvider(typeof(syrarexBarCodeLicenseProvider))]
	public class BarCode : INotify, IDisposable
	{
		#region 属性

		#region BarCode

		protected ValueType.BarType m_Type = ValueType.BarType.JAN13;
		/// <summary>
		/// Default value used until Value is set; GetParameterString always writes it as field 02.
		/// </summary>
		protected string m_Value = "12345";
		/// <summary>
		/// When non-null, CreateBarcode hands these bytes to the renderer instead of m_Value; they
		/// are never written to the parameter string.
		/// </summary>
		protected byte[] m_ValueBinary;
		/// <summary>
		/// -1 is the default; field 03 always carries this number, even when it is -1.
		/// </summary>
		protected int m_FixLength = -1;
		protected ValueType.Rotate m_Rotate = ValueType.Rotate.Rotate0;
		protected System.Drawing.Color m_BackColor = System.Drawing.Color.White;
		protected System.Drawing.Color m_ForeColor = System.Drawing.Color.Black;
		protected bool m_CheckDigit = true;
		/// <summary>
		/// Internal only; it travels as field 00 of the parameter string.
		/// </summary>
		protected ValueType.ImageFormat m_ImageFormat = ValueType.ImageFormat.PNG;

		[System.ComponentModel.Category( "BarCode" ),
System.ComponentModel.DefaultValue( ValueType.BarType.JAN13 ),
System.ComponentModel.Description( "バーコードの種類" )]
		public ValueType.BarType Type
		{
			get
			{
				return m_Type;
			}
			set
			{
				m_Type = value;
			}
		}

		[System.ComponentModel.Category( "BarCode" ),
System.ComponentModel.Bindable( true ),
System.ComponentModel.Description( "バーコードの値" )]
		public
		string Value
		{
			get
			{
				return m_Value;
			}
			set
			{
				m_Value = value;
			}
		}

		public
		byte[] ValueBinary
		{
			get
			{
				return m_ValueBinary;
			}
			set
			{
				m_ValueBinary = value;
			}
		}

		[System.ComponentModel.Category( "BarCode" ),
System.ComponentModel.TypeConverter( typeof( ValueType.NumberConverterAuto ) ),
System.ComponentModel.DefaultValue( -1 ),
System.ComponentModel.Description( "値の長さを固定する場合に指定" )]
		public
		int FixLength
		{
			get
			{
				return m_FixLength;
			}
			set
			{
				m_FixLength = value;
			}
		}

		[System.ComponentModel.Category( "BarCode" ),
System.ComponentModel.DefaultValue( ValueType.Rotate.Rotate0 ),
System.ComponentModel.Description( "バーコードの回転" )]
		public
		ValueType.Rotate Rotate
		{
			get
			{
				return m_Rotate;
			}
			set
			{
				m_Rotate = value;
			}
		}

		[System.ComponentModel.Category( "BarCode" ),
System.ComponentModel.DefaultValue( typeof (System.Drawing.Color), "White"),
System.ComponentModel.Description( "バーコードの背景色" )]
		public
		System.Drawing.Color BackColor
		{
			get
			{
				return m_BackColor;
			}
			set
			{
				m_BackColor = value;
			}
		}

		[System.ComponentModel.Category( "BarCode" ),
System.ComponentModel.DefaultValue( typeof (System.Drawing.Color), "Black"),
System.ComponentModel.Description( "バーコードのバーの色" )]
		public
		System.Drawing.Color ForeColor
		{
			get
			{
				return m_ForeColor;
			}
			set
			{
				m_ForeColor = value;
			}
		}

		[System.ComponentModel.Category( "BarCode" ),
System.ComponentModel.DefaultValue( true ),
System.ComponentModel.Description( "チェックデジットの計算" )]
		public
		bool CheckDigit
		{
			get
			{
				return m_CheckDigit;
			}
			set
			{
				m_CheckDigit = value;
			}
		}

		[System.ComponentModel.Category( "BarCode" ),
System.ComponentModel.DefaultValue( ValueType.ImageFormat.PNG ),
System.ComponentModel.Description( "イメージの形式" )]
		internal
		ValueType.ImageFormat ImageFormat
		{
			get
			{
				return m_ImageFormat;
			}
			set
			{
				m_ImageFormat = value;
			}
		}

		#endregion

		#region BarCode.Size

		protected bool m_AdjustSize = true;
		protected ValueType.Unit m_Unit = ValueType.Unit.MilliMetric;
		/// <summary>
		/// These objects start from empty strings, and CreateBarcode converts their parts with
		/// ConvertMilliMetric, where a result of -1 is treated as no value.
		/// </summary>
		protected ValueType.Quiet m_Quiet = new GrapeCity.BarCode.ValueType.Quiet("","");
		protected ValueType.BarSize m_BarSize = new GrapeCity.BarCode.ValueType.BarSize("","");
		protected ValueType.ModuleSize m_ModuleSize = new GrapeCity.BarCode.ValueType.ModuleSize("","");
		protected ValueType.Dpi m_Dpi = new ValueType.Dpi("","");
		protected ValueType.BarAdjust m_BarAdjust = new GrapeCity.BarCode.ValueType.BarAdjust("","");
		protected string m_MinHeight = "";

		[System.ComponentModel.DefaultValue( true ),
System.ComponentModel.Category( "BarCode.Size" ),
System.ComponentModel.Description( "バーコードのサイズをBarSizeプロパティで調整する" )]
		public
		bool AdjustSize
		{
			get
			{
				return m_AdjustSize;
			}
			set
			{
				m_AdjustSize = value;
			}
		}

		[System.ComponentModel.Category( "BarCode.Size" ),
System.ComponentModel.DefaultValue( ValueType.Unit.MilliMetric ),
System.ComponentModel.Description( "基本となる単位" ) ]
		public
		ValueType.Unit Unit
		{
			get
			{
				return m_Unit;
			}
			set
			{
				m_Unit = value;
			}
		}

		[System.ComponentModel.Category( "BarCode.Size" ),
System.ComponentModel.DefaultValue( typeof( ValueType.Quiet ), "(標準)" ),
System.ComponentModel.Description( "クワイエットのサイズ" )]
		public
		ValueType.Quiet Quiet
		{
			get
			{
				// The getter registers this instance each time, so edits made to the returned
				// object's parts report "Quiet" through INotify.ChangeValue.
				m_Quiet.SetNotify( "Quiet", this );
				return m_Quiet;
			}
			set
			{
				// The value is not stored as given: both sides are rebuilt through CorrectParam
				// using the current m_Unit, so Unit must be set before sizes for them to be
				// corrected in that unit.
				m_Quiet = new GrapeCity.BarCode.ValueType.Quiet ( BarCodeBase.CorrectParam( value.Left, m_Unit ), BarCodeBase.CorrectParam( value.Right, m_Unit ) );
			}
		}

		[System.ComponentModel.Category( "BarCode.Size" ),
System.ComponentModel.DefaultValue( typeof( ValueType.BarSize ), "" ),
System.ComponentModel.Description( "バーコード全体のサイズ" )]
		public
		ValueType.BarSize BarSize
		{
			get
			{
				m_BarSize.SetNotify( "BarSize", this );
				return m_BarSize;
			}
			set
			{
				// Width and Height are rebuilt through CorrectParam with m_Unit, the same way the
				// Quiet setter handles its sides.
				m_BarSize = new GrapeCity.BarCode.ValueType.BarSize ( BarCodeBase.CorrectParam( value.Width, m_Unit ), BarCodeBase.CorrectParam( value.Height, m_Unit ) );
			}
		}

		[System.ComponentModel.Category( "BarCode.Size" ),
System.ComponentModel.DefaultValue( typeof( ValueType.ModuleSize ), "(標準)" ),
System.ComponentModel.Description( "モジュール(バー)サイズ" )]
		public
		ValueType.ModuleSize ModuleSize
		{
			get
			{
				m_ModuleSize.SetNotify( "ModuleSize", this );
				return m_ModuleSize;
			}
			set
			{
				m_ModuleSize = new GrapeCity.BarCode.ValueType.ModuleSize ( BarCodeBase.CorrectParam( value.Narrow, m_Unit ), BarCodeBase.CorrectParam( value.Broad, m_Unit ) );
			}
		}

		[System.ComponentModel.Category( "BarCode.Size" ),
System.ComponentModel.DefaultValue( typeof( ValueType.Dpi ), "(指定なし)" ),
System.ComponentModel.Description( "DPI(DotPerInch)の指定" )]
		public
		ValueType.Dpi Dpi
		{
			get
			{
				m_Dpi.SetNotify( "Dpi", this );
				return m_Dpi;
			}
			set
			{
				// Unlike the size setters, Dpi is stored as given, with no CorrectParam step;
				// BarAdjust's setter behaves the same way.
				m_Dpi = value;
			}
		}

		[System.ComponentModel.Category( "BarCode.Size" ),
System.ComponentModel.DefaultValue( typeof( ValueType.BarAdjust ), "(指定なし)" ),
System.ComponentModel.Description( "バーの幅を微調整" )]
		public
		ValueType.BarAdjust BarAdjust
		{
			get
			{
				m_BarAdjust.SetNotify( "BarAdjust", this );
				return m_BarAdjust;
			}
			set
			{
				m_BarAdjust = value;
			}
		}

		[System.ComponentModel.Category( "BarCode.Size"),
System.ComponentModel.TypeConverter( typeof ( DimensionType ) ),
System.ComponentModel.DefaultValue( "" ),
System.ComponentModel.Description( "バーの最小高さ" )]
		public
		string MinHeight
		{
			get
			{
				return m_MinHeight;
			}
			set
			{
				// Corrected with the current m_Unit, so the order of Unit and MinHeight
				// assignments matters.
				m_MinHeight = BarCodeBase.CorrectParam( value, m_Unit );
			}
		}

		#endregion

		#region BarCode.Message
		protected bool m_Message = true;
		protected string m_MessageVal = "";
		/// <summary>
		/// Null by default; field 10 is written only when a font is set.
		/// </summary>
		protected System.Drawing.Font m_MessageFont;
		protected ValueType.MessagePos m_MessagePos = ValueType.MessagePos.Default;

		[System.ComponentModel.Category( "BarCode.Message" ),
System.ComponentModel.DefaultValue( true ),
System.ComponentModel.Description( "値を表示する" )]
		public
		bool Message
		{
			get
			{
				return m_Message;
			}
			set
			{
				m_Message = value;
			}
		}

		[System.ComponentModel.Category( "BarCode.Message" ),
System.ComponentModel.DefaultValue( null ),
System.ComponentModel.Description( "表示する値のフォント" )]
		public
		System.Drawing.Font MessageFont
		{
			get
			{
				return m_MessageFont;
			}
			set
			{
				m_MessageFont = value;
			}
		}

		[System.ComponentModel.Category( "BarCode.Message" ),
System.ComponentModel.DefaultValue( ValueType.MessagePos.Default ),
System.ComponentModel.Description( "表示する値の位置" )]
		public
		ValueType.MessagePos MessagePos
		{
			get
			{
				return m_MessagePos;
			}
			set
			{
				m_MessagePos = value;
			}
		}

		[System.ComponentModel.Category( "BarCode.Message" ),
System.ComponentModel.DefaultValue( "" ),
System.ComponentModel.Description( "表示する値の内容" )]
		public
		string MessageVal
		{
			get
			{
				return m_MessageVal;
			}
			set
			{
				m_MessageVal = value;
			}
		}

		#endregion

		#region BarCode.Option
		/// <summary>
		/// License object returned by LicenseManager.Validate; it stays null if validation threw,
		/// and IDisposable.Dispose releases it.
		/// </summary>
		private garretra.saLicense m_lic;
		protected Options.PDF417 m_PDF417 = new GrapeCity.BarCode.Options.PDF417("");
		protected Options.Code49 m_Code49 = new GrapeCity.BarCode.Options.Code49("");
		protected Options.ITF m_ITF = new GrapeCity.BarCode.Options.ITF("");
		protected Options.UPC m_UPC = new GrapeCity.BarCode.Options.UPC("");
		protected Options.QRCode m_QRCode = new GrapeCity.BarCode.Options.QRCode("");
		protected Options.Code39 m_Code39 = new GrapeCity.BarCode.Options.Code39("");
		/// <summary>
		/// The only option object built from a non-empty string; its DefaultValue attribute uses
		/// the same "2".
		/// </summary>
		protected Options.RSSExpandedStacked m_RSSExpandedStacked = new GrapeCity.BarCode.Options.RSSExpandedStacked ( "2" );

		[System.ComponentModel.Category( "BarCode.Option" ),
System.ComponentModel.DefaultValue( typeof( Options.PDF417 ), "" ),
System.ComponentModel.Description( "PDF417固有の設定" )]
		public
		GrapeCity.BarCode.Options.PDF417 PDF417
		{
			get
			{
				m_PDF417.SetNotify( "PDF417", this );
				return m_PDF417;
			}
			set
			{
				m_PDF417 = value;
			}
		}

		[System.ComponentModel.Category( "BarCode.Option" ),
System.ComponentModel.DefaultValue( typeof( Options.Code49 ), "" ),
System.ComponentModel.Description("Code49固有の設定")]
		public
		GrapeCity.BarCode.Options.Code49 Code49
		{
			get
			{
				m_Code49.SetNotify( "Code49", this );
				return m_Code49;
			}
			set
			{
				m_Code49 = value;
			}
		}

		[System.ComponentModel.Category( "BarCode.Option" ),
System.ComponentModel.DefaultValue( typeof( Options.ITF ), "" ),
System.ComponentModel.Description( "ITF固有の設定" )]
		public
		GrapeCity.BarCode.Options.ITF ITF
		{
			get
			{
				m_ITF.SetNotify( "ITF", this );
				return m_ITF;
			}
			set
			{
				m_ITF = value;
			}
		}

		[System.ComponentModel.Category( "BarCode.Option" ),
System.ComponentModel.DefaultValue( typeof( Options.UPC ), "" ),
System.ComponentModel.Description( "UPC固有の設定" )]
		public
		GrapeCity.BarCode.Options.UPC UPC
		{
			get
			{
				m_UPC.SetNotify( "UPC", this );
				return m_UPC;
			}
			set
			{
				m_UPC = value;
			}
		}

		[System.ComponentModel.Category( "BarCode.Option" ),
System.ComponentModel.DefaultValue( typeof( Options.QRCode ), "" ),
System.ComponentModel.Description( "QRCode固有の設定" )]
		public
		GrapeCity.BarCode.Options.QRCode QRCode
		{
			get
			{
				m_QRCode.SetNotify( "QRCode", this );
				return m_QRCode;
			}
			set
			{
				m_QRCode = value;
			}
		}

		[System.ComponentModel.Category( "BarCode.Option" ),
System.ComponentModel.DefaultValue( typeof( Options.Code39 ), "" ),
System.ComponentModel.Description( "Cpde39固有の設定" )]
		public
		GrapeCity.BarCode.Options.Code39 Code39
		{
			get
			{
				m_Code39.SetNotify( "Code39", this );
				return m_Code39;
			}
			set
			{
				m_Code39 = value;
			}
		}

		[System.ComponentModel.Category( "BarCode.Option" ),
System.ComponentModel.DefaultValue( typeof( Options.RSSExpandedStacked ), "2" ),
System.ComponentModel.Description( "RSSExpandedStacked固有の設定" )]
		public
		GrapeCity.BarCode.Options.RSSExpandedStacked RSSExpandedStacked
		{
			get
			{
				m_RSSExpandedStacked.SetNotify( "RSSExpandedStacked", this );
				return m_RSSExpandedStacked;
			}
			set
			{
				m_RSSExpandedStacked = value;
			}
		}
		#endregion

		/// <summary>
		/// Starts false; the constructor or field 22 of a parameter string sets it, and
		/// CreateBarcode copies it to the renderer's LicValid.
		/// </summary>
		private bool m_LicValid = false;

		#endregion

		#region リソース破棄
		/// <summary>
		/// Reachable only through an IDisposable reference; m_lic is nulled after disposal, so a
		/// second call does nothing.
		/// </summary>
		void IDisposable.Dispose()
		{
			if( m_lic != null )
			{
				m_lic.Dispose();
				m_lic = null;
			}
		}
		#endregion

		#region コンストラクタ
		public BarCode()
		{
			try
			{
				// Any exception from validation is swallowed, which leaves m_lic null and
				// m_LicValid false instead of failing construction.
				m_lic = ( saLicense )( object )LicenseManager.Validate( typeof( BarCode ), this );
			}
			catch( Exception )
			{
			}
			if( m_lic != null )
			{
				// The license counts only when it is both valid and not expired.
				m_LicValid = ( m_lic.Valid && !m_lic.Expired );
			}
		}
		#endregion

		#region 内部処理用
		private INotify m_Notify = null;
		/// <summary>
		/// Runs the public constructor first, so the license check still happens before the notify
		/// target is stored.
		/// </summary>
		internal BarCode( INotify notify ) : this()
		{
			m_Notify = notify;
		}
		#endregion

		#region 文字列からの初期化用

		#region 文字列からの初期化

		/// <summary>
		/// prm is Base64 text whose decoded form is fields joined by ';', each a two-digit key
		/// followed by its value. For example, the field "075" gives key 7 and value "5", so Rotate
		/// becomes (Rotate)5. Unknown keys are ignored. A field shorter than two characters, or a
		/// non-numeric value, throws out of the constructor.
		/// </summary>
		internal BarCode( string prm ) : this()
		{
			prm = FromBase64( prm );
			string[] prms = prm.Split( ';' );
			foreach( string p in prms )
			{
				AdjustSize = false; //文字列からの初期化前にAdjustSizeを設定すると上書きされてしまう為
				int prmKey = int.Parse( p.Substring( 0, 2 ) );
				string prmVal = p.Substring( 2 );
				switch( prmKey )
				{
					case 0:
						ImageFormat = ( ValueType.ImageFormat )int.Parse( prmVal );
						break;
					case 1:
						Type = ( ValueType.BarType )int.Parse( prmVal );
						break;
					case 2:
						Value = FromBase64( prmVal );
						break;
					case 3:
						FixLength = int.Parse( prmVal );
						break;
					case 4:
						BarSize = ( ValueType.BarSize )System.ComponentModel.TypeDescriptor.GetConverter( typeof( GrapeCity.BarCode.ValueType.BarSize ) ).ConvertFrom( prmVal );
						break;
					case 5:
						int fr = int.Parse( prmVal );
						// Decodes the packed RGB number written by GetParameterString: 16744448
						// gives R=255, G=128, B=0. The FromArgb overload used here sets alpha to
						// 255.
						ForeColor = System.Drawing.Color.FromArgb( ( fr >> 16 ) & 0xFF, ( fr >> 8 ) & 0xFF, fr & 0xFF );
						break;
					case 6:
						int bk = int.Parse( prmVal );
						BackColor = System.Drawing.Color.FromArgb( ( bk >> 16 ) & 0xFF, ( bk >> 8 ) & 0xFF, bk & 0xFF );
						break;
					case 7:
						Rotate = ( ValueType.Rotate )int.Parse( prmVal );
						break;
					case 8:
						MessagePos = ( ValueType.MessagePos )int.Parse( prmVal );
						break;
					case 9:
						MessageVal = FromBase64(prmVal);
						break;
					case 10:
						// The font field holds name, size and style separated by '\x01'. The size
						// is written and parsed with the current culture's number format.
						string[] fontprm = prmVal.Split( '\x01' );
						MessageFont = new System.Drawing.Font( fontprm[0], float.Parse( fontprm[1] ), (System.Drawing.FontStyle) int.Parse( fontprm[2] ) );
						break;
					case 11:
						// Field 11 carries no value; its presence alone turns the message off.
						// Field 23 works the same way for CheckDigit.
						Message = false;
						break;
					case 12:
						Dpi = ( ValueType.Dpi )System.ComponentModel.TypeDescriptor.GetConverter( typeof( GrapeCity.BarCode.ValueType.Dpi ) ).ConvertFrom( prmVal );
						break;
					case 13:
						MinHeight = prmVal;
						break;
					case 14:
						ModuleSize = ( ValueType.ModuleSize )System.ComponentModel.TypeDescriptor.GetConverter( typeof( GrapeCity.BarCode.ValueType.ModuleSize ) ).ConvertFrom( prmVal );
						break;
					case 15:
						Quiet = ( ValueType.Quiet )System.ComponentModel.TypeDescriptor.GetConverter( typeof( GrapeCity.BarCode.ValueType.Quiet ) ).ConvertFrom( prmVal );
						break;
					case 16:
						PDF417 = ( Options.PDF417 )System.ComponentModel.TypeDescriptor.GetConverter( typeof( GrapeCity.BarCode.Options.PDF417 ) ).ConvertFrom( prmVal );
						break;
					case 17:
						Code49 = ( Options.Code49 )System.ComponentModel.TypeDescriptor.GetConverter( typeof( GrapeCity.BarCode.Options.Code49 ) ).ConvertFrom( prmVal );
						break;
					case 18:
						ITF = ( Options.ITF )System.ComponentModel.TypeDescriptor.GetConverter( typeof( GrapeCity.BarCode.Options.ITF ) ).ConvertFrom( prmVal );
						break;
					case 19:
						UPC = ( Options.UPC )System.ComponentModel.TypeDescriptor.GetConverter(typeof(GrapeCity.BarCode.Options.UPC)).ConvertFrom(prmVal);
						break;
					case 20:
						QRCode = ( Options.QRCode )System.ComponentModel.TypeDescriptor.GetConverter( typeof( GrapeCity.BarCode.Options.QRCode ) ).ConvertFrom( prmVal );
						break;
					case 21:
						Code39 = ( Options.Code39 )System.ComponentModel.TypeDescriptor.GetConverter(typeof(GrapeCity.BarCode.Options.Code39)).ConvertFrom(prmVal);
						break;
					case 22:
						// Restores the license flag that GetParameterString records as field 22.
						m_LicValid = true;
						break;
					case 23:
						CheckDigit = false;
						break;
				}
			}
		}

		internal static string ToBase64(string val)
		{
			// Encoding.Default makes the bytes depend on the platform's default encoding, so
			// FromBase64 must run under the same default to get the same text back.
			return System.Convert.ToBase64String( System.Text.Encoding.Default.GetBytes( val ) );
		}

		internal static string FromBase64(string val)
		{
			// Only the lowercase escapes "%3d" and "%2f" are turned back into "=" and "/" before
			// decoding.
			return System.Text.Encoding.Default.GetString( System.Convert.FromBase64String( val.Replace( "%3d", "=" ).Replace( "%2f", "/" ) ) );
		}
		#endregion

		#region パラメータを取得する
		/// <summary>
		/// Fields 00 to 03 are always written. The later fields are written only when their setting
		/// differs from a default or a marker string, or, for option objects, only when Type
		/// matches. The string constructor reads the result back.
		/// </summary>
		internal string GetParameterString()
		{
			// Every field is appended with a leading ';', and the first one is dropped by the
			// Substring(1) at the end.
			string pstr = "";
			pstr += ";00" + ( int )m_ImageFormat;
			pstr += ";01" + ( int )m_Type;
			pstr += ";02" + ToBase64( m_Value );
			pstr += ";03" + m_FixLength;
			if( m_ForeColor != System.Drawing.Color.Black )
			{
				// Packs the colour as R*65536+G*256+B; R=255, G=128, B=0 gives 16744448. Alpha is
				// not stored.
				pstr += ";05" + ( m_ForeColor.R * 65536 + m_ForeColor.G * 256 + m_ForeColor.B );
			}
			if( m_BackColor != System.Drawing.Color.White )
			{
				pstr += ";06" + ( m_BackColor.R * 65536 + m_BackColor.G * 256 + m_BackColor.B );
			}
			if( m_Rotate != ValueType.Rotate.Rotate0 )
			{
				pstr += ";07" + ( int )m_Rotate;
			}
			// The message position, text and font are written only while Message is true;
			// otherwise field 11 alone records that the message is off.
			if( m_Message )
			{
				if( m_MessagePos != ValueType.MessagePos.Default )
				{
					pstr += ";08" + ( int )m_MessagePos;
				}
				if( m_MessageVal != "" )
				{
					pstr += ";09" + ToBase64( m_MessageVal );
				}
				if( m_MessageFont != null )
				{
					pstr += ";10" + m_MessageFont.Name + "\x01" + m_MessageFont.Size + "\x01" + ( int )m_MessageFont.Style;
				}
			}
			else
			{
				pstr += ";11";
			}
			// Dpi is written only when its text differs from the marker "(指定なし)"; the size objects
			// below compare against "(標準)" instead.
			if( m_Dpi.ToString() != "(指定なし)" )
			{
				pstr += ";12" + m_Dpi;
			}
			if( m_MinHeight != "(標準)" )
			{
				pstr += ";13" + m_MinHeight;
			}
			if( m_ModuleSize.ToString() != "(標準)" )
			{
				pstr += ";14" + m_ModuleSize;
			}
			if( m_Quiet.ToString() != "(標準)" )
			{
				pstr += ";15" + m_Quiet;
			}
			// Each option field is written only for the matching Type and when its text is
			// non-empty, so switching Type drops the other types' options from the string.
			if( m_Type == ValueType.BarType.PDF417 && m_PDF417.ToString() != "" )
			{
				pstr += ";16" + m_PDF417;
			}
			if( m_Type == ValueType.BarType.Code49 && m_Code49.ToString() != "" )
			{
				pstr += ";17" + m_Code49;
			}
			if( m_Type == ValueType.BarType.ITF && m_ITF.ToString() != "" )
			{
				pstr += ";18" + m_ITF;
			}
			if( m_Type == ValueType.BarType.UPC && m_UPC.ToString() != "" )
			{
				pstr += ";19" + m_UPC;
			}
			if( m_Type == ValueType.BarType.QRCode && m_QRCode.ToString() != "" )
			{
				pstr += ";20" + m_QRCode;
			}
			if( m_Type == ValueType.BarType.Code39 && m_Code39.ToString() != "" )
			{
				pstr += ";21" + m_Code39;
			}
			if( m_LicValid )
			{
				pstr += ";22" + "1";
			}
			if( m_CheckDigit == false )
			{
				pstr += ";23" + "0";
			}
			// The joined fields are Base64-encoded again. Value and MessageVal, already Base64
			// inside, therefore cannot contain ';' at decode time.
			return ToBase64( pstr.Substring( 1 ) );
		}
		#endregion

		#endregion

		/// <summary>
		/// Cached renderer. CreateBarcode reuses it when set, and the public image methods clear it
		/// after every use.
		/// </summary>
		internal BarCodeBase m_BarCodeBase = null;

		/// <summary>
		/// When m_BarCodeBase is already set, renderer selection and the Value assignment are
		/// skipped, but every other setting below is copied again.
		/// </summary>
		internal BarCodeBase CreateBarcode()
		{
			BarCodeBase bar = m_BarCodeBase;
			if( bar == null )
			{
				// A Type, or a UPC.Type, with no case here leaves bar null, and the Value
				// assignment below then throws NullReferenceException.
				switch( m_Type )
				{
					case ValueType.BarType.PostNet:
						bar = new PostNet();
						break;
					case ValueType.BarType.JapanesePostal:
						bar = new Yubin();
						break;
					case GrapeCity.BarCode.ValueType.BarType.ITF:
						ITF itf = new ITF();
						itf.BearerBar = m_ITF.BearerBar;
						bar = itf;
						break;
					case ValueType.BarType.Code128:
						bar = new Code128();
						break;
					case GrapeCity.BarCode.ValueType.BarType.Code39:
						// FullAscii picks Code39Ex; otherwise plain Code39 is used.
						bar = m_Code39.FullAscii ? ( BarCodeBase )( new Code39Ex() ) : ( BarCodeBase )( new Code39() );
						break;
					case GrapeCity.BarCode.ValueType.BarType.Code49:
						Code49 code49 = new Code49();
						code49.Grouping = m_Code49.Grouping;
						code49.GroupNo = m_Code49.GroupNo;
						bar = code49;
						break;
					case ValueType.BarType.Code93:
						bar = new Code93();
						break;
					case ValueType.BarType.JAN8:
						bar = new EAN8();
						break;
					case ValueType.BarType.JAN13:
						bar = new EAN13();
						break;
					case ValueType.BarType.EAN128:
						bar = new EAN128();
						break;
					case ValueType.BarType.NW7:
						bar = new NW7();
						break;
					case ValueType.BarType.UPC:
						switch( m_UPC.Type )
						{
							case GrapeCity.BarCode.Options.UPC.EnumType.UPC_A:
								bar = new UPC_A();
								break;
							case GrapeCity.BarCode.Options.UPC.EnumType.UPC_E:
								bar = new UPC_E();
								break;
							case GrapeCity.BarCode.Options.UPC.EnumType.UPC_Add2:
								UPC_E_Add2 u1 = new UPC_E_Add2();
								u1.AddValue = m_UPC.AddValue;
								bar = u1;
								break;
							case GrapeCity.BarCode.Options.UPC.EnumType.UPC_Add5:
								UPC_E_Add5 u2 = new UPC_E_Add5();
								u2.AddValue = m_UPC.AddValue;
								bar = u2;
								break;
						}
						break;
					case ValueType.BarType.PDF417:
						PDF417 pdf417 = new PDF417();
						pdf417.Col = m_PDF417.Col;
						pdf417.Row = m_PDF417.Row;
						pdf417.ErrorLevel = m_PDF417.ErrorLevel;
						pdf417.Type = m_PDF417.Type;
						bar = pdf417;
						break;
					case ValueType.BarType.QRCode:
						QRCode qrcode;
						if( m_QRCode.Model == GrapeCity.BarCode.Options.QRCode.EnumModel.Model1 )
						{
							qrcode = new QRCodeMode1();
						}
						else
						{
							qrcode = new QRCodeMode2();
						}
						qrcode.Version =  m_QRCode.Version;
						qrcode.ErrorLevel = m_QRCode.ErrorLevel;
						qrcode.Mask = m_QRCode.Mask;
						qrcode.Connection = m_QRCode.Connection;
						qrcode.ConnectionNo = m_QRCode.ConnectionNo;
						bar = qrcode;
						break;
					case ValueType.BarType.RSS14:
						bar = new RSS14();
						break;
					case ValueType.BarType.RSS14Truncated:
						bar = new RSS14Truncated();
						break;
					case ValueType.BarType.RSS14Stacked:
						bar = new RSS14Stacked();
						break;
					case ValueType.BarType.RSS14StackedOmnidirectional:
						bar = new RSS14StackedOmnidirectional();
						break;
					case ValueType.BarType.RSSExpanded:
						bar = new RSSExpanded();
						break;
					case ValueType.BarType.RSSExpandedStacked:
						RSSExpandedStacked expstack = new RSSExpandedStacked();
						expstack.RowCount = m_RSSExpandedStacked.RowCount;
						bar = expstack;
						break;
				}
				// Binary data wins over the string value whenever m_ValueBinary is non-null.
				bar.Value = m_ValueBinary != null ? ( object )( m_ValueBinary ) : m_Value;
			}
			bar.InitSizeData();
			bar.LicValid = m_LicValid;

			bar.FixLength = m_FixLength;
			// Dpi is cast to a Point: X converts horizontal sizes and Y converts vertical ones.
			bar.LeftQuiet = BarCodeBase.ConvertMilliMetric( m_Quiet.Left, ( ( System.Drawing.Point )Dpi ).X );
			bar.RightQuiet = BarCodeBase.ConvertMilliMetric( m_Quiet.Right, ( ( System.Drawing.Point )Dpi ).X );
			// Quiet zones are set as a pair. If either side converts to -1 (for example, the left
			// is given and the right is blank), both become -1.
			if( bar.LeftQuiet == -1 || bar.RightQuiet == -1 )
			{
				bar.LeftQuiet = bar.RightQuiet = -1;
			}
			// Clip size is applied only with AdjustSize on. Instances built from a parameter
			// string have AdjustSize off, so their BarSize is not applied here.
			if( m_AdjustSize )
			{
				bar.ClipSize.Width = BarCodeBase.ConvertMilliMetric( m_BarSize.Width, ( ( System.Drawing.Point )Dpi ).X );
				bar.ClipSize.Height = BarCodeBase.ConvertMilliMetric( m_BarSize.Height, ( ( System.Drawing.Point )Dpi ).Y );
			}
			bar.ModuleSize = BarCodeBase.ConvertMilliMetric( m_ModuleSize.Narrow, ( ( System.Drawing.Point )Dpi ).X );
			// The broad module is converted only when the narrow one was given; otherwise
			// LongModuleSize keeps whatever the renderer already holds.
			if( bar.ModuleSize != -1 )
			{
				bar.LongModuleSize = BarCodeBase.ConvertMilliMetric( m_ModuleSize.Broad, ( ( System.Drawing.Point )Dpi ).X );
			}
			bar.MinHeight = BarCodeBase.ConvertMilliMetric( m_MinHeight, ( ( System.Drawing.Point )Dpi ).Y );

			System.Drawing.Point dpi = ( System.Drawing.Point )m_Dpi;
			bar.DpiX = dpi.X;
			bar.DpiY = dpi.Y;

			// BarAdjust falls back to (0,0) when its text equals the marker "(指定なし)".
			System.Drawing.Point bardpi = new System.Drawing.Point( 0, 0 );
			if( m_BarAdjust.ToString() != "(指定なし)" )
			{
				bardpi = ( System.Drawing.Point )m_BarAdjust;
			}
			bar.BarAdjustX = bardpi.X;
			bar.BarAdjustY = bardpi.Y;

			bar.Rotate = m_Rotate;
			bar.BackColor = m_BackColor;
			bar.ForeColor = m_ForeColor;
			bar.CheckDigit = m_CheckDigit;

			bar.Message = m_Message;
			bar.MessageFont = m_MessageFont;
			bar.MessagePos = m_MessagePos;
			bar.MessageVal = m_MessageVal;

			// Caching here lets a later call reuse this renderer until an image method clears it.
			m_BarCodeBase = bar;
			return bar;
		}

		#region メソッド
		/// <summary>
		/// Edits reported by nested option objects are passed on only when a notify target was
		/// supplied to the internal constructor.
		/// </summary>
		void INotify.ChangeValue( string propName, object sender )
		{
			if( m_Notify != null )
			{
				m_Notify.ChangeValue( propName, sender );
			}
		}

		/// <summary>
		/// Like every image method below, this builds through CreateBarcode and then clears
		/// m_BarCodeBase, so property changes, including Type, take effect on the next call.
		/// </summary>
		public System.Drawing.Image CreateMetafile()
		{
			System.Drawing.Image ret = CreateBarcode().CreateMetafile( true );
			m_BarCodeBase = null;
			return ret;
		}

		public System.Drawing.Image CreateMetafile( int dpi )
		{
			System.Drawing.Image ret = CreateBarcode().CreateMetafile( dpi, dpi );
			m_BarCodeBase = null;
			return ret;
		}

		public System.Drawing.Image CreateMetafile( int dpiX, int dpiY )
		{
			System.Drawing.Image ret = CreateBarcode().CreateMetafile( dpiX, dpiY );
			m_BarCodeBase = null;
			return ret;
		}

		/// <summary>
		/// Picks the resolution from Dpi. If X is -1, 100 is used on both axes. If only Y is -1, X
		/// is used for both, so Dpi (300,-1) draws at 300×300. Otherwise X and Y are used as given.
		/// The overloads called in the first two branches clear m_BarCodeBase themselves as well.
		/// </summary>
		public System.Drawing.Image CreateBitmap()
		{
			System.Drawing.Point dpi = ( System.Drawing.Point )Dpi;
			System.Drawing.Image ret = null;
			if( dpi.X == -1 )
			{
				ret = CreateBitmap( 100 );
			}
			else if( dpi.Y == -1 )
			{
				ret = CreateBitmap( dpi.X );
			}
			else
			{
				ret = CreateBarcode().CreateBitmap( dpi.X, dpi.Y );
			}
			m_BarCodeBase = null;
			return ret;
		}

		public System.Drawing.Image CreateBitmap( int dpi )
		{
			System.Drawing.Image ret = CreateBarcode().CreateBitmap( dpi, dpi );
			m_BarCodeBase = null;
			return ret;
		}

		public System.Drawing.Image CreateBitmap( int dpiX, int dpiY )
		{
			System.Drawing.Image ret = CreateBarcode().CreateBitmap( dpiX, dpiY );
			m_BarCodeBase = null;
			return ret;
		}
		#endregion
	}
}
