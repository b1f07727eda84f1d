/*
 * Holds the Code49 grouping options, a flag and a group number from 0 to 8, and converts them to
 * and from a comma-separated text form such as "Group=3". The string constructor parses that text,
 * ToString rebuilds it, and Equals compares two instances by that text. Turning grouping off
 * resets the number to 0, and GroupNo stores a value only while grouping is on, so code that
 * restores both values must set Grouping first. The serialization constructor and the nested
 * designer converter both keep that order when they rebuild an instance.
 */
using System;
using System.Globalization;
using System.Resources;
using System.ComponentModel;

namespace GrapeCity.BarCode.Options
{
	/// <summary>
	/// Code49については、グループ化を行うかどうかフラグと
	/// グループ化を行う場合のグループ番号を保持します。
	/// </summary>
	[Serializable]
	[TypeConverter(typeof(Code49.Code49Convert))]
	public class Code49 : ValueType.ValueBase, IBarCodeOptions,System.Runtime.Serialization.ISerializable
	{
		private const string Auto = "(自動)";
		internal const string Default = "";
		private bool		m_Grouping = false;
		private int			m_GroupNo = 0;
		void IBarCodeOptions.Dummy(){}
		protected Code49(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			// Grouping is restored before GroupNo because the GroupNo setter drops its value while
			// grouping is off.
			Grouping = (bool)info.GetValue("Grouping", typeof(bool));
			GroupNo = (int)info.GetValue("GroupNo", typeof(int));

		}
		void System.Runtime.Serialization.ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			info.AddValue("Grouping", m_Grouping);
			info.AddValue("GroupNo", m_GroupNo);
		} 

		
		
		
		/// <summary>
		/// Code49オブジェクトを生成します。
		/// </summary>
		public Code49()
		{
		}

		#region Constructor
		/// <summary>
		/// Code49の新しいインスタンスを初期化します。
		/// </summary>
		/// <param name="str">Code49を示す文字列</param>
		public Code49(string str)
		{
			{
				if(str.Length == 0) {str = Default;}

				m_Grouping = false;
				m_GroupNo = 0;

				// Each comma-separated token is checked on its own, and tokens that do not match
				// are ignored.
				string[] ary = str.Split(new char[]{','});
				for (int i = 0; i < ary.Length; ++i)
				{
					{
						// A token counts only if it is longer than six characters and starts with
						// "group=" in any letter case, so a bare "Group=" with no number is
						// skipped.
						if(ary[i].Length > 6)
							if(ary[i].Substring(0, 6).ToLower(CultureInfo.CurrentCulture) == "group=")
							{
								// The flag is set on the field first so that the GroupNo setter
								// accepts and range-checks the number. For example, "Group=3"
								// gives grouping on with number 3, while "group=9" throws and a
								// non-numeric suffix fails in int.Parse.
								this.m_Grouping = true;
								this.GroupNo = int.Parse(ary[i].Substring(6),CultureInfo.CurrentCulture);
							}
					}
				}
			}
			return;
		}
		#endregion Constructor


		/// <summary>
		/// このインスタンスが指定したオブジェクトに等しいかどうかを判断します。
		/// </summary>
		/// <param name="obj">現在のインスタンスと比較するオブジェクト</param>
		/// <returns>指定したオブジェクトがこのインスタンスと等しい場合は true、それ以外の場合は false。</returns>
		public override bool Equals(object obj)
		{
			// Two instances are equal when their text forms match; for example, two grouped
			// instances with number 2 both give "Group=2".
			return (obj != null && obj.ToString() == ToString());
		}


		/// <summary>
		/// この参照先のインスタンスのハッシュコードを返します。
		/// </summary>
		/// <returns>このインスタンスのハッシュコード。</returns>
		public override int GetHashCode()
		{
			return base.GetHashCode ();
		}


		/// <summary>
		/// このインスタンスの値を文字列で返します。
		/// </summary>
		/// <returns>このインスタンスの値を示す文字列。</returns>
		public override string ToString()
		{
			// Each option is appended with a leading comma, which is cut off at the end. Grouping
			// on with number 2 gives ",Group=2" and then "Group=2", and grouping off gives the
			// empty Default.
			string str = "";

			 
			if(m_Grouping){
				str +=  ",Group=" + m_GroupNo;
			}

			if(str.Length == 0) return Default;
			return str.Substring(1);
		}
	
