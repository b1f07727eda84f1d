/*
 * Holds the bearer-bar option and round-trips it through a comma-separated text form, .NET
 * serialization and a designer type converter. The only token recognised is "Non BearerBar", and
 * the text form is empty while bearers are on.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using GrapeCity.BarCode.ValueType;

namespace GrapeCity.BarCode.Options
{
	[Serializable()]
	[TypeConverter(typeof(ITF.ITFConvert))]
	public class ITF : ValueBase,ISerializable
	{
		internal const string Default = "";

		private bool m_BearerBar;

		/// <summary>
		/// Assigns through the property, so deserializing also calls NotifyChangeValue.
		/// </summary>
		public ITF(SerializationInfo info,StreamingContext context)
        {
			BearerBar = (bool)info.GetValue("BearerBar",typeof(bool));
		}


		void ISerializable.GetObjectData(SerializationInfo info,StreamingContext context)
		{
			info.AddValue("BearerBar",m_BearerBar);
		}


		public ITF()
		{
			// Bearer bars are on by default, as the string constructor and DefaultValue say.
			m_BearerBar = true;
		}

		public ITF(string str)
		{
			m_BearerBar = true;

			// Tokens are compared whole after lowercasing, so " Non BearerBar" with a leading
			// space, as in "x, Non BearerBar", does not match; unknown tokens are ignored.
			foreach (string s in str.Split( new char[1]{','}))
			{
				if (s.ToLower() == "non bearerbar") m_BearerBar = false;
			}	
		}	

		/// <summary>
		/// Compares text forms, so any object whose ToString gives the same string counts as equal.
		/// </summary>
		public override bool Equals(object val)
		{
			return val != null && val.ToString() == this.ToString();
		}

		public override int GetHashCode()
		{
			// Equal objects have equal text, so the hash follows the text.
			return ToString().GetHashCode();
		}

		public override string ToString()
		{
			string str = "";
			// Each option adds a leading comma, and the first one is stripped, e.g. false gives
			// "Non BearerBar" while true gives Default.
			if (!m_BearerBar) str += ",Non BearerBar";
			
			if (str == "")
				return Default;
			else
				return str.Substring(1);
		}

		[Description("ベアラバーを表示するかどうかを取得または設定します。")]
		[DefaultValue(true)]
		[ResDescription("ITF.BearerBar")]
		[NotifyParentProperty(true)]
		public bool BearerBar
		{
			get {return m_BearerBar;}
			set
			{
				m_BearerBar = value;
				NotifyChangeValue();
			}
		}

		public class ITFConvert : TypeConverterBase
		{
			public override object ConvertFrom(ITypeDescriptorContext context, 
				System.Globalization.CultureInfo culture, object value)
			{
				if (value is string)
				{
					return new ITF((string)value);
				}
				return base.ConvertFrom (context, culture, value);
			}
			public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
			{
				// Lists BearerBar first in the property grid.
				return TypeDescriptor.GetProperties(value).Sort(new String[]{"BearerBar"});
			}
			public override bool GetCreateInstanceSupported (ITypeDescriptorContext context)
			{
				return true;
			}
			public override object CreateInstance (ITypeDescriptorContext context, System.Collections.IDictionary propertyValues)
			{
				// Rebuilds the option from the grid's values; setting BearerBar also calls
				// NotifyChangeValue.
				ITF v = new ITF();
                v.BearerBar   = (bool) propertyValues["BearerBar"];
				return v;
			}
		}
	}

}
