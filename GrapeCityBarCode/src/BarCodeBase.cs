/*
 * Turns a value into bar code bytes and renders them as a monochrome bitmap or an EMF metafile.
 * The encoding, sizing and bar drawing are left to overrides of OnCodeConv, OnAdjustSize and
 * OnDrawImage. Setting Value fills m_Symbol; CodeConv then runs OnCodeConv until it succeeds, and
 * AdjustSize records m_RealSize and m_AllSize. DrawImage(bool) then sets the page unit, rotation
 * and background on the shared m_Graphics before calling OnDrawImage. Coordinates are in
 * thousandths of a millimetre while DpiX is -1 and in pixels otherwise, and each drawing helper
 * chooses its units on that same test. The static helpers at the end parse and format sizes
 * written as a number followed by one of the UnitNames.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Text.RegularExpressions;
using System.Globalization;
using System.Text;
using System.Windows.Forms;
using GrapeCity.BarCode.ValueType;
namespace GrapeCity.BarCode
{
    /// <summary>
    /// バーコード描画基本クラス
    /// </summary>
    /// <remarks>バーコードを描画するための基本となるクラスです。</remarks>
    internal class BarCodeBase 
    {
        /// <summary>
        /// 特殊文字が始まる文字コードを表す文字定数
        /// </summary>
        protected const char SpecialCharFrom = (char)0x2000;
        /// <summary>
        /// 特殊文字が終了する文字コードを表す文字定数
        /// </summary>
        protected const char SpecialCharTo = (char)0x200F;
        /// <summary>
        /// ASCIが開始する文字コードを表す文字定数
        /// </summary>
        protected const Int16 SpecialCharConv = (Int16)0x1F10;

        #region プロパティ

        /// <summary>
        /// Raw value as assigned; the setter below derives m_Symbol and m_IsBinary from it.
        /// </summary>
        protected object m_Value;
        /// <summary>
        /// バーコードに表示する値
        /// </summary>
        /// <remarks>バーコードに表示する値を取得、設定します。</remarks>
        public object Value
        {
            get { return m_Value; }
            set
            {
                m_Value = value;
                if (m_Value == null)
                {
                    // No value leaves no symbol, so conversion stops with NotHaveValue.
                    m_Symbol = null;
                }
                else if (m_Value.GetType() == typeof(System.Byte[]))
                {
                    //バイナリ
                    m_IsBinary = true;
                    // The byte array reference itself becomes the symbol, without a copy, so later
                    // changes to that array show up in m_Symbol.
                    m_Symbol = (byte[])m_Value;
                }
                else
                {
                    m_IsBinary = false;
                    //文字列
                    //特殊文字（Unicodeの2000-200F）は0xF0からの1バイトに変換します。
                    string strvalue = m_Value.ToString();

                    // start marks the first character of the run of ordinary text not yet encoded,
                    // pos scans the string, and posDest is the next free byte in buftmp.
                    int start, posDest, pos;
                    // Room for two bytes per character, since code page 932 writes one or two
                    // bytes per ordinary character and each special character takes one byte.
                    byte[] buftmp = new byte[strvalue.Length * 2];
                    pos = posDest = start = 0;
                    while (pos < strvalue.Length)
                    {
                        // On a character from U+2000 to U+200F, the ordinary run before it is
                        // flushed first, so the output bytes keep the order of the string.
                        if (strvalue[pos] >= SpecialCharFrom && strvalue[pos] <= SpecialCharTo)
                        {
                            if (pos != start)
                            {
                                // The run from start up to pos - 1 is encoded with code page 932
                                // and appended at posDest.
                                byte[] tmp = System.Text.Encoding.GetEncoding(932).GetBytes(strvalue.Substring(start, pos - start));
                                System.Array.Copy(tmp, 0, buftmp, posDest, tmp.Length);
                                posDest += tmp.Length;
                            }
                            // The special character itself is excluded from the next run.
                            start = pos + 1;
                            buftmp[posDest++] = (byte)(strvalue[pos] - SpecialCharFrom + 0xF0);
                        }
                        pos++;
                    }
                    // Flushes the text after the last special character, or the whole string when
                    // it had none; an empty string leaves posDest at 0.
                    if (pos != start)
                    {
                        byte[] tmp = System.Text.Encoding.GetEncoding(932).GetBytes(strvalue.Substring(start, pos - start));
                        System.Array.Copy(tmp, 0, buftmp, posDest, tmp.Length);
                        posDest += tmp.Length;
                    }
                    // Trims to the bytes actually written; an empty string yields an empty array,
                    // which the base OnCodeConv rejects with NotHaveValue.
                    m_Symbol = new byte[posDest];
                    System.Array.Copy(buftmp, 0, m_Symbol, 0, posDest);
                }
            }
        }

        /// <summary>
        /// チェックディジットの付加、検証を行うかどうか指定します。
        /// </summary>
        public bool CheckDigit = true;

        /// <summary>
        /// 表示する文字列のフォントを取得、設定します。
        /// </summary>
        public Font MessageFont;

        /// <summary>
        /// 表示する文字列の表示場所を取得、設定します。
        /// </summary>
        public MessagePos MessagePos;

        /// <summary>
        /// 表示する文字列を取得、設定します。
        /// </summary>
        public string MessageVal = "";

        /// <summary>
        /// ライセンスが有効かどうかを表すフラグ
        /// </summary>
        internal bool LicValid = false;

        /// <summary>
        /// バーコードの左の空白幅 単位はDotsでミリメートル（1/1000mm）
        /// </summary>
        /// <remarks>-1の時は未設定で規格の最低幅が設定されます。</remarks>
        public int LeftQuiet = -1;  

        /// <summary>
        /// バーコードの右の空白幅 単位はミリメートル（1/1000mm）
        /// </summary>
        public int RightQuiet = -1; 

        /// <summary>
        /// バーコードのモジュールサイズ 単位はミリメートル（1/1000mm）
        /// </summary>
        public int ModuleSize = -1; 

        /// <summary>
        /// バーコードのロングモジュールサイズ 単位はモジュールサイズ
        /// </summary>
        public int LongModuleSize = -1;

        /// <summary>
        /// バーコードの描画する領域のサイズ 単位はミリメートル（1/1000mm）
        /// </summary>
        public Size ClipSize = new Size(-1, -1);

        /// <summary>
        /// バーコードの最低の高さ 単位はミリメートル（1/1000mm）
        /// </summary>
        public int MinHeight = -1;

        /// <summary>
        /// バーコードの出力解像度（横）
        /// </summary>
        public int DpiX = -1;

        /// <summary>
        /// バーコードの出力解像度（縦）
        /// </summary>
        public int DpiY = -1;

        /// <summary>
        /// バーの表示幅変換率（％）
        /// </summary>
        public int BarRatio = 100;

        /// <summary>
        /// バーコードのX方向調整量 単位はミリメートル（1/1000mm）
        /// </summary>
        public int BarAdjustX = 0;        

        /// <summary>
        /// バーコードのY方向調整量 単位はミリメートル（1/1000mm）
        /// </summary>
        public int BarAdjustY = 0;   

        /// <summary>
        /// バーコードの回転角度
        /// </summary>
        public Rotate Rotate = Rotate.NoRotate;

        /// <summary>
        /// バーコードの単位
        /// </summary>
        public GraphicsUnit GraphicsUnit = GraphicsUnit.Millimeter;

        /// <summary>
        /// バーコードのバーの色
        /// </summary>
        public Color ForeColor = Color.Black;      

        /// <summary>
        /// バーコードの背景色
        /// </summary>
        public Color BackColor = Color.White;       

        /// <summary>
        /// バーコードのバーの横幅（可変長バーの時）
        /// </summary>
        public int FixLength = -1;       

        #endregion
        #region 変数
        /// <summary>
        /// バーコードのシンボル
        /// </summary>
        protected byte[] m_Symbol;            
        /// <summary>
        /// バーとスペースの長さ
        /// </summary>
        protected byte[] bl;                  
        /// <summary>
        /// バイナリ値
        /// </summary>
        protected bool m_IsBinary = false;           
        /// <summary>
        /// 表示メッセージ
        /// </summary>
        protected string m_Message;           
        /// <summary>
        /// 表示メッセージ
        /// </summary>
        public bool Message = true;          
        /// <summary>
        /// 表示メッセージの幅
        /// </summary>
        protected int m_DataWidth;             
        /// <summary>
        /// 縦方向のモジュールサイズ
        /// </summary>
        protected int m_yModule;
        /// <summary>
        /// 描画用のGraphicsオブジェクト
        /// </summary>
        protected Graphics m_Graphics;         
        /// <summary>
        /// メッセージ用のサイズ
        /// </summary>
        public Size m_RealSize;               
        /// <summary>
        /// バーコードのサイズ
        /// </summary>
        public Size m_DrawSize;               
        /// <summary>
        /// 表示メッセージ用を含んだサイズ
        /// </summary>
        public Size m_AllSize;                
        /// <summary>
        /// コードコンバート済みフラグ
        /// </summary>
        protected bool m_flgCodeConv = false;          
        /// <summary>
        /// バーの描画用ブラシ
        /// </summary>
        protected Brush m_BarBrush;          

        /// <summary>
        /// 単位名称
        /// </summary>
        static public string[] UnitNames = new string[] {"mm", "inch", "point", "twips", "px"};
        /// <summary>
        /// Lock object for CreateMetafile, shared by all instances, so only one metafile is built
        /// at a time in the process.
        /// </summary>
        static private object s_CreateMetafileSync = new object();
        /// <summary>
        /// Matches digits and decimal separators, optional spaces, then one unit name; it is built
        /// once at type initialization with the decimal separator of the culture current at that
        /// moment.
        /// </summary>
        static private Regex regCorrectParam = new Regex(@"(?<val>[0-9" + CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator + @"]+ *)(?<unit>("
                                  + string.Join("|", UnitNames) + "))");
        /// <summary>
        /// Serializes Match calls on the shared regCorrectParam in CorrectParam.
        /// </summary>
        static private object regCorrectParamSync = new object();
        #endregion

        #region コンストラクタ

        public BarCodeBase()
        {
        }

        #endregion

        #region 公開メソッド

        /// <summary>
        /// コードコンバート要求
        /// </summary>
        private void CodeConv()
        {
            // OnCodeConv runs only while the flag is false, so repeated CreateBitmap,
            // CreateMetafile or AdjustSize calls convert once.
            if (m_flgCodeConv == false)
            {
                //コード変換処理
                OnCodeConv();
            }
            // If OnCodeConv throws, this line is not reached and the next call tries the
            // conversion again.
            m_flgCodeConv = true;
        }

        /// <summary>
        /// Bitmapイメージを作成します。
        /// </summary>
        /// <param name="dpiX">X方向の解像度</param>
        /// <param name="dpiY">Y方向の解像度</param>
        /// <returns>Bitmapイメージ</returns>
        public Image CreateBitmap(int dpiX, int dpiY)
        {
            // The caller's resolution applies only to this bitmap; the previous DpiX and DpiY are
            // put back after drawing.
            int olddpix = DpiX, olddpiy = DpiY;
            
            DpiX = dpiX;
            DpiY = dpiY;

            //コード変換処理
            CodeConv();  

            //バーコードの余白調整
            AdjustSize();  

            Bitmap bmpTemp;

            // A 90 or 270 degree rotation swaps width and height, matching the translation
            // DrawImage applies before rotating.
            if (Rotate == Rotate.NoRotate || Rotate == Rotate.Rotate180)
                bmpTemp = new Bitmap(m_AllSize.Width, m_AllSize.Height, PixelFormat.Format24bppRgb);
            else
                bmpTemp = new Bitmap(m_AllSize.Height, m_AllSize.Width, PixelFormat.Format24bppRgb);
            // The shared m_Graphics now targets the temporary 24-bit bitmap, and OnDrawImage draws
            // through it.
            m_Graphics = Graphics.FromImage(bmpTemp);

            // true makes DrawImage translate as well as rotate for the rotated cases.
            DrawImage(true);

            //解像度を元に戻す
            DpiX = olddpix;
            DpiY = olddpiy;

            //Bitmap（モノクロ）に変換 (the 24-bit bitmap and its Graphics are released afterwards)
            using (bmpTemp)
            using (m_Graphics)
                return ConvertBitmap(bmpTemp, ForeColor, BackColor);
        }

        /// <summary>
        /// メタファイルイメージを作成します。
        /// </summary>
        /// <param name="flg">作成するときの指定</param>
        /// <returns></returns>
        public Image CreateMetafile(bool flg)
        {
            Metafile metafile = null;

            // Only one thread builds a metafile at a time, across every instance.
            lock (s_CreateMetafileSync)
            {
                using Graphics g = Graphics.FromHwnd(IntPtr.Zero);

                // With flg false, conversion and sizing are skipped and m_AllSize and m_RealSize
                // from an earlier AdjustSize are used as they stand.
                if (flg == true)
                {
                    //コード変換処理
                    CodeConv();
                    //バーコードの余白調整
                    AdjustSize();
                }

                // The screen device context serves as the reference device for the EMF.
                IntPtr hdc = g.GetHdc();
                try
                {
                    metafile = new Metafile(hdc, EmfType.EmfOnly);
                    // DrawImage(false) below applies any rotation without the translation used for
                    // bitmaps.
                    m_Graphics = Graphics.FromImage(metafile);

                    //バーコードイメージを描画
                    DrawImage(false);

                    // Disposing the Graphics ends recording into the metafile before the reference
                    // hdc is released.
                    m_Graphics.Dispose();
                }
                finally
                {
                    // Released also when drawing throws.
                    g.ReleaseHdc(hdc);
                }
            }
            return metafile;
        }

        /// <summary>
        /// メタファイルイメージを作成します。
        /// </summary>
        /// <param name="dpiX">X方向の解像度</param>
        /// <param name="dpiY">Y方向の解像度</param>
        /// <returns>メタファイルイメージ</returns>
        public Image CreateMetafile(int dpiX, int dpiY)
        {
            // Same temporary resolution swap as CreateBitmap, around CreateMetafile(true) so
            // conversion and sizing run at the given DPI.
            int olddpix = DpiX, olddpiy = DpiY;

            DpiX = dpiX;
            DpiY = dpiY;

            Image metafile = CreateMetafile(true);

            //解像度を元に戻す
            DpiX = olddpix;
            DpiY = olddpiy;

            return metafile;
        }
        #endregion

        #region サイズ計算
        /// <summary>
        /// サイズ情報を初期化
        /// </summary>
        public void InitSizeData()
        {
            // Restores the -1 values that mean unset and the 100 percent bar ratio; Value,
            // colours, Rotate and the offsets are left as they are.
            LeftQuiet = -1;			//バーコードの左の空白（1/1000mm）
            RightQuiet = -1;		//バーコードの右の空白（1/1000mm）
            ModuleSize = -1;		//バーコードのモジュールサイズ（1/1000mm）
            LongModuleSize = -1;	//バーコードのロングモジュールサイズ（モジュールサイズ）
            MinHeight = -1;			//バーコードの高さ（1/1000mm）規格は0.25インチ＝約6.35mmが最低高さ
            DpiX = -1;			    //バーコードの出力解像度（横）
            DpiY = -1;			    //バーコードの出力解像度（縦）
            BarRatio = 100;         //バーコードの幅変換率（％）
            ClipSize = new Size(-1, -1);		//バーコードのピクチャーのクリップ領域（1/1000mm）
        }

        /// <summary>
        /// データサイズ調整
        /// </summary>
        /// <returns>データ全体サイズ</returns>
        internal Size AdjustSize()
        {
            // Extra height reserved when LicValid is false: 4000 thousandths of a millimetre, or
            // the same length in pixels when DpiX is set, e.g. DpiToLog(4000, 300) = 47.
            int WarningHeight = 0;
            if (!LicValid) //体験版では初期高さを4000で固定します。
            {
                WarningHeight = DpiX == -1 ? 4000 : DpiToLog(4000, DpiX);
            }

            // The clip area seen by OnAdjustSize shrinks by that height, and the total size grows
            // by it again below.
            ClipSize.Height = ClipSize.Height - WarningHeight;

            //コードコンバートを実行
            CodeConv();

            //サイズ情報を取得
            m_AllSize = m_RealSize = OnAdjustSize();

            // The extra height counts in m_AllSize only; m_RealSize keeps the size OnAdjustSize
            // returned.
            m_AllSize.Height = m_AllSize.Height + WarningHeight;

            return m_AllSize;
        }
        #endregion

        #region 継承先の処理

        /// <summary>
        /// 指定されたGraphicsにイメージを描画
        /// </summary>
        /// <param name="g">描画先のGraphicsオブジェクト</param>
        internal void DrawImage(Graphics g)
        {
            // Draws onto a Graphics the caller owns, with translation; AdjustSize must have run
            // first so m_AllSize and m_RealSize hold the sizes to draw.
            m_Graphics = g;
            DrawImage(true);
        }

        /// <summary>
        /// コード変換処理
        /// </summary>
        protected virtual void OnCodeConv()
        {
            // A null or empty symbol stops conversion with NotHaveValue.
            if (m_Symbol == null || m_Symbol.Length == 0)
            {
                throw new BarCodeException(BarCodeException.EnumErrorCode.NotHaveValue);
            }
        }

        /// <summary>
        /// サイズ計算処理
        /// </summary>
        /// <returns>データサイズ</returns>
        protected virtual Size OnAdjustSize()
        {
            // Size used when a class does not override OnAdjustSize.
            return new Size(1, 1);
        }

        /// <summary>
        /// バーコード描画処理
        /// </summary>
        protected virtual void OnDrawImage()
        {
        }

        #endregion

        #region バーコード描画

        /// <summary>
        /// ビットマップ１の前景色と背景色を変換してビットマップ２に返します。
        /// </summary>
        /// <param name="bmp1">変換するビットマップオブジェクト</param>
        /// <param name="foreColor">前景色</param>
        /// <param name="backColor">背景色</param>
        /// <returns>変換したビットマップオブジェクト</returns>
        /// <remarks>
        /// 前景色と一致するピクセルをインデックス１、それ以外をインデックス０とし、
        /// パレットに背景色と前景色を設定します。
        /// </remarks>
        public static unsafe Bitmap ConvertBitmap(Bitmap bmp1, Color foreColor, Color backColor)
        {
            // The 1bpp copy keeps the source's pixel size and resolution.
            int OriginalWidth = bmp1.Width;
            int OriginalHeight = bmp1.Height;
            Bitmap bmp2 = new Bitmap(OriginalWidth, OriginalHeight, PixelFormat.Format1bppIndexed);

            bmp2.SetResolution(bmp1.HorizontalResolution, bmp1.VerticalResolution);

            //24bitであることが保障されている。_Size=3である。Widthはビット返還後
            BitmapData src_data = bmp1.LockBits(
                new Rectangle(0, 0, OriginalWidth, OriginalHeight),
                ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
            //Ptr
            IntPtr src_ptr = src_data.Scan0;

            //ビットイメージのロック
            BitmapData dst_data = bmp2.LockBits(
                new Rectangle(0, 0, OriginalWidth, OriginalHeight),
                ImageLockMode.ReadWrite, PixelFormat.Format1bppIndexed);
            IntPtr dst_ptr = dst_data.Scan0;

            // The loop walks rows forward by Stride from Scan0, which needs top-down rows, so a
            // negative stride is rejected with an exception.
            if (src_data.Stride < 0 || dst_data.Stride < 0)
            {
                throw new BarCodeException(BarCodeException.EnumErrorCode.ConvertBitmapStrideError);
            }

            byte* src = (byte*)src_ptr.ToPointer();
            byte* dist = (byte*)(dst_ptr.ToPointer());
            int x, y;
            // Each pixel whose B, G and R bytes all equal foreColor gets its bit set; any other
            // colour, anti-aliased edges included, gets no bit.
            for (y = 0; y < OriginalHeight; ++y)
            {
                for (x = 0; x < OriginalWidth; ++x)
                {
                    int offset = x * 3;//24bit だから、1ピクセル3バイト。
                    if (foreColor.B == src[offset] && foreColor.G == src[offset + 1]
                       && foreColor.R == src[offset + 2])
                    {
                        // Pixel x lives in byte x / 8, most significant bit first; for x = 10 that
                        // is byte 1 with mask 0x80 >> 2 = 0x20.
                        byte* d = (dist + x / 8);
                        *d = (byte)((*d) + (byte)(0x80 >> (x % 8)));//線が描けている場合はビットを立てる。
                    }
                }
                // Each pointer advances by its own bitmap's Stride, since rows are padded and the
                // two formats differ in row length.
                src += src_data.Stride;//次の行へ
                dist += dst_data.Stride;//次の行へ
            }

            bmp1.UnlockBits(src_data);
            bmp2.UnlockBits(dst_data);

            // Palette returns a copy, so the edited palette has to be assigned back for the two
            // entries to take effect.
            ColorPalette pal = bmp2.Palette;//パレットの宣言

            pal.Entries[0] = backColor;//背景色（ピクセルフォーマットが0）
            pal.Entries[1] = foreColor;//色変化が存在するなら、指定色で Indexed(ピクセルフォーマットが１)

            bmp2.Palette = pal;//パレット設定
            return bmp2;//戻り値（Bitmap）
        }

        /// <summary>
        /// バーを描画をします。
        /// </summary>
        /// <param name="x1">左辺</param>
        /// <param name="y1">上辺</param>
        /// <param name="x2">右辺</param>
        /// <param name="y2">下辺</param>
        protected void DrawBar(Int32 x1, Int32 y1, Int32 x2, Int32 y2)
        {
            // Swapping lets callers pass the right edge first; y is not swapped, so callers pass
            // y1 as the top edge.
            if (x2 < x1)
            {
                int work = x1;
                x1 = x2;
                x2 = work;
            }
            // From here x2 and y2 hold width and height, e.g. (10, 0, 4, 100) becomes x1 = 4,
            // width 6, height 100.
            x2 -= x1;
            y2 -= y1;

            //バーの描画高さと幅の選択

            //w-start ０ 以下にならないようにガード
            if (DpiX != -1)
            {
                // The adjustments apply only in pixel mode and are clamped to at least one pixel,
                // so a BarAdjustX of -10 on a 6-pixel bar still draws 1 pixel.
                if (BarAdjustX != 0)
                {
                    x2 += BarAdjustX;
                    if (x2 < 1)
                    {
                        x2 = 1;
                    }
                }
                if (BarAdjustY != 0)
                {
                    y2 += BarAdjustY;
                    if (y2 < 1)
                    {
                        y2 = 1;
                    }
                }
                m_Graphics.FillRectangle(m_BarBrush, new Rectangle(x1, y1, x2, y2));
            }
            else
            {
                // With PageUnit in millimetres, thousandths are divided by 1000, e.g. x1 = 4000
                // draws at 4 mm; BarAdjustX and BarAdjustY are not applied here.
                m_Graphics.FillRectangle(m_BarBrush, new RectangleF(
                    (float)x1 / 1000, (float)y1 / 1000, (float)x2 / 1000, (float)y2 / 1000));
            }
            //w-end
        }

        /// <summary>
        /// 文字の描画をします。
        /// </summary>
        /// <param name="ch">描画する文字</param>
        /// <param name="x">描画するX座標（0.001の単位)</param>
        /// <param name="y">描画するY座標（0.001の単位)</param>
        /// <param name="spc">描画する文字の左のスペース</param>
        /// <param name="font">描画するフォント</param>
        /// <param name="pos">描画する位置</param>
        protected void DrawCharCenter(int x, int y, int spc, Char ch, Font font, MessagePos pos)
        {
            using Graphics g = Graphics.FromHwnd(IntPtr.Zero);
            //w-start Javaの浮動小数計算処理で、機種によって計算途中に誤差が出るため
            //    ドキュメント入れ替えのときに計算互換をとるようにします。
            SizeF size = g.MeasureString(
                "X" + ch.ToString(CultureInfo.CurrentCulture), font);
            // Measuring "X" plus the character and subtracting the width of "X" removes the
            // padding MeasureString adds, leaving the character's own width.
            size.Width = size.Width - g.MeasureString("X", font).Width;
            if (DpiX == -1)
            {
                // In millimetre mode the screen pixel width becomes thousandths of a millimetre at
                // m_Graphics.DpiX, e.g. 10 px at 96 dpi is 10 * 25400 / 96 = 2645.
                size.Width = (int)(size.Width * 25400 / m_Graphics.DpiX);
            }

            if (pos == MessagePos.Center)
            {
                // Centers the character over seven modules, then shifts left by spc; with
                // ModuleSize 330 and a 2000-wide character, x moves by (2310 - 2000) / 2 = 155
                // before spc is taken off.
                x = (int)(x + ((ModuleSize * 7 - size.Width) / 2)) - spc;
            }
            if (pos == MessagePos.Right)
            {
                // Right places the character seven modules plus spc to the left of x; any other
                // pos leaves x unchanged.
                x = x - ModuleSize * 7 - spc;
            }
            if (DpiX != -1)
                m_Graphics.DrawString(ch.ToString(CultureInfo.CurrentCulture), font, m_BarBrush, x, y);
            else
                m_Graphics.DrawString(ch.ToString(CultureInfo.CurrentCulture), font, m_BarBrush, x / 1000f, y / 1000f);
            //w-end
        }

        /// <summary>
        /// 表示メッセージを描画する。
        /// </summary>
        /// <param name="xpos">描画するX座標（0.001の単位)</param>
        /// <param name="ypos">描画するY座標（0.001の単位)</param>
        /// <param name="width">メッセージ表示幅</param>
        /// <param name="msg">メッセージ表示文</param>
        /// <param name="mpos">位置</param>
        protected void DrawMessage(int xpos, int ypos, int width, string msg, MessagePos mpos)
        {
            // Carriage returns are dropped and each line split on line feed is drawn in turn, one
            // line height below the last.
            string msgEx = msg.Replace("\r", "");
            string[] vals = msgEx.Split('\n');
            foreach (string val in vals)
            {
                Size size;
                size = GetFontSize(val);
                int xstart = xpos;
                // Center and Right offset each line within width by that line's own measured
                // width; other positions keep xpos.
                if (mpos == MessagePos.Center) xstart = xstart + (width - size.Width) / 2;
                if (mpos == MessagePos.Right) xstart = xstart + width - size.Width;
                if (mpos == MessagePos.Even)
                {   //位置文字均等
                    using Graphics g = Graphics.FromHwnd(IntPtr.Zero);
                    int chrcnt = val.Length, spc;
                    // The free width is shared as one gap per character and the line starts half a
                    // gap in; e.g. width 10000, text 6000 wide, 4 characters gives spc 1000 and a
                    // start 500 to the right. An empty line divides by 1 and draws nothing.
                    spc = (width - size.Width) / ((chrcnt == 0) ? 1 : chrcnt);//0割されないようにする
                    xstart = xstart + spc / 2;
                    for (int cnt = 0; cnt < chrcnt; cnt++)
                    {
                        //w-start Javaの浮動小数計算処理で、機種によって計算途中に誤差が出るため
                        //    ドキュメント入れ替えのときに計算互換をとるようにします。
                        SizeF charsize = g.MeasureString(
                            "X" + val[cnt].ToString(CultureInfo.CurrentCulture), MessageFont);
                        charsize.Width = charsize.Width - g.MeasureString("X", MessageFont).Width;
                        if (DpiX != -1)
                        {
                            m_Graphics.DrawString(val[cnt].ToString(CultureInfo.CurrentCulture),
                                MessageFont, m_BarBrush, xstart, ypos);
                        }
                        else
                        {
                            // In millimetre mode the character advance is converted from pixels to
                            // thousandths of a millimetre to match xstart; in pixel mode it stays
                            // in pixels.
                            charsize.Width = (int)(charsize.Width * 25400 / m_Graphics.DpiX);
                            m_Graphics.DrawString(val[cnt].ToString(CultureInfo.CurrentCulture),
                                MessageFont, m_BarBrush, xstart / 1000f, ypos / 1000f);
                        }
                        //w-end
                        xstart = xstart + spc + (int)charsize.Width;//w-start
                    }
                }
                else
                {   //左詰め
                    if (DpiX != -1)
                    {
                        m_Graphics.DrawString(val, MessageFont, m_BarBrush, xstart, ypos);
                    }
                    else
                    {
                        m_Graphics.DrawString(val, MessageFont, m_BarBrush, xstart / 1000f, ypos / 1000f);
                    }
                }
                // Lines stack by the height GetFontSize measured for each line, in the same units
                // as ypos.
                ypos = ypos + size.Height;
            }
        }
        /// <summary>
        /// 表示メッセージを描画する。
        /// </summary>
        /// <param name="xpos">X座標</param>
        /// <param name="ypos">Y座標</param>
        /// <param name="mpos">位置</param>
        protected void DrawMessage(int xpos, int ypos, MessagePos mpos)
        {
            // Draws the text held in m_Message across the width held in m_DataWidth.
            DrawMessage(xpos, ypos, m_DataWidth, m_Message, mpos);
        }

        #endregion

        #region 内部メソッド
        
        /// <summary>
        /// イメージを描画
        /// </summary>
        /// <param name="flgTransform">転送を行うかどうか</param>
        internal void DrawImage(bool flgTransform)
        {
            // m_DrawSize starts equal to m_RealSize, the size from the last AdjustSize.
            m_DrawSize = m_RealSize;
            //準備処理
            if (m_DrawSize.Width < m_RealSize.Width) m_DrawSize.Width = m_RealSize.Width;
            if (m_DrawSize.Height < m_RealSize.Height) m_DrawSize.Height = m_RealSize.Height;

            //バーの描画用ブラシを準備
            m_BarBrush = new SolidBrush(ForeColor);

            //単位の設定
            if (DpiX != -1)
            {
                // The pixel page unit matches the integer pixel coordinates used when DpiX is set;
                // otherwise coordinates are millimetres, reached by dividing thousandths by 1000.
                m_Graphics.PageUnit = GraphicsUnit.Pixel;
            }
            else
            {
                m_Graphics.PageUnit = GraphicsUnit.Millimeter;
            }
            
            m_Graphics.ResetTransform();
            switch (Rotate)
            {
                case Rotate.Rotate90:
                    m_Graphics.ResetTransform();
                    if (flgTransform)
                    {
                        // After RotateTransform(90) and this translation, a point (x, y) is drawn
                        // at (m_AllSize.Height - y, x).
                        m_Graphics.TranslateTransform(m_AllSize.Height, 0);
                    }
                    m_Graphics.RotateTransform(90);
                    break;
                case Rotate.Rotate180:
                    m_Graphics.ResetTransform();
                    if (flgTransform)
                    {
                        // A point (x, y) is drawn at (m_AllSize.Width - x, m_AllSize.Height - y),
                        // turning the image in place.
                        m_Graphics.TranslateTransform(m_AllSize.Width, m_AllSize.Height);
                    }
                    m_Graphics.RotateTransform(180);
                    break;
                case Rotate.Rotate270:
                    m_Graphics.ResetTransform();
                    if (flgTransform)
                    {
                        // Rotating by 270 maps (x, y) to (y, -x), and the translation moves it to
                        // (y, m_AllSize.Width - x).
                        m_Graphics.TranslateTransform(0, m_AllSize.Width);
                    }
                    m_Graphics.RotateTransform(270);
                    break;
            }
            //背景色を描画
            using SolidBrush backBrush = new SolidBrush(BackColor);
            // The background covers the whole m_AllSize area, extra licence height included,
            // before OnDrawImage draws bars over it.
            if (DpiX != -1)
            {
                m_Graphics.FillRectangle(backBrush, new Rectangle(0, 0, m_AllSize.Width, m_AllSize.Height));
            }
            else
            {
                m_Graphics.FillRectangle(backBrush, new RectangleF(0, 0, (float)m_AllSize.Width / 1000, (float)m_AllSize.Height / 1000));
            }
  
            //継承先の処理を実行
            OnDrawImage();
            // The bar brush serves this draw only.
            m_BarBrush.Dispose();
        }
        #endregion

        #region 単位変換
        /// <summary>
        /// dpi -> ミリメートル変換(ミリメトリック変換)
        /// </summary>
        /// <param name="val"></param>
        /// <param name="dpi">ミリメトリック変換用のdot per inch</param>
        /// <returns>変換された値</returns>
        protected int DpiToLog(int val, int dpi)
        {
            // Converts thousandths of a millimetre to dots at dpi, rounding half up in integer
            // math: 4000 at 300 dpi is 12000000 / 25400 = 472 tenths, plus 5 is 477, divided by 10
            // gives 47.
            return ((val * 10 * dpi / 25400) + 5) / 10;
        }

        /// <summary>
        /// ピクセル変換
        /// </summary>
        protected void DpiConv()
        {
            //幅と高さ
            if (ClipSize.Width != -1)
            {
                // Converts fields in place from thousandths of a millimetre to pixels, width at
                // DpiX and height at DpiY, and leaves -1 (unset) alone; a second call would scale
                // values that are already in pixels.
                ClipSize.Width = DpiToLog(ClipSize.Width, DpiX);
                ClipSize.Height = DpiToLog(ClipSize.Height, DpiY);
            }
            //モジュールサイズ
            if (ModuleSize != -1)
            {
                // A module under half a pixel rounds to 0 in DpiToLog, so it is raised to 1 pixel.
                ModuleSize = DpiToLog(ModuleSize, DpiX);
                if (ModuleSize < 1) ModuleSize = 1;			//１０＊１０でCorelwww側で落ちて、プリントできないため
            }
            //ロングモジュールサイズ
            if (LongModuleSize != -1)
            {
                LongModuleSize = DpiToLog(LongModuleSize, DpiX);
            }
            //最低の高さ
            if (MinHeight != -1)
            {
                MinHeight = DpiToLog(MinHeight, DpiX);
                if (MinHeight < 1) MinHeight = 1;			//１０＊１０でCorelwww側で落ちて、プリントできないため
            }
            //クワイヤットゾーン
            if (LeftQuiet != -1)
            {
                // Whether LeftQuiet is set decides whether both quiet zones are converted.
                LeftQuiet = DpiToLog(LeftQuiet, DpiX);
                RightQuiet = DpiToLog(RightQuiet, DpiX);
            }
        }
        #endregion

        #region 内部処理

        /// <summary>
        /// バーの太さを変更する
        /// </summary>
        /// <param name="val">変更する数値（バーの太さ・幅）</param>
        /// <returns>変換された数値</returns>
        protected int CalcBarRatio(int val)
        {
            // At 100 percent the value is returned as is; otherwise it is scaled with integer
            // division, e.g. 3 at 80 percent gives 240 / 100 = 2, and a result of 0 is raised to
            // 1.
            if (BarRatio != 100)
            {
                val = val * BarRatio / 100;
                if (val == 0) val = 1;
            }
            return val;
        }

        #region バーコード描画データサイズを求める

        /// <summary>
        /// 表示メッセージの幅を確認します。
        /// </summary>
        protected void CheckWidth()
        {
            // Nothing is measured when the message is hidden.
            if (!Message)
            {
                return;
            }
            GetFontSize();
        }

        /// <summary>
        /// 表示文字（文字列）のサイズを表すSizeオブジェクトを返します。
        /// </summary>
        /// <param name="val">サイズを知りたい文字列</param>
        /// <returns>文字列のサイズを表すオブジェクト</returns>
        protected Size GetFontSize(string val)
        {
            using Graphics g = Graphics.FromHwnd(IntPtr.Zero);
            Size size = new Size(0, 0);

            string val2 = val.Replace("\r", "");

            string[] vals = val2.Split('\n');
            foreach (string val1 in vals)
            {
                SizeF size2;
                //w-start    Javaの浮動小数計算処理で、機種によって計算途中に誤差が出るため
                //    ドキュメント入れ替えのときに計算互換をとるようにします。
                size2 = g.MeasureString("X" + val1, MessageFont);
                size2.Width = size2.Width - g.MeasureString("X", MessageFont).Width;
                //w-end
                if (size.Width < (int)size2.Width) size.Width = (int)size2.Width;
                size.Height += (int)size2.Height;
            }

            //DPIから変換
            if (DpiX == -1)
            {
                // In millimetre mode pixels become thousandths of a millimetre at the screen DPI,
                // so 96 px at 96 dpi gives 25400; in pixel mode screen pixels are returned as
                // measured.
                size.Width = (int)(size.Width * 25400 / g.DpiX);
                size.Height = (int)(size.Height * 25400 / g.DpiY);
            }
            return size;
        }

        /// <summary>
        /// 表示文字（m_Message）のサイズを表すSizeオブジェクトを返します。
        /// </summary>
        /// <returns>サイズを表すオブジェクト</returns>
        protected Size GetFontSize()
        {
            return GetFontSize(m_Message);
        }

        /// <summary>
        /// 文字列左側の空白幅を計算して返します。
        /// </summary>
        /// <returns>文字列左側の空白幅</returns>
        protected int GetLeftSpace()
        {
            using Graphics g = Graphics.FromHwnd(IntPtr.Zero);
            // Since each measured string carries the same padding, twice the width of "X" minus
            // the width of "XX" leaves one padding, and the result is half of it; e.g. 10 and 16
            // give (20 - 16) / 2 = 2.
            SizeF size = g.MeasureString("X", MessageFont);
            //w-start    Javaの浮動小数計算処理で、機種によって計算途中に誤差が出るため
            //ドキュメント入れ替えのときに計算互換をとるようにします。
            int left = (int)((size.Width * 2) - g.MeasureString("XX", MessageFont).Width) / 2;
            //w-end
            if (DpiX == -1) left = (int)(left * 25400 / m_Graphics.DpiX);
            return left;
        }
        #endregion
        #endregion

        #region パラメータ変換

        /// <summary>
        /// 値から単位を取り出して、規定の単位に変換します
        /// </summary>
        /// <param name="val">設定値</param>
        /// <param name="unit">単位が含まれない場合デフォルトの単位</param>
        /// <returns>単位が規定値になった値</returns>
        public static string CorrectParam(string val, Unit unit)
        {
            // Null or empty input gives an empty string instead of an error.
            if (val == null || val.Length == 0)
            {
                return "";
            }
            string val1 = "";
            string unit1 = "";

            Match mat = null;
            lock (regCorrectParamSync)
            {
                // Matching runs on a lowercased copy, so "12.5 MM" matches with val "12.5 " and
                // unit "mm"; the match may sit anywhere in the text.
                mat = regCorrectParam.Match(val.ToLower(CultureInfo.CurrentCulture));
            }
            if (mat.Success == false)
            {
                // Without a recognized unit the whole text is taken as the number, and the default
                // unit is appended below.
                val1 = val;
            }
            else
            {
                val1 = mat.Groups["val"].Value;
                unit1 = mat.Groups["unit"].Value;
            }

            if (val1.Length != 0)
            {
                try
                {
                    // Double.Parse accepts the trailing spaces the val group may capture; a
                    // negative or unparsable number empties val1 and ends in ValueError, otherwise
                    // the number is rewritten in the current culture, so "12.50" becomes "12.5".
                    double ret = Double.Parse(val1, CultureInfo.CurrentCulture);
                    if (ret < 0)
                    {
                        val1 = "";
                    }
                    else
                    {
                        val1 = ret.ToString(CultureInfo.CurrentCulture);
                    }
                }
                catch (Exception)
                {
                    val1 = "";
                }
            }
            if (val1.Length == 0)
            {
                throw new BarCodeException(BarCodeException.EnumErrorCode.ValueError);
            }

            if (unit1.Length == 0)
            {
                // The Unit value minus one picks the name from UnitNames, e.g. "5" with the unit
                // whose entry is "inch" returns "5inch".
                unit1 = UnitNames[(int)unit - 1];
            }
            return val1 + unit1;
        }

        /// <summary>
        /// 定められた書式(数値+単位)の文字列をミリメトリックに変換します
        /// </summary>
        /// <param name="val">サイズを指定した文字列</param>
        /// <param name="dpi">ミリメトリック変換用のdot per inch</param>
        /// <returns>ミリメトリックが設定されたpoint</returns>
        public static int ConvertMilliMetric(string val, int dpi)
        {
            // Same pattern as regCorrectParam, built here from the culture current at each call.
            Regex reg = new Regex(@"(?<val>[0-9" + CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator + @"]+ *)(?<unit>("
                                  + string.Join("|", UnitNames) + "))");
            Match mat = reg.Match(val.ToLower(CultureInfo.CurrentCulture));

            double value = -1;
            int iunit = 0;
            // A successful match sets iunit to the 1-based position of the unit in UnitNames;
            // without a match iunit stays 0 and value -1, so the method returns -1.
            if (mat.Success == true)
            {
                value = double.Parse(mat.Groups["val"].Value, CultureInfo.CurrentCulture);
                string unit = mat.Groups["unit"].Value;

                int cnt = 0;
                foreach (string sunit in UnitNames)
                {
                    if (sunit == unit)
                    {
                        iunit = cnt + 1;
                        break;
                    }
                    cnt++;
                }
            }

            if (iunit == 0 || value < 0)
            {
                return -1;
            }

            int ret = 0;
            // iunit is compared with the Unit values to give thousandths of a millimetre: "2 inch"
            // is 2 * 25400 = 50800, and "10 px" with dpi -1 uses 96 dpi, 10 * 25400 / 96 = 2645
            // after truncation.
            switch (iunit)
            {
                case (int)Unit.MilliMetric:     ret = (int)(value * 1000); break;
                case (int)Unit.Inch:            ret = (int)(value * 25400); break;
                case (int)Unit.Point:           ret = (int)(value * 25400 / 72); break;
                case (int)Unit.Twips:           ret = (int)(value * 25400 / 1440); break;
                case (int)Unit.Pixel:           ret = (int)(value * 25400 / (dpi == -1 ? 96 : dpi)); break;
            }
            return ret;
        }

        /// <summary>
        /// ミリメトリック単位を指定単位に変換します
        /// </summary>
        /// <param name="val">ミリメトリック</param>
        /// <param name="unit">単位</param>
        /// <param name="dpi">ミリメトリック変換用のdot per inch</param>
        /// <returns>指定単位のサイズを指定した文字列</returns>
        public static string ConvertUnit(int val, Unit unit, int dpi)
        {
            string ret = "";
            // Reverses ConvertMilliMetric with up to four decimals, pixels as whole numbers, then
            // appends the unit name: 50800 as Inch gives "2inch", and as Pixel with dpi -1 gives
            // 50800 * 96 / 25400 = 192, "192px".
            switch (unit)
            {
                case Unit.MilliMetric:  ret = string.Format(CultureInfo.CurrentCulture, "{0:0.####}", val / 1000.0); break;
                case Unit.Inch:         ret = string.Format(CultureInfo.CurrentCulture, "{0:0.####}", val / 25400.0); break;
                case Unit.Point:        ret = string.Format(CultureInfo.CurrentCulture, "{0:0.####}", val * 72.0 / 25400.0); break;
                case Unit.Twips:        ret = string.Format(CultureInfo.CurrentCulture, "{0:0.####}", val * 1440.0 / 25400.0); break;
                case Unit.Pixel:        ret = string.Format(CultureInfo.CurrentCulture, "{0:0}", val * (dpi == -1 ? 96 : dpi) / 25400.0); break;
            }
            ret = ret + UnitNames[(int)unit - 1];
            return ret;
        }
        #endregion
    }
}
