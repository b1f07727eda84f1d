/*
 * Holds horizontal and vertical DPI values as normalized integer text for property-grid editing.
 * Each non-empty value must parse as an integer in the current culture and be at least 1. Clearing
 * DpiX also clears DpiY. ToString gives "x, y", "x" or Default, and DpiConvert reads that text
 * back, so the value round-trips through a string in designers. The implicit Point cast turns the
 * pair into numbers, with (-1, -1) standing for no DpiX.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Drawing.Design;
using System.Drawing;
using System.Collections;
using System.Globalization;
using System.Runtime.Serialization;


namespace GrapeCity.BarCode.ValueType
{
    [Serializable()]
    [TypeConverter(typeof(DpiConvert))]
    public class Dpi : ValueBase, ISerializable
    {
        /// <summary>
        /// The setters check the values again on restore, so stored text below 1 or not numeric
        /// throws during deserialization. DpiX is restored first because an empty DpiX clears DpiY.
        /// </summary>
        protected Dpi(SerializationInfo info, StreamingContext context)
        {
            DpiX = (string)info.GetValue("DpiX", typeof(string));
            DpiY = (string)info.GetValue("DpiY", typeof(string));
        }

        /// <summary>
        /// Writes the raw fields, which may be null or empty; the setters used on restore accept
        /// both.
        /// </summary>
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("DpiX", m_DpiX);
            info.AddValue("DpiY", m_DpiY);
        }

        /// <summary>
        /// ToString shows this when DpiX is empty, and ConvertFrom reads it back as an empty
        /// instance.
        /// </summary>
        public const string Default = "(指定なし)";

        public Dpi()
        {
        }

        public Dpi(string dpiX, string dpiY)
        {
            this.DpiX = dpiX;
            this.DpiY = dpiY;
        }

        /// <summary>
        /// Zero or negative arguments throw from the setters. For example, new Dpi(96, 0) stores
        /// DpiX "96" and then fails on DpiY.
        /// </summary>
        public Dpi(int dpiX, int dpiY)
        {
            this.DpiX = dpiX.ToString(CultureInfo.CurrentCulture);

            this.DpiY = dpiY.ToString(CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// DpiX "300" with an empty DpiY gives (300, 300), and DpiX "300" with DpiY "600" gives
        /// (300, 600). Stored values are at least 1, so -1 can only mean that DpiX is empty.
        /// </summary>
        public static implicit operator Point(Dpi obj)
        {
            Point pt = new Point(-1, -1);
            if (obj.DpiX != null && obj.DpiX != "")
            {
                pt.X = pt.Y = int.Parse(obj.DpiX, CultureInfo.CurrentCulture);

                if (obj.DpiY != null && obj.DpiY != "")
                    pt.Y = int.Parse(obj.DpiY, CultureInfo.CurrentCulture);
            }
            return pt;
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
            return base.GetHashCode();
        }

        /// <summary>
        /// DpiY is shown only while DpiX is set: "96" and "72" give "96, 72", while "" and "72"
        /// give Default.
        /// </summary>
        public override string ToString()
        {
            if (m_DpiX != null && m_DpiX != "")
            {
                if (m_DpiY != null && m_DpiY != "")
                    return m_DpiX + ", " + m_DpiY;
                return m_DpiX;
            }
            return Default;
        }

        string m_DpiX;
        [
        Description("X方向のDPI値を取得または設定します。"),
		ResDescription("Dpi.DpiX"),
        NotifyParentProperty(true),
        DefaultValue(""),
        ]
        public string DpiX
        {
            get { return m_DpiX; }

            set
            {
                // Clearing DpiX also clears DpiY, which must be assigned again afterwards to hold
                // a value.
                if (value == null || value == "")
                {
                    m_DpiY = "";
                }
                else
                {
                    // Bad text throws FormatException or OverflowException from int.Parse, and
                    // values below 1 throw BarCodeException. m_DpiX keeps its old value, because
                    // it is assigned after the check.
                    int iVal = int.Parse(value, CultureInfo.CurrentCulture);

                    // Zero and negative values are rejected here, e.g. "0" or "-96", while "96" is
                    // kept as "96".
                    if (iVal < 1)
                        throw new BarCodeException(BarCodeException.EnumErrorCode.ParameterError);
                    value = iVal.ToString(CultureInfo.CurrentCulture);

                }
                m_DpiX = value;
                NotifyChangeValue();
            }
        }

        string m_DpiY;
        [
        Description("Y方向のDPI値を取得または設定します。"),
		ResDescription("Dpi.DpiY"),
        NotifyParentProperty(true),
        DefaultValue(""),
        ]
        public string DpiY
        {
            get { return m_DpiY; }
            set
            {
                // DpiY does not check that DpiX is set, but ToString and the Point cast ignore it
                // when DpiX is empty. Rejected text is never stored.
                if (value != null && value != "")
                {
                    int iVal = int.Parse(value, CultureInfo.CurrentCulture);

                    if (iVal < 1)
                        throw new BarCodeException(BarCodeException.EnumErrorCode.ParameterError);
                    value = iVal.ToString(CultureInfo.CurrentCulture);

                }
                m_DpiY = value;
                NotifyChangeValue();
            }
        }


        public class DpiConvert : TypeConverter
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
                    // Splits on commas only; the space after the comma from ToString is accepted
                    // by int.Parse, which allows surrounding whitespace by default.
                    string[] sLs = s.Split(new char[] { ',' });
                    Dpi d = new Dpi("", "");
                    // One non-empty part other than Default sets DpiX only, and two parts set
                    // both; anything else returns the empty instance. "96, 0" throws
                    // BarCodeException while setting DpiY, so no instance is returned.
                    if (sLs.Length == 1 && sLs[0] != "" && sLs[0] != Default)
                    {
                        d.DpiX = sLs[0];
                        d.DpiY = "";
                    }
                    else if (sLs.Length == 2)
                    {
                        d.DpiX = sLs[0];
                        d.DpiY = sLs[1];
                    }
                    return d;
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
                // Rebuilds from the grid's property values through the string constructor, so the
                // range check applies here as well.
                return new Dpi((string)propertyValues["DpiX"], (string)propertyValues["DpiY"]);
            }
            #endregion
            #region GetProperties
            public override bool GetPropertiesSupported(ITypeDescriptorContext context)
            {
                return true;
            }

            public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
            {
                // Fixes the grid order so that DpiX is listed above DpiY.
                return TypeDescriptor.GetProperties(value).Sort(new string[] { "DpiX", "DpiY" });
            }
            #endregion
        }
    }
}