		#region Grouping
		/// <summary>
		/// グルーピングするかどうかを示す値を取得または設定します。
		/// </summary>
		/// <remarks>
		/// このプロパティにtrueを設定すると、値はGroup=の値となります。
		/// </remarks>
		[Description("グルーピングするかどうかを取得または設定します。"), NotifyParentProperty(true)]
		[DefaultValue(false)]
		[ResDescription("Code49.Grouping")]//GEN000238
		public bool Grouping
		{
			get	
			{
				return m_Grouping;
			}
			set 
			{
				m_Grouping = value;
				// Switching grouping off clears the number, so ToString and Equals see no leftover
				// group.
				if(!m_Grouping){
					m_GroupNo = 0;
			}
				NotifyChangeValue();
			}
		}
		#endregion Grouping

		#region GroupNo
		/// <summary>
		/// グループ番号を取得または設定します。
		/// </summary>
		
		[NotifyParentProperty(true)]
		[Description("グループ番号を取得または設定します。")]
		[DefaultValue(0)]
		[ResDescription("Code49.GroupNo")]//GEN000239
		public int GroupNo
		{
			get	
			{
				return m_GroupNo;
			}
			set 
			{
				// While grouping is off, the assigned value is dropped without a range check, but
				// the change notification below still runs.
				if(m_Grouping){
					if( value < 0 || value > 8)
						throw new BarCodeException(BarCodeException.EnumErrorCode.ParameterError, "0～8の値を指定して下さい");

					m_GroupNo = value;
				}
				NotifyChangeValue();
			}
		}
		#endregion GroupNo

		#region class Code49Convert
		/// <summary>
		/// Code49クラスを、ConvertTo メソッド および ConvertFrom メソッドを介して Windows フォーム デザイナにて
		/// 使用できるようにするクラス
		/// </summary>
		public class Code49Convert : ValueType.TypeConverterBase
		{
			/// <summary>
			/// 逆コンバートの実装
			/// </summary>
			/// <param name="context"></param>
			/// <param name="culture"></param>
			/// <param name="value"></param>
			/// <returns></returns>
			public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
			{
				if (value is string)
				{
					// Text entered in the designer goes through the string constructor, so the
					// same "Group=n" parsing and 0 to 8 check apply.
					return new Code49(value.ToString());
				}
				return base.ConvertFrom(context, culture, value);
			}

			/// <summary>
			/// プロパティ表示のためのカスタムプロパティリストを提供します
			/// </summary>
			/// <param name="context"></param>
			/// <param name="value"></param>
			/// <param name="attributes"></param>
			/// <returns></returns>
			public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
			{
				PropertyDescriptorCollection props = TypeDescriptor.GetProperties(value);
				// Shows the two properties in this fixed order instead of alphabetically.
				return props.Sort(new string[] { "Grouping","GroupNo" });//GEN000121
			}
			/// <summary>
			/// createInstance をサポートするかどうかを示す値を取得します。
			/// </summary>
			/// <param name="context"></param>
			/// <returns></returns>
			public override bool GetCreateInstanceSupported(ITypeDescriptorContext context)
			{
				// Makes the designer rebuild the object through CreateInstance when a sub-property
				// is edited.
				return true;
			}

			/// <summary>
			/// プロパティの編集値からコレクション値を作るインスタンスを返します。
			/// </summary>
			/// <param name="context"></param>
			/// <param name="propertyValues"></param>
			/// <returns></returns>
			public override object CreateInstance( ITypeDescriptorContext context, System.Collections.IDictionary propertyValues)
			{
				Code49 myCode49 = new Code49();

				// Grouping must be assigned before GroupNo, or the edited group number would be
				// dropped.
				myCode49.Grouping = (bool)propertyValues["Grouping"];
				myCode49.GroupNo = (int)propertyValues["GroupNo"];

				return myCode49;

			}

		}

		#endregion  class Code49Convert

	}
}
