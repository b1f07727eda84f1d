/*
 * Holds a pair of integer offsets, X and Y, as normalized text so that a property grid can show
 * and edit them as one value. Each setter parses a non-empty value as an integer in the current
 * culture and stores it in canonical form. Clearing X also clears Y, so Y only counts while X is
 * set. ToString yields "X, Y", "X" or Default, and the nested converter parses that same text
 * back, which lets designers round-trip the value through a string. The implicit cast to Point
 * turns the pair into numbers.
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
    [TypeConverter(typeof(BarAdjustConvert))]
    public class BarAdjust : ValueBase, ISerializable
    {
        /// <summary>
        /// Restores through the property setters, so stored text is parsed again. X goes first
        /// because an empty X clears Y, and setting Y afterwards keeps whatever Y was stored.
        /// </summary>
        protected BarAdjust(SerializationInfo info, StreamingContext context)
        {
            X = (string)info.GetValue("X", typeof(string));
            Y = (string)info.GetValue("Y", typeof(string));
        }

        /// <summary>
        /// Writes the raw fields, which may be null or empty; the setters used on restore accept
        /// both.
        /// </summary>
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("X", m_X);
            info.AddValue("Y", m_Y);
        }

        /// <summary>
        /// ToString shows this when X is empty, and ConvertFrom reads it back as an empty instance.
        /// </summary>
        public const string Default = "(指定なし)";

        public BarAdjust()
        {
        }

        public BarAdjust(string x, string y)
        {
            this.X = x;
            this.Y = y;
        }

        /// <summary>
        /// Numbers are formatted and then parsed again by the setters with the same culture, so (3,
        /// -2) stores "3" and "-2".
        /// </summary>
        public BarAdjust(int x, int y)
        {
            this.X = x.ToString(CultureInfo.CurrentCulture);
            this.Y = y.ToString(CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Returns (-1, -1) when X is empty. With only X set, both coordinates take X, so X "4" and
        /// Y "" give (4, 4); X "4" and Y "6" give (4, 6).
        /// </summary>
        public static implicit operator Point(BarAdjust obj)
        {
            Point pt = new Point(-1, -1);
            if (obj.X != null && obj.X != "")
            {
                pt.X = pt.Y = int.Parse(obj.X,CultureInfo.CurrentCulture);

                if (obj.Y != null && obj.Y != "")
                    pt.Y = int.Parse(obj.Y,CultureInfo.CurrentCulture);

            }
            return pt;
        }

        /// <summary>
        /// Compares display text, so any object whose ToString matches counts as equal, including a
        /// plain string equal to Default against an instance with no X.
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
        /// Y is shown only while X is set: X "3" and Y "5" give "3, 5", while X "" and Y "5" give
        /// Default.
        /// </summary>
        public override string ToString()
        {
            if (m_X != null && m_X != "")
            {
                if (m_Y != null && m_Y != "")
                    return m_X + ", " + m_Y;
                return m_X;
            }
            return Default;
        }


        string m_X;
        [
		ResDescription("BarAdjust.X"),
        NotifyParentProperty(true),
        DefaultValue(""),
        ]
        public string X
        {
            get { return m_X; }
            set 
			{
                // Clearing X wipes Y too, so Y must be assigned again afterwards to have a value;
                // m_X keeps the null or empty text it was given.
                if (value == null || value == "")
                {
                    m_Y = "";
                }
				else
				{
					// Text that is not an integer throws and leaves m_X as it was.
					// Valid text is normalized, e.g. "+05" becomes "5".
					int iVal = int.Parse(value, CultureInfo.CurrentCulture);

					value = iVal.ToString(CultureInfo.CurrentCulture);

				}
                m_X = value;
                NotifyChangeValue();
            }
        }

        string m_Y;
        [
		ResDescription("BarAdjust.Y"),
        NotifyParentProperty(true),
        DefaultValue(""),
        ]
        public virtual string Y
        {
            get { return m_Y; }
            set 
			{ 
                // Null and empty pass through unparsed; Y has no range check and is not tied to X
                // here.
                if (value != null && value != "")
				{
					int iVal = int.Parse(value, CultureInfo.CurrentCulture);

					value = iVal.ToString(CultureInfo.CurrentCulture);

				}
				m_Y = value;
                NotifyChangeValue();
            }
        }


        public class BarAdjustConvert : TypeConverter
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
                    // Splits on commas only, so the space that ToString puts after the comma stays
                    // on the second part; int.Parse accepts it, because default integer parsing
                    // allows surrounding whitespace.
                    string[] sLs = s.Split(new char[] { ',' });
                    BarAdjust ba = new BarAdjust("", "");
                    // One non-empty part other than Default sets X and leaves Y empty, and two
                    // parts set both. Anything else, such as "", Default or "1,2,3", returns the
                    // empty instance. The culture argument is ignored because the setters parse
                    // with the current culture, and their parse errors propagate to the caller.
                    if (sLs.Length == 1 && sLs[0] != "" && sLs[0] != Default)
                    {
                        ba.X = sLs[0];
                        ba.Y = "";
                    }
                    else if (sLs.Length == 2)
                    {
                        ba.X = sLs[0];
                        ba.Y = sLs[1];
                    }
                    return ba;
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
                // same parsing and clearing rules apply.
                return new BarAdjust((string)propertyValues["X"], (string)propertyValues["Y"]);
            }
            #endregion
            #region GetProperties
            public override bool GetPropertiesSupported(ITypeDescriptorContext context)
            {
                return true;
            }

            public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
            {
                // Fixes the grid order so that X is listed above Y.
                return TypeDescriptor.GetProperties(value).Sort(new string[] { "X", "Y" });
            }
            #endregion
        }        
    }
}
