/*
 * Holds the PDF417 settings (column count, row count, error correction level and Normal or Simple
 * type) and converts them between three forms. These are a comma-separated text such as
 * "Col=5,Err=2,Simple", the designer's property grid through the nested type converter, and
 * serialization through ISerializable. The string constructor and ToString read and write the same
 * text format, and Equals relies on that by comparing text forms. Each numeric setter range-checks
 * its value unless it is -1, then calls NotifyChangeValue from the base class. -1 marks a setting
 * as unset, so ToString leaves it out.
 */
using System;
using System.Drawing.Design;
using System.Drawing.Printing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections;
using System.Globalization;
using System.Runtime.Serialization;
using GrapeCity.BarCode.ValueType;

namespace GrapeCity.BarCode.Options
{
	/// <summary>
	/// PDF417オプションのクラス  <see cref="BarCodeOptions.PDF417"/>
	/// </summary>
	[Serializable()]
	[TypeConverter(typeof(PDF417.PDF417Convert))]
	public class PDF417 : ValueBase, IBarCodeOptions, ISerializable
	{
		private const string Auto = "(自動)";
		internal const string Default = "";

		/// <summary>
		/// 列数
		/// </summary>
		private int m_Col;

		/// <summary>
		/// 行数
		/// </summary>
		private int m_Row;

		/// <summary>
		/// エラー訂正レベル
		/// </summary>
		private int m_ErrorLevel;

		/// <summary>
		/// Normal is the starting value; only Simple appears in the text form, as the word
		/// "Simple".
		/// </summary>
		private EnumType m_Type;

		#region IBarcodeOptions の実装
		/// <summary>
		/// Empty explicit implementation; the interface adds no behavior to this class.
		/// </summary>
		void IBarCodeOptions.Dummy() {}
		#endregion

		#region ISerializable の実装

		/// <summary>
		/// XMLからの読込用コンストラクター
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		protected PDF417(SerializationInfo info, StreamingContext context) 
		{
			// Values are restored through the properties rather than the fields, so range checks
			// and change notification run on load; the keys must match those written in
			// GetObjectData.
			ErrorLevel = (int)info.GetValue( "ErrorLevel", typeof( int ) );
			Col = (int)info.GetValue( "Col", typeof( int ) );
			Row = (int)info.GetValue( "Row", typeof( int ) );
			Type = (EnumType)info.GetValue( "Type", typeof( EnumType ) );
			
		}

		/// <summary>
		/// 親クラスと干渉を避けるために陽にインターフェースメソッドを実装
		/// XMLへの書込用メソッド
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Fields are written directly, including -1 for unset values, which the property
			// setters accept again on reload.
			info.AddValue( "ErrorLevel", m_ErrorLevel );
			info.AddValue( "Col", m_Col );
			info.AddValue( "Row", m_Row );
			info.AddValue( "Type", m_Type );
		}
		#endregion

		/// <summary>
		/// コンストラクター
		/// </summary>
		public PDF417()
		{
			// -1 marks every count unset, so a fresh instance prints as an empty string.
			m_Col = m_Row = m_ErrorLevel = -1;
			m_Type = EnumType.Normal;
		}

		/// <summary>
		/// コンストラクター
		/// </summary>
		/// <param name="str"></param>
		public PDF417( string str )
		{
			if ( str.Length == 0 )
				str = Default;

			m_Col = m_Row = m_ErrorLevel = -1;
			m_Type = EnumType.Normal;
			// Each comma-separated word is matched by its first three letters, case-insensitively;
			// e.g. "Row=10" sets m_Row to 10. Unrecognized words are ignored, and a later word for
			// the same key overwrites an earlier one.
			foreach( string word in str.Split(',') )
			{
				// Words shorter than five characters, such as "Col=", cannot hold a three-letter
				// key, a separator and at least one digit, so they are skipped.
				if ( word.Length < 5 )
					continue;

				// The fourth character is not checked and the number is read from the fifth
				// character on; a non-numeric tail makes int.Parse throw.
				string opt = word.Substring( 0, 3 ).ToLower(CultureInfo.CurrentCulture);
				if ( opt == "col" )
					m_Col = int.Parse( word.Substring( 4 ), CultureInfo.CurrentCulture );
				else if ( opt == "row" )
					m_Row = int.Parse( word.Substring( 4 ), CultureInfo.CurrentCulture );
				else if ( opt == "err" )
					m_ErrorLevel = int.Parse( word.Substring( 4 ), CultureInfo.CurrentCulture );
				else if ( word.ToLower(CultureInfo.CurrentCulture) == "simple" )
					m_Type = EnumType.Simple;
			}
		}

		/// <summary>
		/// 比較
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		public override bool Equals(object obj)
		{
			// Equality is by text form, so two instances with the same settings compare equal, and
			// so does a string equal to this instance's ToString, such as "Col=5".
			return obj != null && obj.ToString() == ToString();
		}

		/// <summary>
		/// ハッシュコード取得
		/// </summary>
		/// <returns></returns>
		public override int GetHashCode()
		{
			return base.GetHashCode ();
		}

		/// <summary>
		/// 文字列取得
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			// Each set value is appended with a leading comma; e.g. Col 5, Row -1, Err 2 and
			// Simple build ",Col=5,Err=2,Simple". The first comma is then dropped, giving
			// "Col=5,Err=2,Simple", which the string constructor parses back.
			string str = "";
			if ( m_Col != -1 )
				str += "," + "Col=" + m_Col;

			if ( m_Row != -1 )
				str += "," + "Row=" + m_Row;

			if ( m_ErrorLevel != -1 )
				str += "," + "Err=" + m_ErrorLevel;

