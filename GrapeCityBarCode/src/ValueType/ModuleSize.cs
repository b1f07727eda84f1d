/*
 * Holds narrow and broad module sizes as free text for property-grid editing; neither setter
 * parses or range-checks its text. Broad is tied to Narrow: emptying Narrow clears Broad, and
 * Broad is stored only while Narrow is set, so Narrow has to be assigned first. ToString gives
 * "narrow, broad", "narrow" or Default. ModuleSizeConvert splits that text on commas to rebuild an
 * instance, and equality and hashing both rely on the ToString text.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Drawing.Design;
using System.Globalization;
using System.Collections;
using System.Runtime.Serialization;

namespace GrapeCity.BarCode.ValueType
{
    [Serializable()]
    [TypeConverter(typeof(ModuleSizeConvert))]
    public class ModuleSize : ValueBase, ISerializable
    {
		/// <summary>
		/// Narrow must be restored before Broad, because the Broad setter drops its value while
		/// Narrow is empty.
		/// </summary>
		protected ModuleSize(SerializationInfo info, StreamingContext context)
		{
			Narrow = (string)info.GetValue("Narrow", typeof(string));
			Broad = (string)info.GetValue("Broad", typeof(string));
		}

		/// <summary>
		/// Writes the raw fields, which may be null or empty.
		/// </summary>
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
            info.AddValue("Narrow", m_Narrow);
            info.AddValue("Broad", m_Broad);
		}

        /// <summary>
        /// ToString shows this when Narrow is empty, and ConvertFrom reads it back as an empty
        /// instance.
        /// </summary>
        public const string Default = "(標準)";

        public ModuleSize()
        {
        }

        public ModuleSize(string narrow, string broad)
        {
            this.Narrow = narrow;
            this.Broad = broad;
        }


        /// <summary>
        /// The floats are formatted with the current culture and stored as that text, e.g. 1.5f
        /// gives "1.5" under a culture whose decimal mark is a period.
        /// </summary>
        public ModuleSize(float narrow, float broad)
        {
            this.Narrow = narrow.ToString( CultureInfo.CurrentCulture);

            this.Broad = broad.ToString(CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Compares display text, so any object whose ToString matches counts as equal, including a
        /// plain string.
        /// </summary>
        public override bool Equals(object obj)
        {
            return obj.ToString() == this.ToString();
        }

        public override int GetHashCode()
        {
            // Derived from the compared text, so equal instances hash alike.
            return ToString().GetHashCode();
        }

        /// <summary>
        /// Broad is shown only while Narrow is set: "2" and "4" give "2, 4", and "2" with "" gives
        /// "2".
        /// </summary>
        public override string ToString()
        {
            if ((m_Narrow != null && m_Narrow != ""))
            {
                if (m_Broad != null && m_Broad != "")
                    return m_Narrow + ", " + m_Broad;

                return m_Narrow;
            }
            return Default;
        }


        string m_Narrow;

        [
        Description("細いバーのモジュールサイズを取得または設定します。"),
		ResDescription("ModuleSize.Narrow"),
        DefaultValue(""),
        NotifyParentProperty(true),
        ]
        public string Narrow
        {
            get { return m_Narrow; }
            set 
			{ 
				// Any text is accepted as is, including text that is not a number.
				m_Narrow = value;
                // Emptying Narrow clears Broad, so Broad needs setting again once Narrow is
                // restored.
                if (m_Narrow == null || m_Narrow == "")
                {
                    m_Broad = "";

                }
                NotifyChangeValue();
            }
        }

        string m_Broad;

        [
        Description("太いバーのモジュールサイズを取得または設定します。"),
		ResDescription("ModuleSize.Broad"),
        NotifyParentProperty(true),
        DefaultValue(""),
        ]
        public string Broad
        {
            get { return m_Broad; }
            set
            {
                // Broad given while Narrow is empty becomes "", so new ModuleSize("", "3") ends
                // with Broad "".
                m_Broad = (m_Narrow != null && m_Narrow != "") ? value : "";
                NotifyChangeValue();
            }
        }


        public class ModuleSizeConvert : TypeConverter
        {
            public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
            {
                if (sourceType == typeof(string))
                    return true;
                return base.CanConvertFrom(context, sourceType);
            }

            public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
            {
                if (destinationType == typeof(string))
                    return true;
                return base.CanConvertTo(context, destinationType);
            }

            public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
            {
                if (value is string)
                {
                    string s = value.ToString();
                    // The parts are stored without trimming, so "2, 4" gives Broad " 4", and
                    // ToString then shows two spaces after the comma.
                    string[] sLs = s.Split(new char[] { ',' });
                    ModuleSize ms = new ModuleSize("", "");
                    // One non-empty part other than Default sets Narrow only, and two parts set
                    // both; anything else, such as "" or "1,2,3", returns the empty instance.
                    if (sLs.Length == 1 && sLs[0] != "" && sLs[0] != Default)
                    {
                        ms.Narrow = sLs[0];
                        ms.Broad = "";
                    }
                    else if (sLs.Length == 2)
                    {
                        ms.Narrow = sLs[0];
                        ms.Broad = sLs[1];
                    }
                    return ms;
                }
                return base.ConvertFrom(context, culture, value);
            }

            public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
            {
                if (destinationType == typeof(string))
                    return value.ToString();
                return base.ConvertTo(context, culture, value, destinationType);
            }
            #region CreateInstance
            public override bool GetCreateInstanceSupported(ITypeDescriptorContext context)
            {
                return true;
            }
            public override object CreateInstance(ITypeDescriptorContext context, IDictionary propertyValues)
            {
                // Rebuilds through the string constructor, which sets Narrow before Broad so that
                // Broad is kept.
                return new ModuleSize((string)propertyValues["Narrow"], (string)propertyValues["Broad"]);
            }
            #endregion
            #region GetProperties
            public override bool GetPropertiesSupported(ITypeDescriptorContext context)
            {
                return true;
            }

            public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
            {
                // Fixes the grid order so that Narrow is listed above Broad.
                return TypeDescriptor.GetProperties(value).Sort(new string[] { "Narrow", "Broad" });
            }
            #endregion
        }
    }
}
