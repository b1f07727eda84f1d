/*
 * Shows a barcode built from the settings in a BarCode object, and sizes the control to fit it.
 * Public setters write into that BarCode and call UpdateBarcode. UpdateBarcode builds a
 * BarCodeBase, renders it into a metafile cached in m_Image, resizes the control and writes the
 * resulting size back into BarSize. OnPaint draws the cached image stretched over the control, or
 * draws the error text when creation failed. UpdateBarcode, OnResize and the BarSize setter share
 * the m_NewSize flag, so the SetBounds and BarSize writes made during a rebuild do not start
 * another rebuild. BarCode reports nested values back through INotify.ChangeValue, which reapplies
 * them through the same setters.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Drawing;

namespace GrapeCity.BarCode
{
	/// <summary>

	/// BarCodeWinコントロール

	/// </summary>

	[System.ComponentModel.LicenseProviderAttribute(typeof(syrarexLicense.syrarexBarCodeLicenseProvider))]
	[ToolboxBitmap(typeof(BarCodeWin),"Images.BarCode.ico")]
	[DefaultProperty("Value")]
	public class BarCodeWin : Control, INotify
	{
		#region Attribute
		// バーコード属性

		private BarCode	m_BarCode;

		// バーコードプロパティ更新サイドエフェクト抑止フラグ

		private bool    _updateBarCodeSuspended = false;

		// 画像

		private Image   m_Image = null;

		// 画像を更新中かどうか

		private bool	m_NewSize = false;

		// 作成エラーかどうか

		private string m_Error = null;
		#endregion

		#region new events ("hide" from ToolBox)
		/// <summary>

		/// 使用禁止設定#3

		/// </summary>

		[EditorBrowsableAttribute( EditorBrowsableState.Never )]
		[Browsable( false )]
		new public event EventHandler KeyDown
		{
			// The hidden events have empty accessors, so handlers added through a BarCodeWin
			// reference are dropped and never run. Because each event is declared with new,
			// subscribing through a Control reference still reaches the base event.
			add {}
			remove {}
		}
		/// <summary>

		/// 使用禁止設定#3

		/// </summary>

		[EditorBrowsableAttribute( EditorBrowsableState.Never )]
		[Browsable( false )]
		new public event EventHandler KeyUp
		{
			add {}
			remove {}
		}
		/// <summary>

		/// 使用禁止設定#3

		/// </summary>

		[EditorBrowsableAttribute( EditorBrowsableState.Never )]
		[Browsable( false )]
		new public event EventHandler KeyPress
		{
			add {}
			remove {}
		}
		/// <summary>

		/// 使用禁止設定#3

		/// </summary>

		[EditorBrowsableAttribute( EditorBrowsableState.Never )]
		[Browsable( false )]
		new public event EventHandler Click
		{
			add {}
			remove {}
		}
		/// <summary>

		/// 使用禁止設定#3

		/// </summary>

		[EditorBrowsableAttribute( EditorBrowsableState.Never )]
		[Browsable( false )]
		new public event EventHandler DoubleClick
		{
			add {}
			remove {}
		}
		/// <summary>

		/// 使用禁止設定#3

		/// </summary>

		[EditorBrowsableAttribute( EditorBrowsableState.Never )]
		[Browsable( false )]
		new public event EventHandler DragDrop
		{
			add {}
			remove {}
		}
		/// <summary>

		/// 使用禁止設定#3

		/// </summary>

		[EditorBrowsableAttribute( EditorBrowsableState.Never )]
		[Browsable( false )]
		new public event EventHandler DragEnter
		{
			add {}
			remove {}
		}
		/// <summary>

		/// 使用禁止設定#3

		/// </summary>

		[EditorBrowsableAttribute( EditorBrowsableState.Never )]
		[Browsable( false )]
		new public event EventHandler DragLeave
		{
			add {}
			remove {}
		}
		/// <summary>

		/// 使用禁止設定#3

		/// </summary>

		[EditorBrowsableAttribute( EditorBrowsableState.Never )]
		[Browsable( false )]
		new public event EventHandler DragOver
		{
			add {}
			remove {}
		}
		/// <summary>

		/// 使用禁止設定#3

		/// </summary>

		[EditorBrowsableAttribute( EditorBrowsableState.Never )]
		[Browsable( false )]
		new public event EventHandler GiveFeedback
		{
			add {}
			remove {}
		}
		/// <summary>

		/// 使用禁止設定#3

		/// </summary>

		[EditorBrowsableAttribute( EditorBrowsableState.Never )]
		[Browsable( false )]
		new public event EventHandler QueryContinueDrag
		{
			add {}
			remove {}
		}
		/// <summary>

		/// 使用禁止設定#3

		/// </summary>

		[EditorBrowsableAttribute( EditorBrowsableState.Never )]
		[Browsable( false )]
		new public event EventHandler Enter
		{
			add {}
			remove {}
		}
		/// <summary>

		/// 使用禁止設定#3

		/// </summary>

		[EditorBrowsableAttribute( EditorBrowsableState.Never )]
		[Browsable( false )]
		new public event EventHandler Leave
		{
			add {}
			remove {}
		}
		/// <summary>

		/// 使用禁止設定#3

		/// </summary>

		[EditorBrowsableAttribute( EditorBrowsableState.Never )]
		[Browsable( false )]
		new public event EventHandler BackColorChanged
		{
			add {}
			remove {}
		}
		/// <summary>

		/// 使用禁止設定#3

		/// </summary>

		[EditorBrowsableAttribute( EditorBrowsableState.Never )]
		[Browsable( false )]
		new public event EventHandler BackgroundImageChanged
		{
			add {}
			remove {}
		}
		/// <summary>

		/// 使用禁止設定#3

		/// </summary>

		[EditorBrowsableAttribute( EditorBrowsableState.Never )]
		[Browsable( false )]
		new public event EventHandler BindingContextChanged
		{
			add {}
			remove {}
		}
		/// <summary>

		/// 使用禁止設定#3

		/// </summary>

		[EditorBrowsableAttribute( EditorBrowsableState.Never )]
		[Browsable( false )]
		new public event EventHandler CausesValidationChanged
		{
			add {}
			remove {}
		}
		/// <summary>

		/// 使用禁止設定#3

		/// </summary>

		[EditorBrowsableAttribute( EditorBrowsableState.Never )]
		[Browsable( false )]
		new public event EventHandler DockChanged
		{
			add {}
			remove {}
		}
		/// <summary>

		/// 使用禁止設定#3

		/// </summary>

		[EditorBrowsableAttribute( EditorBrowsableState.Never )]
		[Browsable( false )]
		new public event EventHandler EnabledChanged
		{
			add {}
			remove {}
		}
		/// <summary>

		/// 使用禁止設定#3

		/// </summary>

		[EditorBrowsableAttribute( EditorBrowsableState.Never )]
		[Browsable( false )]
		new public event EventHandler FontChanged
		{
			add {}
			remove {}
		}
		/// <summary>

		/// 使用禁止設定#3

		/// </summary>

		[EditorBrowsableAttribute( EditorBrowsableState.Never )]
		[Browsable( false )]
		new public event EventHandler ForeColorChanged
		{
			add {}
			remove {}
		}
		/// <summary>

		/// 使用禁止設定#3

		/// </summary>

		[EditorBrowsableAttribute( EditorBrowsableState.Never )]
		[Browsable( false )]
		new public event EventHandler RightToLeftChanged
		{
			add {}
			remove {}
		}
		/// <summary>

		/// 使用禁止設定#3

		/// </summary>

		[EditorBrowsableAttribute( EditorBrowsableState.Never )]
		[Browsable( false )]
		new public event EventHandler TabIndexChanged
		{
			add {}
			remove {}
		}
		/// <summary>

		/// 使用禁止設定#3

		/// </summary>

		[EditorBrowsableAttribute( EditorBrowsableState.Never )]
		[Browsable( false )]
		new public event EventHandler TabStopChanged
		{
			add {}
			remove {}
		}
		/// <summary>

		/// 使用禁止設定#3

		/// </summary>

		[EditorBrowsableAttribute( EditorBrowsableState.Never )]
		[Browsable( false )]
		new public event EventHandler TextChanged
		{
			add {}
			remove {}
		}
		/// <summary>

		/// 使用禁止設定#3

		/// </summary>

		[EditorBrowsableAttribute( EditorBrowsableState.Never )]
		[Browsable( false )]
		new public event EventHandler ImeModeChanged
		{
			add {}
			remove {}
		}
		#endregion

		#region new properties ("hide" from ToolBox)
		/// <summary>

		/// 使用禁止設定#4

		/// </summary>

		[EditorBrowsableAttribute( EditorBrowsableState.Never )]
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[Bindable( false )]
		public override string Text
		{
			// Overriding only the getter keeps the inherited setter, so Text can still be assigned
			// in code. Only the browsing and serialization attributes hide it.
			get
			{
				return base.Text;
			}
		}
		/// <summary>

		/// 使用禁止設定#4

		/// </summary>

		[EditorBrowsableAttribute( EditorBrowsableState.Never )]
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[Bindable( false )]
		new public int TabIndex
		{
			// TabIndex, TabStop, Enabled and ImeMode are declared with new and have only a getter,
			// so they are read-only through a BarCodeWin reference. Code holding the control as a
			// Control still sets the base properties.
			get
			{
				return base.TabIndex;
			}
		}
		/// <summary>

		/// 使用禁止設定#4

		/// </summary>

		[EditorBrowsableAttribute( EditorBrowsableState.Never )]
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[Bindable( false )]
		new public bool TabStop
		{
			get
			{
				return base.TabStop;
			}
		}
		/// <summary>

		/// 使用禁止設定#4

		/// </summary>

		[EditorBrowsableAttribute( EditorBrowsableState.Never )]
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[Bindable( false )]
		new public bool Enabled
		{
			get
			{
				return base.Enabled;
			}
		}
		/// <summary>

		/// 使用禁止設定#4

		/// </summary>

		[EditorBrowsableAttribute( EditorBrowsableState.Never )]
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[Bindable( false )]
		new public ImeMode ImeMode
		{
			get
			{
				return base.ImeMode;
			}
		}
		/// <summary>

		/// 使用禁止設定#4

		/// </summary>

		[EditorBrowsableAttribute( EditorBrowsableState.Never )]
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[Bindable( false )]
		public override DockStyle Dock
		{
			// Dock, BackgroundImage, RightToLeft and Font are overrides with only a getter, like
			// Text, so their inherited setters remain usable.
			get
			{
				return base.Dock;
			}
		}
		/// <summary>

		/// 使用禁止設定#4

		/// </summary>

		[EditorBrowsableAttribute( EditorBrowsableState.Never )]
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[Bindable( false )]
		public override Image BackgroundImage
		{
			get
			{
				return base.BackgroundImage;
			}
		}
		/// <summary>

		/// 使用禁止設定#4

		/// </summary>

		[EditorBrowsableAttribute( EditorBrowsableState.Never )]
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[Bindable( false )]
		public override RightToLeft RightToLeft
		{
			get
			{
				return base.RightToLeft;
			}
		}
		/// <summary>

		/// 使用禁止設定#4

		/// </summary>

		[EditorBrowsableAttribute( EditorBrowsableState.Never )]
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[Bindable( false )]
		public override Font Font
		{
			get
			{
				return base.Font;
			}
		}
		#endregion



		/// <summary>

		/// BarCodeWindowクラスのコンストラクタ

		/// </summary>

		public BarCodeWin()
		{
			// バーコード属性のインスタンス化

			m_BarCode = new BarCode((INotify)this);

			// Mono用修正

			SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			// UserPaint with AllPaintingInWmPaint sends all drawing through OnPaint, and
			// DoubleBuffer draws it off-screen first. ResizeRedraw repaints the whole control
			// after each resize, which the stretched image in OnPaint relies on.
			SetStyle(ControlStyles.UserPaint, true);
			SetStyle(ControlStyles.ResizeRedraw, true);
			SetStyle(ControlStyles.DoubleBuffer, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
		}
        /// <summary>
        /// Sets a single flag, not a counter, so one ResumeUpdateBarCode ends any number of
        /// suspends. While the flag is set, UpdateBarcode returns at once: setters only store
        /// values, and OnPaint keeps drawing the previous image, or nothing if there is none.
        /// </summary>
        public void SuspendUpdateBarCode()
        {
            _updateBarCodeSuspended = true;
        }
        /// <summary>
        /// With update true, m_BarCodeBase is cleared and the image is rebuilt from every value
        /// stored while suspended. With false, nothing is rebuilt, so those changes appear only at
        /// the next call that reaches UpdateBarcode.
        /// </summary>
        public void ResumeUpdateBarCode(bool update)
        {
            _updateBarCodeSuspended = false;
            if (update) UpdateBarcode(true);
        }
		/// <summary>

		/// 描画イベントのオーバーライド

		/// </summary>

		/// <param name="e">ハンドルした情報</param>

		protected override void OnPaint(PaintEventArgs e)
		{
			// m_Error takes precedence over any image and stays set until UpdateBarcode runs
			// again, so OnPaint does not retry a failed build. An empty string paints no visible
			// text.
			if(m_Error != null)
			{
				// The message is centered horizontally in a rectangle covering the whole control,
				// and DrawString wraps it within that rectangle.
				StringFormat format = new StringFormat();
				format.Alignment = StringAlignment.Center;
				e.Graphics.DrawString(m_Error, new Font("MS UI GOTHIC", 10), Brushes.Black, new Rectangle(0,0,Size.Width,Size.Height), format);
			}
			else
			{
				// UpdateBarcode builds nothing while Created is false, so setters called before
				// the window exists leave m_Image null and the first paint builds it. If that
				// build fails, this paint draws nothing; the Refresh inside UpdateBarcode paints
				// the error.
				if(m_Image == null)
				{
					UpdateBarcode(false);
				}
				if( m_Image != null )
				{
					// The image is stretched to the control Size, so a mismatch in proportions
					// distorts the bars rather than clipping them.
					e.Graphics.DrawImage(m_Image, new Rectangle(0,0,Size.Width,Size.Height));
				}
			}
		}


		/// <summary>

		/// リサイズイベントのオーバーライド

		/// </summary>

		/// <param name="e">ハンドルした情報</param>

		protected override void OnResize(EventArgs e)
		{
			// m_NewSize is true while UpdateBarcode or the branch below calls SetBounds. Resizes
			// caused by the control itself are therefore ignored here, and only resizes from
			// outside are handled.
			if(!m_NewSize)
			{
				// With AdjustSize set, the control size drives the barcode: the new pixel size
				// becomes BarSize and the image is rebuilt to fit it.
				if(m_BarCode.AdjustSize)
				{
					Point dpi = (Point)m_BarCode.Dpi;
					if(dpi.X == -1)
						dpi.X = dpi.Y = 96;
					// Pixels are multiplied by 25400 before dividing by 96, so integer division
					// loses as little as possible. For example, a width of 192 pixels gives
					// 192*25400/96 = 50800. UpdateBarcode's pixel calculation turns 50800 back
					// into 192.
					string barWidth   = BarCodeBase.ConvertUnit(Size.Width*25400/96, m_BarCode.Unit, ((Point)Dpi).X);
					string barHeight  = BarCodeBase.ConvertUnit(Size.Height*25400/96, m_BarCode.Unit, ((Point)Dpi).Y);
					// For 90 and 270 degree rotation the bars run across the control, so width and
					// height are swapped before they become BarSize.
					if((int)m_BarCode.Rotate == (int)ValueType.Rotate.Rotate0 || m_BarCode.Rotate == ValueType.Rotate.Rotate180)
						m_BarCode.BarSize = new ValueType.BarSize(barWidth, barHeight);
					else
						m_BarCode.BarSize = new ValueType.BarSize(barHeight, barWidth);

					// バーコードの描画

					UpdateBarcode(false);
				}
				else
				{
					// Without AdjustSize the control snaps back to the size of the current image.
					// If there is no image yet, the new size is kept.
					if(m_Image != null)
					{
						// 更新中フラグをオンにする

						m_NewSize = true;

						// 画像の範囲を取得する

						GraphicsUnit pixel = GraphicsUnit.Pixel;
						// GetBounds in pixel units gives the image's own size. When dpi.X is not
						// -1, that size is rescaled by 96/dpi; for example, 600 by 300 at 300 dpi
						// becomes 192 by 96.
						RectangleF    scl = m_Image.GetBounds(ref pixel);
						Point dpi = (Point)m_BarCode.Dpi;
						if(dpi.X != -1)
						{
							scl.Width = scl.Width * 96f / dpi.X;
							scl.Height = scl.Height * 96f / dpi.Y;
						}

						// メタファイルのサイズにコントロールのサイズを合わせる

						SetBounds(0,0, (int)scl.Width, (int)scl.Height, BoundsSpecified.Size);

						// 更新中フラグをオフにする

						m_NewSize = false;
					}
				}
			}
		}

		/// <summary>

		/// バーコードを更新する

		/// </summary>

		/// <param name="flg">更新タイプ</param>

		private void UpdateBarcode(bool flg)
		{
            // Suspension is checked first, so while suspended even the m_BarCodeBase reset
            // requested by flg is skipped. ResumeUpdateBarCode(true) makes up for it by passing
            // true.
            if (_updateBarCodeSuspended) return;

			// バーコード基礎クラスのインスタンスを宣言

			BarCodeBase barCode = null;

			// バーコード基礎クラスのインスタンスを作成・描画

			if(flg)
				m_BarCode.m_BarCodeBase = null;
			// The reset above happens even before the window exists, so the first real build
			// starts without a cached BarCodeBase. Everything below runs only once Created is
			// true.
			if(!Created)
				return;
			// Set before every SetBounds or BarSize write below, so OnResize and the BarSize
			// setter do not start a nested rebuild. Both exit paths clear it again.
			m_NewSize = true;
			m_Error = null;
			// Cleared (and released) first so that, when creation returns no image, OnPaint does
			// not draw a stale barcode.
			if(m_Image != null)
				m_Image.Dispose();
			m_Image = null;
			try
			{
				// Exceptions from these two calls are caught, so a setter that triggers a failed
				// build does not throw from here. The message is shown inside the control instead.
				barCode = m_BarCode.CreateBarcode();
				m_Image = barCode.CreateMetafile(true);
			}
			catch(Exception ex)
			{
				// OnPaint draws the error text instead of the barcode.
				m_Error = ex.Message;
			}
			if(m_Image == null)
			{
				// Flag is cleared on this early return as well; otherwise OnResize and BarSize
				// would stay blocked. Without an image m_Error is set (empty when there is no
				// message), so the Refresh below paints it instead of rebuilding from OnPaint.
				if(m_Error == null)
					m_Error = "";
				m_NewSize = false;
				Refresh();
				return;
			}
			// When a Dpi is set, m_AllSize is scaled by 25400/DpiX; for example, 600 at 300 dpi
			// gives 600*25400/300 = 50800. The control size is then (v*96/2540+5)/10 in integer
			// arithmetic, which rounds to the nearest pixel: 50800 gives 1920, and (1920+5)/10 =
			// 192. Width and height are swapped for 90 and 270 degrees.
			Size scl = barCode.m_AllSize;
			if(barCode.DpiX != -1)
			{
				scl.Width  = scl.Width * 25400/barCode.DpiX;
				scl.Height = scl.Height * 25400/barCode.DpiY;
			}
			// バーコードの回転を考慮してコントロールのサイズを設定します。
			if(m_BarCode.Rotate == ValueType.Rotate.Rotate90 || m_BarCode.Rotate== ValueType.Rotate.Rotate270)
				SetBounds(0,0, (scl.Height*96/2540+5)/10, (scl.Width*96/2540+5)/10, BoundsSpecified.Size);
			else
				SetBounds(0,0, (scl.Width*96/2540+5)/10, (scl.Height*96/2540+5)/10, BoundsSpecified.Size);
			// Writes the built size back, converted to the current Unit, so BarSize reports what
			// was actually drawn. m_NewSize is still true here, so a BarSize set arriving through
			// INotify.ChangeValue at this point does not rebuild.
			m_BarCode.BarSize = new ValueType.BarSize(BarCodeBase.ConvertUnit(scl.Width, m_BarCode.Unit, ((Point)Dpi).X), BarCodeBase.ConvertUnit(scl.Height, m_BarCode.Unit, ((Point)Dpi).Y));

			// 更新中フラグをオフにする

			m_NewSize = false;
			// Refresh invalidates and repaints at once, so OnPaint draws the new image before the
			// calling setter returns.
			Refresh();
		}

		#region public Attributes

		/// <summary>

		/// バーコードの種類を取得または設定します。

		/// </summary>

		[Category("BarCode")]
		[Browsable(true)]
		[ResDescription("Type")]
		[Description("バーコードの種類を取得または設定します。")]
		public ValueType.BarType Type
		{
			get
			{
				return m_BarCode.Type;
			}
			set
			{
				m_BarCode.Type = value;

				// Createdプロパティ（ウィンドウが構築されているかどうか）がTrueの場合は、コードタイプに合わせた値を設定

				if(Created)
				{
					// Once the window exists, a Type change resets FixLength through its own
					// setter: PostNet gets 12 and any other type gets -1. For types other than
					// PostNet, Code39 and ITF, that setter stores -1 without rebuilding, so the
					// UpdateBarcode(true) below does the redraw.
					switch(m_BarCode.Type)
					{
						case ValueType.BarType.PostNet:
							FixLength = 12;
							break;
						default:
							FixLength = -1;
							break;
					}
				}
				UpdateBarcode(true);
			}
		}

		/// <summary>

		/// バーコードの値を取得または設定します。

		/// </summary>

		[Category("BarCode")]
		[Browsable(true)]
		[Description("バーコードの値を取得または設定します。")]
		[ResDescription("Value")]
		[Bindable(true)]
		public string Value
		{
			get
			{
				return m_BarCode.Value;
			}
			set
			{
				// null is stored as an empty string, so m_BarCode never receives null from this
				// setter.
				m_BarCode.Value = (value == null)? "": value;
				UpdateBarcode(true);
			}
		}

		/// <summary>

		/// バーコードの値を取得または設定します。[for BarCodeConverter]

		/// </summary>

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Bindable(false)]
		public byte[] ValueBinary
		{
			get
			{
				return m_BarCode.ValueBinary;
			}
			set
			{
				// Unlike Value, the array is passed on unchanged, including null.
				m_BarCode.ValueBinary = value;
				UpdateBarcode(true);
			}
		}
		/// <summary>

		/// バーコードの値の固定桁数を取得または設定します。

		/// </summary>

		[Category("BarCode")]
		[Browsable(true)]
		[Description("バーコードの値の固定桁数を取得または設定します。")]
		[TypeConverter(typeof(ValueType.NumberConverterAuto))]
		[ResDescription("FixLength")]
		[DefaultValue(-1)]
		public int FixLength
		{
			get
			{
				return m_BarCode.FixLength;
			}
			set
			{
				// バーコードのタイプが決まっている場合は整合性チェック

				if(Created)
				{
					// The check runs only when Created is true, so before that any value is stored
					// unchecked. PostNet accepts 5, 10 or 12 and otherwise throws
					// BarCodeException, keeping the old value. Code39 and ITF accept any value.
					// Every other type forces -1 and returns without a rebuild.
					switch(m_BarCode.Type)
					{
						case ValueType.BarType.PostNet:
							switch(value)
							{
								case 5:	case 10: case 12:
									break;
								default:
									throw new BarCodeException(BarCodeException.EnumErrorCode.ParameterError, "PostNetの場合は、5, 10, 12のみの値を指定して下さい");
							}
							break;
						case ValueType.BarType.Code39:
						case ValueType.BarType.ITF:
							break;
						default:
							m_BarCode.FixLength = -1;
							return;
					}
				}
				m_BarCode.FixLength = value;
				UpdateBarcode(true);
			}
		}

		/// <summary>

		/// バーコードの回転方向を取得または設定します。

		/// </summary>

		[Category("BarCode")]
		[Browsable(true)]
		[Description("バーコードの回転方向を取得または設定します。")]
		[ResDescription("Rotate")]
		[DefaultValue(ValueType.Rotate.Rotate0)]
		public ValueType.Rotate Rotate
		{
			get
			{
				return m_BarCode.Rotate;
			}
			set
			{
				m_BarCode.Rotate = value;
				// Passes false, so m_BarCodeBase is not cleared. The rebuild still resizes the
				// control, and 90 or 270 degrees swaps its width and height.
				UpdateBarcode(false);
			}
		}

		/// <summary>

		/// バーコードの背景色を取得または設定します。

		/// </summary>

		[Category("BarCode"), Browsable(true)]
		[Description("バーコードの背景色を取得または設定します。")]
		[ResDescription("BackColor")]
		[DefaultValue(typeof(Color), "White")]
		public override Color BackColor
		{
			get
			{
				return m_BarCode.BackColor;
			}
			set
			{
				// Any alpha other than 255 is rejected before the value is stored, so a failed set
				// keeps the previous color. The color is kept in m_BarCode, and the getter reads
				// it from there.
				if(value.A != 255)
					throw new BarCodeException(BarCodeException.EnumErrorCode.ParameterError, "透過色は設定できません。");
				m_BarCode.BackColor = value;
				UpdateBarcode(false);
			}
		}

		/// <summary>

		/// バーコードのバーの色を取得または設定します。

		/// </summary>

		[Category("BarCode"), Browsable(true)]
		[Description("バーコードのバーの色を取得または設定します。")]
		[ResDescription("ForeColor")]
		[DefaultValue(typeof(Color), "Black")]
		public override Color ForeColor
		{
			get
			{
				return m_BarCode.ForeColor;
			}
			set
			{
				// Same opaque-only rule as BackColor.
				if(value.A != 255)
					throw new BarCodeException(BarCodeException.EnumErrorCode.ParameterError, "透過色は設定できません。");
				m_BarCode.ForeColor = value;
				UpdateBarcode(false);
			}
		}

		/// <summary>

		/// バーコードのチェックデジットの自動計算の有無を取得または設定します。（デフォルト：True）

		/// </summary>

		[Category("BarCode"), Browsable(true)]
		[Description("バーコードのチェックデジットの自動計算の有無を取得または設定します。")]
		[ResDescription("CheckDigit")]
		[DefaultValue(true)]
		public bool CheckDigit
		{
			get
			{
				return m_BarCode.CheckDigit;
			}
			set
			{
				m_BarCode.CheckDigit = value;
				// Passes true, as do Type, Value, ValueBinary, FixLength, MessageVal and the
				// option setters. The size, color, rotation and message-display setters pass
				// false.
				UpdateBarcode(true);
			}
		}

		/// <summary>

		/// コントロールサイズとBarSizePropertyのどちらを優先するかを取得または設定します。

		/// </summary>

		[Category("BarCode.Size"), Browsable(true)]
		[Description("BarSizeプロパティの値を元にバーコードのサイズを決定するかどうかを取得または設定します。")]
		[ResDescription("AdjustSize")]
		[DefaultValue(true)]
		public bool AdjustSize
		{
			get
			{
				return m_BarCode.AdjustSize;
			}
			set
			{
				// Besides the rebuild, this flag governs how OnResize reacts to later resizes.
				// When true, the control size becomes BarSize; when false, the control snaps back
				// to the image size.
				m_BarCode.AdjustSize = value;
				UpdateBarcode(false);
			}
		}

		/// <summary>

		/// 単位を省略した時のデフォルトの単位を取得または設定します。

		/// </summary>

		[Category("BarCode.Size"), Browsable(true)]
		[Description("単位を省略した時に使用されるデフォルトの単位を取得または設定します。")]
		[ResDescription("Unit")]
		[DefaultValue(ValueType.Unit.MilliMetric)]
		public ValueType.Unit Unit
		{
			get
			{
				return m_BarCode.Unit;
			}
			set
			{
				// No rebuild is triggered. The new unit applies to later CorrectParam and
				// ConvertUnit calls, so Quiet, ModuleSize and MinHeight values already set keep
				// the form they were normalized to.
				m_BarCode.Unit = value;
			}
		}

		/// <summary>

		/// クワイエットゾーンのサイズを取得または設定します。

		/// </summary>

		[Category("BarCode.Size"), Browsable(true)]
		[Description("クワイエットゾーンのサイズを取得または設定します。")]
		[ResDescription("Quiet")]
		[DefaultValue(typeof(ValueType.Quiet), "(標準)")]
		public ValueType.Quiet Quiet
		{
			get
			{
				return m_BarCode.Quiet;
			}
			set
			{
				// Both margins are normalized with CorrectParam using the Unit in effect at the
				// time of the set. To have them read in a new unit, set Unit first.
				m_BarCode.Quiet = new ValueType.Quiet(BarCodeBase.CorrectParam(value.Left, m_BarCode.Unit), BarCodeBase.CorrectParam(value.Right, m_BarCode.Unit));
				UpdateBarcode(false);
			}
		}

		/// <summary>

		/// 作成するバーコード全体のサイズを取得または設定します。

		/// </summary>

		[Category("BarCode.Size"), Browsable(true)]
		[Description("作成するバーコード全体のサイズを取得または設定します。")]
		[ResDescription("BarSize")]
		[DefaultValue(typeof(ValueType.BarSize), "")]
		public ValueType.BarSize BarSize
		{
			get
			{
				return m_BarCode.BarSize;
			}
			set
			{
				m_BarCode.BarSize = value;
				// m_NewSize is true while UpdateBarcode or OnResize is adjusting the size. A write
				// arriving then, for example through INotify.ChangeValue, is stored without
				// starting a nested rebuild.
				if(!m_NewSize)
					UpdateBarcode(false);
			}
		}

		/// <summary>

		/// バーモジュールのサイズを取得または設定します。

		/// </summary>

		[Category("BarCode.Size"), Browsable(true)]
		[Description("バーモジュールのサイズを取得または設定します。")]
		[ResDescription("ModuleSize")]
		[DefaultValue(typeof(ValueType.ModuleSize), "(標準)")]
		public ValueType.ModuleSize ModuleSize
		{
			get
			{
				return m_BarCode.ModuleSize;
			}
			set
			{
				// Narrow and Broad are normalized with the current Unit, as in Quiet.
				m_BarCode.ModuleSize = new ValueType.ModuleSize(BarCodeBase.CorrectParam(value.Narrow, m_BarCode.Unit), BarCodeBase.CorrectParam(value.Broad, m_BarCode.Unit));
				UpdateBarcode(false);
			}
		}

		/// <summary>

		/// 作成するイメージの基準となるDpiを取得または設定します。

		/// </summary>

		[Category("BarCode.Size"), Browsable(true)]
		[Description("作成するイメージの基準となるDPI(DotPerInch)を取得または設定します。")]
		[ResDescription("Dpi")]
		[DefaultValue(typeof(ValueType.Dpi), "(指定なし)")]
		public ValueType.Dpi Dpi
		{
			get
			{
				return m_BarCode.Dpi;
			}
			set
			{
				// Dpi is read both when UpdateBarcode scales the built size and when OnResize
				// converts pixels and rescales the image bounds.
				m_BarCode.Dpi = value;
				UpdateBarcode(false);
			}
		}

		/// <summary>

		/// バー幅を微調整する値を取得または設定します。

		/// </summary>

		[Category("BarCode.Size"), Browsable(true)]
		[Description("バー幅を微調整する値を取得または設定します。")]
		[ResDescription("BarAdjust")]
		[DefaultValue(typeof(ValueType.BarAdjust), "(指定なし)")]
		public ValueType.BarAdjust BarAdjust
		{
			get
			{
				return m_BarCode.BarAdjust;
			}
			set
			{
				m_BarCode.BarAdjust = value;
				UpdateBarcode(false);
			}
		}

		/// <summary>

		/// バー全体の高さの最小値を取得または設定します。

		/// </summary>

		[Category("BarCode.Size"), Browsable(true)]
		[Description("バー全体の高さの最小値を取得または設定します。")]
		[ResDescription("MinHeight")]
		[TypeConverter(typeof(DimensionType))]
		[DefaultValue("")]
		public string MinHeight
		{
			get
			{
				return m_BarCode.MinHeight;
			}
			set
			{
				// The string is normalized with CorrectParam and the current Unit before it is
				// stored.
				m_BarCode.MinHeight = BarCodeBase.CorrectParam(value, m_BarCode.Unit);
				UpdateBarcode(false);
			}
		}

		/// <summary>

		/// バーコードの値をテキストで表示するかを取得または設定します。

		/// </summary>

		[Category("BarCode.Message"), Browsable(true)]
		[Description("バーコードの値をテキストで表示するかを取得または設定します。")]
		[ResDescription("Message")]
		[DefaultValue(true)]
		public bool Message
		{
			get
			{
				return m_BarCode.Message;
			}
			set
			{
				m_BarCode.Message = value;
				UpdateBarcode(false);
			}
		}

		/// <summary>

		/// バーコードの値をテキストで表示する場合に使用されるフォントを取得または設定します。

		/// </summary>

		[Category("BarCode.Message"), Browsable(true)]
		[Description("バーコードの値をテキストで表示する場合に使用されるフォントを取得または設定します。")]
		[ResDescription("MessageFont")]
		[DefaultValue(null)]
		public Font MessageFont
		{
			get
			{
				return m_BarCode.MessageFont;
			}
			set
			{
				m_BarCode.MessageFont = value;
				UpdateBarcode(false);
			}
		}

		/// <summary>

		/// バーコードの値をテキストで表示する場合の表示位置を取得または設定します。

		/// </summary>

		[Category("BarCode.Message"), Browsable(true)]
		[Description("バーコードの値をテキストで表示する場合の表示位置を取得または設定します。")]
		[ResDescription("MessagePos")]
		[DefaultValue(ValueType.MessagePos.Default)]
		public ValueType.MessagePos MessagePos
		{
			get
			{
				return m_BarCode.MessagePos;
			}
			set
			{
				m_BarCode.MessagePos = value;
				UpdateBarcode(false);
			}
		}

		/// <summary>

		/// バーコードの値の下に表示されるテキストの内容を取得または設定します。

		/// </summary>

		[Category("BarCode.Message"), Browsable(true)]
		[Description("バーコードの下に表示されるテキストの内容を取得または設定します。")]
		[ResDescription("MessageVal")]
		[DefaultValue("")]
		public string MessageVal
		{
			get
			{
				return m_BarCode.MessageVal;
			}
			set
			{
				// null becomes an empty string, as in Value. Unlike the other message settings,
				// this setter passes true.
				m_BarCode.MessageVal = (value == null)? "": value;
				UpdateBarcode(true);
			}
		}

		/// <summary>

		/// PDF417固有の値を取得または設定します。

		/// </summary>

		[Category("BarCode.Option"), Browsable(true)]
		[Description("PDF417固有の値を取得または設定します。")]
		[ResDescription("PDF417")]
		[DefaultValue(typeof(Options.PDF417), "")]
		public Options.PDF417 PDF417
		{
			get
			{
				return m_BarCode.PDF417;
			}
			set
			{
				// When ChangeValue receives "PDF417" it calls this setter, so a reported change
				// runs the same rebuild as a direct assignment. The other option setters work the
				// same way.
				m_BarCode.PDF417 = value;
				UpdateBarcode(true);
			}
		}

		/// <summary>

		/// Code49固有の値を取得または設定します。

		/// </summary>

		[Category("BarCode.Option"), Browsable(true)]
		[Description("Code49固有の値を取得または設定します。")]
		[ResDescription("Code49")]
		[DefaultValue(typeof(Options.Code49), "")]
		public Options.Code49 Code49
		{
			get
			{
				return m_BarCode.Code49;
			}
			set
			{
				m_BarCode.Code49 = value;
				UpdateBarcode(true);
			}
		}

		/// <summary>

		/// RSSExpandedStacked固有の値を取得または設定します。

		/// </summary>

		[Category("BarCode.Option"), Browsable(true)]
		[Description("RSSExpandedStacked固有の値を取得または設定します。")]
		[ResDescription("RSSExpandedStacked")]
		[DefaultValue(typeof(Options.RSSExpandedStacked), "2")]
		public Options.RSSExpandedStacked RSSExpandedStacked
		{
			get
			{
				return m_BarCode.RSSExpandedStacked;
			}
			set
			{
				m_BarCode.RSSExpandedStacked = value;
				UpdateBarcode(true);
			}
		}

		/// <summary>

		/// ITF固有の値を取得または設定します。

		/// </summary>

		[Category("BarCode.Option"), Browsable(true)]
		[Description("ITF固有の値を取得または設定します。")]
		[ResDescription("ITF")]
		[DefaultValue(typeof(Options.ITF), "")]
		public Options.ITF ITF
		{
			get
			{
				return m_BarCode.ITF;
			}
			set
			{
				m_BarCode.ITF = value;
				UpdateBarcode(true);
			}
		}

		/// <summary>

		/// UPC固有の値を取得または設定します。

		/// </summary>

		[Category("BarCode.Option"), Browsable(true)]
		[Description("UPC固有の値を取得または設定します。")]
		[ResDescription("UPC")]
		[DefaultValue(typeof(Options.UPC), "")]
		public Options.UPC UPC
		{
			get
			{
				return m_BarCode.UPC;
			}
			set
			{
				m_BarCode.UPC = value;
				UpdateBarcode(true);
			}
		}

		/// <summary>

		/// QRCode固有の値を取得または設定します。

		/// </summary>

		[Category("BarCode.Option"), Browsable(true)]
		[Description("QRCode固有の値を取得または設定します。")]
		[ResDescription("QRCode")]
		[DefaultValue(typeof(Options.QRCode), "")]
		public Options.QRCode QRCode
		{
			get
			{
				return m_BarCode.QRCode;
			}
			set
			{
				m_BarCode.QRCode = value;
				UpdateBarcode(true);
			}
		}

		/// <summary>

		/// Code39固有の値を取得または設定します。

		/// </summary>

		[Category("BarCode.Option"), Browsable(true)]
		[Description("Code39固有の値を取得または設定します。")]
		[ResDescription("Code39")]
		[DefaultValue(typeof(Options.Code39), "")]
		public Options.Code39 Code39
		{
			get
			{
				return m_BarCode.Code39;
			}
			set
			{
				m_BarCode.Code39 = value;
				UpdateBarcode(true);
			}
		}


		#endregion

		#region INotify メンバ
		void INotify.ChangeValue(string propName, object sender)
		{
			// Matches propName exactly and reassigns through the public setter of that name, so
			// CorrectParam normalization and the rebuild run as for a direct set. Names not
			// listed, such as "Value" or "Type", are ignored. A sender of the wrong type throws
			// InvalidCastException at the cast.
			switch(propName)
			{
				case "BarSize":
					BarSize = (ValueType.BarSize)sender;
					break;
				case "Dpi":
					Dpi = (ValueType.Dpi)sender;
					break;
				case "ModuleSize":
					ModuleSize = (ValueType.ModuleSize)sender;
					break;
				case "Quiet":
					Quiet = (ValueType.Quiet)sender;
					break;

				case "PDF417":
					PDF417 = (Options.PDF417)sender;
					break;
				case "Code49":
					Code49 = (Options.Code49)sender;
					break;
				case "ITF":
					ITF = (Options.ITF)sender;
					break;
				case "UPC":
					UPC = (Options.UPC)sender;
					break;
				case "QRCode":
					QRCode = (Options.QRCode)sender;
					break;
				case "Code39":
					Code39 = (Options.Code39)sender;
					break;
				case "RSSExpandedStacked":
					RSSExpandedStacked = (Options.RSSExpandedStacked)sender;
					break;

			}
		}
		#endregion

		#region Public String Method

		/// <summary>

		/// Metafileイメージを作成

		/// </summary>

		public Image CreateMetafile()
		{
			// Builds a new barcode from the current settings on each call, separate from the
			// displayed m_Image. Unlike UpdateBarcode, it ignores suspension and lets exceptions
			// reach the caller. The control keeps no reference to the returned image.
			BarCodeBase bar = m_BarCode.CreateBarcode();
			return bar.CreateMetafile(true);
		}

		/// <summary>

		/// Metafileイメージを作成

		/// </summary>

		public Image CreateMetafile(int dpi)
		{
			BarCodeBase bar = m_BarCode.CreateBarcode();
			// Uses the same dpi for both axes. The two-argument overload takes them separately.
			return bar.CreateMetafile(dpi, dpi);
		}

		/// <summary>

		/// Metafileイメージを作成

		/// </summary>

		public Image CreateMetafile(int dpiX, int dpiY)
		{
			BarCodeBase bar = m_BarCode.CreateBarcode();
			return bar.CreateMetafile(dpiX, dpiY);
		}

		/// <summary>

		/// Bitmapイメージを作成

		/// </summary>

		public Image CreateBitmap(int dpi)
		{
			BarCodeBase bar = m_BarCode.CreateBarcode();
			// Bitmap counterpart that uses one dpi for X and Y. Like the metafile methods, it
			// neither changes m_Image nor resizes the control.
			return bar.CreateBitmap(dpi, dpi);
		}

		/// <summary>

		/// Bitmapイメージを作成

		/// </summary>

		public Image CreateBitmap(int dpiX, int dpiY)
		{
			BarCodeBase bar = m_BarCode.CreateBarcode();
			return bar.CreateBitmap(dpiX, dpiY);
		}
		#endregion
	}
}
