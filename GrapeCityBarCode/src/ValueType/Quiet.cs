/*
 * Holds left and right quiet-zone values as two independent pieces of free text for property-grid
 * editing. Both fields start as empty strings and the setters turn null into an empty string, so
 * neither is ever null. ToString gives "left, right" whenever either side is set, even if the
 * other side is empty, and Default only when both are empty. QuietConvert parses such text back,
 * with a single value applying to both sides, and equality and hashing both use that text.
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
    [TypeConverter(typeof(QuietConvert))]
    public class Quiet: ValueBase, ISerializable
    {
        /// <summary>
        /// Left and Right do not depend on each other, so restore order does not matter; a stored
        /// null comes back as "".
        /// </summary>
        protected Quiet(SerializationInfo info, StreamingContext context)
        {
            Left = (string)info.GetValue("Left", typeof(string));
            Right = (string)info.GetValue("Right", typeof(string));
        }

        /// <summary>
        /// Writes the raw fields, which are never null because the setters store null as "".
        /// </summary>
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("Left", m_Left);
            info.AddValue("Right", m_Right);
        }


        /// <summary>
        /// ToString shows this when both sides are empty, and ConvertFrom reads it back as an empty
        /// instance.
        /// </summary>
        public const string Default = "(標準)";

        public Quiet()
        {
        }

        public Quiet(string left, string right)
        {
            this.Left = left;
            this.Right = right;
        }

        public Quiet(float left, float right)
        {
            // The floats are formatted with the current culture and stored as that text, without
            // further parsing.
            this.Left = left.ToString(CultureInfo.CurrentCulture);

            this.Right = right.ToString(CultureInfo.CurrentCulture);
        }

        public override bool Equals(object obj)
        {
            // Compares display text, so any object whose ToString matches counts as equal,
            // including a plain string.
            return obj.ToString() == this.ToString();
        }

        public override int GetHashCode()
        {
            // Derived from the compared text, so equal instances hash alike.
            return ToString().GetHashCode();
        }


        public override string ToString()
        {
            // A single empty side still produces the pair form: Left "" and Right "3" give ", 3",
            // and Left "2" and Right "2" give "2, 2".
            if (m_Left != "" || m_Right != "")
                return m_Left + ", " + m_Right;
            return Default;
        }


        /// <summary>
        /// Starts as "" so that a new instance shows Default and never holds null.
        /// </summary>
        string m_Left = "";

        [
        Description("左側のクワイエットゾーンを取得または設定します。"),
		ResDescription("Quiet.Left"),
        NotifyParentProperty(true),
        DefaultValue("")
        ]
        public string Left
        {
            get { return m_Left; }
            set 
			{ 
				// Null becomes "", but other text is stored without parsing or range checks.
				m_Left = (value == null) ? "" : value;
                NotifyChangeValue();
            }
        }


        string m_Right = "";

        [
        Description("右側のクワイエットゾーンを取得または設定します。"),
		ResDescription("Quiet.Right"),
        NotifyParentProperty(true),
        DefaultValue("")
        ]
        public string Right
        {
            get { return m_Right; }
            set 
			{ 
				m_Right = (value == null) ? "" : value;
                NotifyChangeValue();
            }
        }

        public class QuietConvert : TypeConverter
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
                    // The parts are stored without trimming, so ", 3" gives Left "" and Right " 3"
                    // with its leading space.
                    string[] sLs = s.Split(new char[] { ',' });
                    Quiet q = new Quiet("", "");
                    // A single value fills both sides, so "5" gives Left "5" and Right "5", and
                    // two parts set each side. Anything else, such as "", Default or "1,2,3",
                    // returns the empty instance.
                    if (sLs.Length == 1 && sLs[0] != "" && sLs[0] != Default)
                    {
                        q.Left = q.Right = sLs[0];
                    }
                    else if (sLs.Length == 2)
                    {
                        q.Left = sLs[0];
                        q.Right = sLs[1];
                    }
                    return q;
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
                // Rebuilds through the string constructor, and the setters turn any missing or
                // null value into "".
                return new Quiet((string)propertyValues["Left"], (string)propertyValues["Right"]);
            }
            #endregion
            #region GetProperties
            public override bool GetPropertiesSupported(ITypeDescriptorContext context)
            {
                return true;
            }

            public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
            {
                // Fixes the grid order so that Left is listed above Right.
                return TypeDescriptor.GetProperties(value).Sort(new string[] { "Left", "Right" });
            }
            #endregion
        }
    }
}