			if ( m_Type != EnumType.Normal )
				str += "," + "Simple";

			if ( str.Length == 0 )
				return "";
			else
				return str.Substring( 1 );
		}

		/// <summary>
		/// エラー訂正レベルを取得または設定します。値は 0～8 です
		/// </summary>
		[NotifyParentProperty(true)]
        [ResDescription("PDF417.ErrorLevel")]
		[TypeConverter(typeof(NumberConverterAuto))]
		[Description("エラー訂正レベルを取得または設定します。値は 0～8")]
		[DefaultValue(-1)]
		public int ErrorLevel
		{
			get { return m_ErrorLevel; }
			set
			{ 
				m_ErrorLevel = value;

				// -1 is accepted as unset; any other value outside 0 to 8 throws a
				// BarCodeException before NotifyChangeValue is reached.
				if ( m_ErrorLevel != -1 )
				{
					if ( m_ErrorLevel < 0 || m_ErrorLevel > 8 )
						throw new BarCodeException( BarCodeException.EnumErrorCode.ParameterError, "0～8の値を指定して下さい" );
				}
				NotifyChangeValue();
			}
		}

		/// <summary>
		/// 列数を取得または設定します。値は 1～30 です
		/// </summary>
		[NotifyParentProperty(true)]
		[DefaultValue(-1)]
        [ResDescription("PDF417.Col")]
		[Description("列数を取得または設定します。値は 1～30")]
		[TypeConverter(typeof(NumberConverterAuto))]
		public int Col
		{
			get { return m_Col; }
			set
			{ 
				m_Col = value;
				
				// Same pattern as ErrorLevel, with a range of 1 to 30.
				if ( m_Col != -1 )
				{
					if ( m_Col < 1 || m_Col > 30 )
						throw new BarCodeException( BarCodeException.EnumErrorCode.ParameterError, "1～30の値を指定して下さい" );
				}
				NotifyChangeValue();
			}
		}

		/// <summary>
		/// 行数を取得または設定します。値は 3～90 です
		/// </summary>
		[NotifyParentProperty(true)]
		[DefaultValue(-1)]
        [ResDescription("PDF417.Row")]
		[Description("行数を取得または設定します。値は 3～90")]
		[TypeConverter(typeof(NumberConverterAuto))]
		public int Row
		{
			get { return m_Row; }
			set
			{ 
				m_Row = value;
				
				// Allowed rows are 3 to 90; -1 again skips the check.
				if ( m_Row != -1 )
				{
					if ( m_Row < 3 || m_Row > 90 )
						throw new BarCodeException( BarCodeException.EnumErrorCode.ParameterError, "3～90の値を指定して下さい" );
				}
				NotifyChangeValue();
			}
		}

		/// <summary>
		/// PDF417のタイプを取得/設定します。
		/// </summary>
		[NotifyParentProperty(true)]
		[DefaultValue(EnumType.Normal)]
        [ResDescription("PDF417.Type")]
		[Description("PDF417のタイプを取得/設定します。")]
		public EnumType Type
		{
			get{ return m_Type; }
			set
			{
				// No validation here: any EnumType value is stored and notified.
				m_Type = value;
				NotifyChangeValue();
			}
		}
		#region クラス・Enum

		/// <summary>
		/// PDF417のタイプ
		/// </summary>
		public enum EnumType
		{
			/// <summary>
			/// 通常タイプ
			/// </summary>
			Normal,

			/// <summary>
			/// SIMPLEタイプ
			/// </summary>
			Simple
		}

		/// <summary>
		/// TypeConverter
		/// </summary>
		public class PDF417Convert : TypeConverterBase
		{
			/// <summary>
			/// オブジェクトへの変換
			/// </summary>
			/// <param name="context"></param>
			/// <param name="culture"></param>
			/// <param name="value"></param>
			/// <returns></returns>
			public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, Object value)
			{
				// Strings are parsed by the string constructor; any other source type goes to the
				// base converter.
				if ( value is string )
					return new PDF417( value.ToString() );

				return base.ConvertFrom( context, culture, value );
			}

			/// <summary>
			/// プロパティ取得
			/// </summary>
			/// <param name="context"></param>
			/// <param name="value"></param>
			/// <param name="attributes"></param>
			/// <returns></returns>
			public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, Object value, Attribute[] attributes) 
			{
				PropertyDescriptorCollection pdc = TypeDescriptor.GetProperties(value);	
				// Descriptors come from the value itself and are put in this fixed order instead
				// of alphabetical order.
				return pdc.Sort( new string[]{ "Col", "Row", "ErrorLevel", "Type" } );
			}

			/// <summary>
			/// インスタンス作成可能か
			/// </summary>
			/// <param name="context"></param>
			/// <returns></returns>
			public override bool GetCreateInstanceSupported(ITypeDescriptorContext context)
			{
				// Returning true tells the designer to rebuild the object through CreateInstance
				// when one of its sub-properties changes.
				return true;
			}

			/// <summary>
			/// インスタンス作成
			/// </summary>
			/// <param name="context"></param>
			/// <param name="propertyValues"></param>
			/// <returns></returns>
			public override object CreateInstance(ITypeDescriptorContext context, System.Collections.IDictionary propertyValues)
			{
				// Each key must be present and hold a boxed int or EnumType, otherwise the cast
				// throws. Values go through the setters, so the same range checks apply.
				PDF417 opt = new PDF417();
				opt.ErrorLevel = (int)propertyValues["ErrorLevel"];
				opt.Col = (int)propertyValues["Col"];
				opt.Row = (int)propertyValues["Row"];
				opt.Type = (EnumType)propertyValues["Type"];
				return opt;
			}
		}
		#endregion

	}
}
