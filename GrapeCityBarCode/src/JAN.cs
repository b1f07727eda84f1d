using System;
using System.Drawing;

namespace GrapeCity.BarCode
{
	/// <summary>
	/// EAN 系バーコードクラス の 基底クラス
	/// </summary>
	internal class EAN : BarCodeBase
	{
		/// <summary>
		/// コードの長さ
		/// </summary>
		protected int m_Length;		

		/// <summary>
		/// データ部の桁数
		/// </summary>
		protected int m_Param1;		

		// JAN8 JAN13 UPC_A EAN8 EAN13

		/// <summary>
		/// 左側のデフォルト値の余白
		/// </summary>
		protected int m_DefaultLeftQuiet;
 
		/// <summary>
		/// コードをバーコード用の配列に変換を行います
		/// </summary>
		protected override void OnCodeConv() 
		{
			// チェックジジット処理も行われていなければならない
			base.OnCodeConv();

			if (m_Symbol.Length > ( m_Length - (CheckDigit ? 1 : 0)))
				throw new BarCodeException(BarCodeException.EnumErrorCode.TooBigValue);

			bl = new byte[m_Length];

			int src_pos;
			int code_pos;
			int sum = 0;				// チェックデジットのサムデータ

			code_pos = m_Symbol.Length - 1; 
			src_pos = bl.Length - 1 - (CheckDigit ? 1 : 0);

			// 最後の一桁はチェックデジット
			int digit_pos;			// 右からの桁数
			byte field;
			for (digit_pos = 1; code_pos >= 0; code_pos--, src_pos--, digit_pos++)
			{
				field = m_Symbol[code_pos];
				if( field < (byte)'0' || field > (byte)'9')
					throw new BarCodeException(BarCodeException.EnumErrorCode.BadValue);

				bl[src_pos] = (byte)(field - (byte)'0'); 	// 数値にして入れる
				sum += bl[src_pos] * (digit_pos % 2 != 0 ? 3 : 1);

				if ( digit_pos == m_Length - (CheckDigit ? 1 : 0) ) 
					break;
			}

			// バーコードが最後につけるチェックデジット
			// チェックデジットを計算する...
			if (CheckDigit) 
			{
				int linear_final;

				linear_final = sum % 10;

				if( linear_final != 0 )
					linear_final = 10 - linear_final;

				bl[m_Length-1] = (byte)linear_final;
			}

			if ( MessageVal != "" ) 
			{
				m_Message = MessageVal;
			} else 
			{
				int m_len = bl.Length;

				m_Message="";
				for(src_pos = 0; src_pos < m_len; src_pos++)
					m_Message += (char)(bl[src_pos] + (byte)'0');
			}
		}

		/// <summary>
		/// フォームサイズを計算する 
		/// </summary>
		/// <returns>バーコードが描かれる Form(画像)の推奨サイズ</returns>
		protected override Size OnAdjustSize()
		{
			Size value = new Size(0, 0);

			// コードにあわせた指定がなければ, 推奨のサイズを設定する
			_ = bl;

			int co;
			int md;

			// 幅の計算
			co = 110 + 70 * m_Param1;

			// 余白計算
			if (LeftQuiet == -1)
				co += m_DefaultLeftQuiet * 10 + 70;		// (LeftQuiet + RightQuiet)

			if (ModuleSize == -1)
				ModuleSize = (ClipSize.Width == -1 ? 330 : 264);

			// DPI
			if (DpiX != -1)
				DpiConv();

			int per_cm = ClipSize.Width;
			if (LeftQuiet != -1)
				per_cm -= (LeftQuiet + RightQuiet);			// フォーム幅 - 左右余白
			if(per_cm < 0) per_cm = 0;

			// バーの幅指定がある場合の計算（左右余白は設定されているものとして計算する）
			md = (ClipSize.Width == -1 ? ModuleSize : (per_cm * 10) / co); // 余白計算
			if( md < ModuleSize ) md = ModuleSize;

			ModuleSize = md;

			// 左右余白
			if(LeftQuiet == -1)
			{
				LeftQuiet = ModuleSize * m_DefaultLeftQuiet;
				RightQuiet = ModuleSize * 7;
			}

			// 文字を描くフォントの作成
			if(MessageFont == null)
			{
				if(DpiX == -1)						// 文字のサイズを修正する
					MessageFont = new Font("MS UI GOTHIC", (float)ModuleSize * 10 / 1000, GraphicsUnit.Millimeter);
				else 
					MessageFont = new Font("MS UI GOTHIC", (float)ModuleSize * 10, GraphicsUnit.Pixel);
			} 

			// 横幅
			m_DataWidth = 11* ModuleSize 
				          + 7 * m_Param1 * ModuleSize;		// バーコードの中身(左右余白なし)の幅
			value.Width = m_DataWidth + LeftQuiet + RightQuiet;  

			// 縦の推奨
			m_yModule = ModuleSize;
			if (DpiX != -1) m_yModule = m_yModule * DpiY / DpiX;
			if (m_yModule < 1) m_yModule = 1;


			if(MinHeight == -1)
			{
				// ModuleSize が 0.264mm としたときの倍率

				int temp_mod = ModuleSize;

				if(DpiX != -1) temp_mod = 25400 * temp_mod / DpiX + 1;	// DPI ベースの時の　モジュールのサイズ

				MinHeight = 8000 * temp_mod / 264;

				// DPI
				if(DpiX != -1) 
				{
					MinHeight = MinHeight * DpiY / 25400;
				}
			}

			value.Height = 0;
			if (value.Height < MinHeight)
				value.Height = MinHeight;

			// メッセージの高さを加える
			if ( Message ) 
			{
				CheckWidth();
		
				value.Height += GetFontSize().Height + m_yModule;
			} 

			if (ClipSize.Width != -1 && value.Height < ClipSize.Height)
				value.Height = ClipSize.Height;

			return value;
		}

		/// <summary>
		/// CODEMAP 構造体
		/// EAN 系のコードパターンデータ
		/// </summary>
		protected struct CODEMAP
		{
			/// <summary>
			/// データ
			/// </summary>
			public byte[] Maps;

			/// <summary>
			/// 左側のデータ (0: 奇数パリティ, 1: 偶数パリティ)
			/// </summary>
			public static CODEMAP[][] Left;

			/// <summary>
			/// 右側のデータ
			/// </summary>
			public static CODEMAP[] Right;
			
			/// <summary>
			/// 構造体
			/// バー = 1, スペース = 0 
			/// </summary>
			public CODEMAP(byte b1, byte b2, byte b3, byte b4, byte b5, byte b6, byte b7)
			{
				Maps = new byte[7];
		
				Maps[0] = b1;
				Maps[1] = b2;
				Maps[2] = b3;
				Maps[3] = b4;
				Maps[4] = b5;
				Maps[5] = b6;
				Maps[6] = b7;
			}

			/// <summary>
			/// 左側のコードデータ
			///     EAN-8  : Left(n=0)
			///     EAN-13 : Left(n=0) or Left(n=1)
			/// </summary>
			static CODEMAP [][] subLeft = {
				// 奇数パリティ
				new CODEMAP[] {
								  new CODEMAP( 0,0,0,1,1,0,1 ),
								  new CODEMAP( 0,0,1,1,0,0,1 ),
								  new CODEMAP( 0,0,1,0,0,1,1 ),
								  new CODEMAP( 0,1,1,1,1,0,1 ),
								  new CODEMAP( 0,1,0,0,0,1,1 ),
								  new CODEMAP( 0,1,1,0,0,0,1 ),
								  new CODEMAP( 0,1,0,1,1,1,1 ),
								  new CODEMAP( 0,1,1,1,0,1,1 ),
								  new CODEMAP( 0,1,1,0,1,1,1 ),
								  new CODEMAP( 0,0,0,1,0,1,1 )
							  },

				// 偶数パリティ
				new CODEMAP[] {
								  new CODEMAP( 0,1,0,0,1,1,1 ),
								  new CODEMAP( 0,1,1,0,0,1,1 ),
								  new CODEMAP( 0,0,1,1,0,1,1 ),
								  new CODEMAP( 0,1,0,0,0,0,1 ),
								  new CODEMAP( 0,0,1,1,1,0,1 ),
								  new CODEMAP( 0,1,1,1,0,0,1 ),
								  new CODEMAP( 0,0,0,0,1,0,1 ),
								  new CODEMAP( 0,0,1,0,0,0,1 ),
								  new CODEMAP( 0,0,0,1,0,0,1 ),
								  new CODEMAP( 0,0,1,0,1,1,1 )
							  }
			};

			/// <summary>
			/// 右側のコードデータ
			/// </summary>
			static CODEMAP [] subRight = {
											 new CODEMAP( 1,1,1,0,0,1,0 ),
											 new CODEMAP( 1,1,0,0,1,1,0 ),
											 new CODEMAP( 1,1,0,1,1,0,0 ),
											 new CODEMAP( 1,0,0,0,0,1,0 ),
											 new CODEMAP( 1,0,1,1,1,0,0 ),
											 new CODEMAP( 1,0,0,1,1,1,0 ),
											 new CODEMAP( 1,0,1,0,0,0,0 ),
											 new CODEMAP( 1,0,0,0,1,0,0 ),
											 new CODEMAP( 1,0,0,1,0,0,0 ),
											 new CODEMAP( 1,1,1,0,1,0,0 )
										 };
			static CODEMAP() 
			{
				Left = subLeft;
				Right = subRight;
			}
		}

		protected struct PARITY
		{
			public byte[] Maps;
			
			/// <summary>
			/// 構造体
			/// 奇数パリティ = 0, 偶数パリティ = 1 
			/// </summary>
			public PARITY(byte b1, byte b2, byte b3, byte b4, byte b5, byte b6)
			{
				Maps = new byte[6];

				Maps[0] = b1;
				Maps[1] = b2;
				Maps[2] = b3;
				Maps[3] = b4;
				Maps[4] = b5;
				Maps[5] = b6;
			}
			
			/// <summary>
			/// EAN-13 の先頭桁によるパリティの組み合わせ
			/// </summary>
			public static PARITY [] Datas = new PARITY[] {
											  new PARITY( 0,0,0,0,0,0 )
											  , new PARITY( 0,0,1,0,1,1 )
											  , new PARITY( 0,0,1,1,0,1 )
											  , new PARITY( 0,0,1,1,1,0 )
											  , new PARITY( 0,1,0,0,1,1 )
											  , new PARITY( 0,1,1,0,0,1 )
											  , new PARITY( 0,1,1,1,0,0 )
											  , new PARITY( 0,1,0,1,0,1 )
											  , new PARITY( 0,1,0,1,1,0 )
											  , new PARITY( 0,1,1,0,1,0 )
										  };
		}

	}

	/// <summary>
	///  EAN8 バーコードクラス (JAN8)
	/// </summary>
	internal class EAN8 : EAN
	{
		public EAN8()
		{
			m_Length			= 8;
			m_Param1			= 8;

			//　予備データ
			m_DefaultLeftQuiet  = 7;
		}

		/// <summary>
		/// バーコードを描く
		/// </summary>
		protected override void OnDrawImage()
		{
			int DrawHeight = m_DrawSize.Height;
			_ = bl;

			// 外側のオフセット
			int x;

			int i;
			int j;
			int n = 0;	// コード配列の現在地
			int msg_pos;	// メッセージ配列の現在地
			bool bChar = false;	// バーを縦に伸ばすかどうか

			// メッセージを描く
			if ( Message ) 
			{
				DrawHeight -= (GetFontSize().Height + m_yModule);

				// メッセージまたは位置の指定があれば通常の描画
				if (MessageVal != "" || MessagePos != ValueType.MessagePos.NoSet)
				{
					// SetMessageによるデータならば、普通に描画
					DrawMessage(LeftQuiet, DrawHeight, MessagePos);
				} 
				else 
				{
					// 左右 4 桁ずつ描く
					msg_pos = 0;			// メッセージ配列の現在地

					int MessageY = DrawHeight + ModuleSize;  // 1mm += 1-X

					bChar = true;	// ちょっとでこぼこさせるのでバー・コードを長めに描く

					int leftSpace = GetLeftSpace();

					// 左 (コード数4つで 1セット)
					for (x = LeftQuiet + 3 * ModuleSize, i = 0; i < 4; i++, msg_pos++)
					{
						DrawCharCenter(x, MessageY, leftSpace, m_Message[msg_pos], MessageFont, ValueType.MessagePos.Center);
						x += ModuleSize * 7;
					}

					x += ModuleSize * 5;		// 中央 5モジュール

					// 右
					for (i = 0; i < 4; i++, msg_pos++)
					{
						DrawCharCenter(x, MessageY, leftSpace, m_Message[msg_pos], MessageFont, ValueType.MessagePos.Center);
						x += ModuleSize * 7;
					}
				}
			}

			int BarHeight = DrawHeight;

			// 文字が存在しているのでコードを伸ばして表記
			if (bChar) 
				BarHeight += GetFontSize().Height / 2;

			// 描画
			x = LeftQuiet;

			// バーコードの開始位置にStart/End(Gard Pattern) を描く(南側を伸ばして描く)
			DrawBar(x, 0, x + CalcBarRatio(ModuleSize), BarHeight);
			x += 2*ModuleSize;
			DrawBar(x, 0, x + CalcBarRatio(ModuleSize), BarHeight);

			// 左側のデータ
			x += ModuleSize;

			for (i = 0; i < 4; i++) 
			{
				CODEMAP cm = CODEMAP.Left[0][bl[n]];
				for (j = 0; j < 7; j++) 
				{
					if (cm.Maps[j] == 1) 
						DrawBar(x, 0, x + CalcBarRatio(ModuleSize), DrawHeight);
					x += ModuleSize;
				} 
				n++;
			}

			// CENTERバー
			x += ModuleSize;
			DrawBar(x, 0, x + CalcBarRatio(ModuleSize), BarHeight);
			x += ModuleSize*2;
			DrawBar(x, 0, x + CalcBarRatio(ModuleSize), BarHeight);

			// 右側のデータ
			x += 2 * ModuleSize;

			for (i = 0; i < 4; i++) 
			{
				CODEMAP cm = CODEMAP.Right[bl[n]];

				for (j = 0; j < 7; j++) 
				{
					if (cm.Maps[j] == 1) 
						DrawBar(x, 0, x + CalcBarRatio(ModuleSize), DrawHeight);
					x += ModuleSize;
				}
				n++;
			}

			DrawBar(x, 0, x + CalcBarRatio(ModuleSize), BarHeight);
			x += ModuleSize*2;
			DrawBar(x, 0, x + CalcBarRatio(ModuleSize), BarHeight);
		}
	}

	/// <summary>
	/// EAN13 JAN13 バーコードクラス 
	/// </summary>
	internal class EAN13 : EAN
	{
		public EAN13()
		{
			m_Length			= 13;
			m_Param1			= 12;

			//　予備データ
			m_DefaultLeftQuiet  = 11;
		}

		/// <summary>
		/// バーコードを描く
		/// </summary>
		protected override void OnDrawImage()
		{
			int DrawHeight = m_DrawSize.Height;
			_ = bl;

			// 外側のオフセット
			int x;

			int i;
			int j;
			int n = 0;	// コード配列の現在地
			int msg_pos;	// メッセージ配列の現在地
			bool bChar = false;	// バーを縦に伸ばすかどうか

			// メッセージを描く
			if ( Message ) 
			{
				DrawHeight -= (GetFontSize().Height + m_yModule);

				// メッセージまたは位置の指定があれば通常の描画
				if (MessageVal != "" || MessagePos != ValueType.MessagePos.NoSet)
				{
					// SetMessageによるデータならば、普通に描画
					DrawMessage(LeftQuiet, DrawHeight, MessagePos);
				} 
				else 
				{
					msg_pos = 0;			// メッセージ配列の現在地

					int MessageY = DrawHeight + ModuleSize;  

					bChar = true;	// ちょっとでこぼこさせるのでバー・コードを長めに描く

					x = GetLeftSpace();

					// 先頭の 1 桁は左余白に描く
					DrawCharCenter(LeftQuiet, MessageY, x, m_Message[msg_pos], MessageFont, ValueType.MessagePos.Right);
					msg_pos++;

					int leftSpace = x;

					// 左 6 桁
					for (x = LeftQuiet + (ModuleSize * 3), i = 0; i < 6; i++, msg_pos++)
					{
						DrawCharCenter(x, MessageY, leftSpace, m_Message[msg_pos], MessageFont, ValueType.MessagePos.Center);
						x += ModuleSize * 7;
					}

					x += ModuleSize * 5;		// 中央 5モジュール

					// 右
					for (i = 0; i < 6; i++, msg_pos++)
					{
						DrawCharCenter(x, MessageY, leftSpace, m_Message[msg_pos], MessageFont, ValueType.MessagePos.Center);
						x += ModuleSize * 7;
					}
				}
			}

			int BarHeight = DrawHeight;

			// 文字が存在しているのでコードを伸ばして表記
			if (bChar) 
				BarHeight += GetFontSize().Height / 2;

			//  EAN13のバー・コードの構成
			PARITY pm = PARITY.Datas[bl[n++]];

			// 描画
			x = LeftQuiet;

			// バーコードの開始位置にStart/End(Gard Pattern) を描く
			DrawBar(x, 0, x + CalcBarRatio(ModuleSize), BarHeight);
			x += 2*ModuleSize;
			DrawBar(x, 0, x + CalcBarRatio(ModuleSize), BarHeight);

			// 左側のデータ
			x += ModuleSize;

			for (i = 0; i < 6; i++) 
			{
				CODEMAP cm = CODEMAP.Left[pm.Maps[i]][bl[n]];
				for (j = 0; j < 7; j++) 
				{
					if (cm.Maps[j] == 1) 
						DrawBar(x, 0, x + CalcBarRatio(ModuleSize), DrawHeight);
					x += ModuleSize;
				} 
				n++;
			}

			// CENTERバー
			x += ModuleSize;
			DrawBar(x, 0, x + CalcBarRatio(ModuleSize), BarHeight);
			x += ModuleSize*2;
			DrawBar(x, 0, x + CalcBarRatio(ModuleSize), BarHeight);

			// 右側のデータ
			x += 2 * ModuleSize;

			for (i = 0; i < 6; i++) 
			{
				CODEMAP cm = CODEMAP.Right[bl[n]];

				for (j = 0; j < 7; j++) 
				{
					if (cm.Maps[j] == 1) 
						DrawBar(x, 0, x + CalcBarRatio(ModuleSize), DrawHeight);
					x += ModuleSize;
				}
				n++;
			}

			// 終了バーコード
			DrawBar(x, 0, x + CalcBarRatio(ModuleSize), BarHeight);
			x += ModuleSize*2;
			DrawBar(x, 0, x + CalcBarRatio(ModuleSize), BarHeight);

		}
	}

	/// <summary>
	/// UPC A バーコードクラス
	/// </summary>
	internal class UPC_A : EAN
	{
		public UPC_A()
		{
			m_Length			= 12;
			m_Param1			= 12;

			//　予備データ
			m_DefaultLeftQuiet  = 7;		
		}

		/// <summary>
		/// バーコードを描く
		/// </summary>
		protected override void OnDrawImage()
		{
			int DrawHeight = m_DrawSize.Height;
			_ = bl;
			
			// 外側のオフセット
			int x;

			int i;
			int j;
			int n = 0;	// コード配列の現在地
			int msg_pos;	// メッセージ配列の現在地
			int d;
			
			bool bChar = false;	// バーを縦に伸ばすかどうか

			// メッセージを描く
			if ( Message ) 
			{
				DrawHeight -= (GetFontSize().Height + m_yModule);

				// メッセージまたは位置の指定があれば通常の描画
				if (MessageVal != "" || MessagePos != ValueType.MessagePos.NoSet)
				{
					// SetMessageによるデータならば、普通に描画
					DrawMessage(LeftQuiet, DrawHeight, MessagePos);
				} 
				else 
				{
					msg_pos = 0;			// メッセージ配列の現在地

					int MessageY = DrawHeight + ModuleSize;  

					bChar = true;	// ちょっとでこぼこさせるのでバー・コードを長めに描く

					x = GetLeftSpace();

					// 先頭の 1 桁は左余白に描く
					DrawCharCenter(LeftQuiet, MessageY, x, m_Message[msg_pos], MessageFont, ValueType.MessagePos.Right);
					msg_pos++;

					int leftSpace = x;

					// 左 5 桁
					for (x = LeftQuiet + (ModuleSize * 10), i = 0; i < 5; i++, msg_pos++) 
					{
						DrawCharCenter(x, MessageY, leftSpace, m_Message[msg_pos], MessageFont, ValueType.MessagePos.Center);
						x += ModuleSize * 7;
					}

					x += ModuleSize * 5;		// 中央 5モジュール

					// 右
					for (i = 0; i < 5; i++, msg_pos++)
					{
						DrawCharCenter(x, MessageY, leftSpace, m_Message[msg_pos], MessageFont, ValueType.MessagePos.Center);
						x += ModuleSize * 7;
					}

					// 最後の 1 桁は右余白に描く
					x += ModuleSize * 10;
					DrawCharCenter(x + ModuleSize, MessageY, leftSpace, m_Message[msg_pos], MessageFont, ValueType.MessagePos.Left);
				}
			}

			int BarHeight = DrawHeight;

			// 文字が存在しているのでコードを伸ばして表記
			if (bChar) 
				BarHeight += GetFontSize().Height / 2;


			// 描画
			x = LeftQuiet;

			// バーコードの開始位置にStart/End(Gard Pattern) を描く
			DrawBar(x, 0, x + CalcBarRatio(ModuleSize), BarHeight);
			x += 2*ModuleSize;
			DrawBar(x, 0, x + CalcBarRatio(ModuleSize), BarHeight);

			// 左側のデータ
			x += ModuleSize;

			for (i = 0; i < 6; i++) 
			{
				CODEMAP cm = CODEMAP.Left[0][bl[n]];

				d = (i == 0 ?  BarHeight : DrawHeight);

				for (j = 0; j < 7; j++) 
				{
					if (cm.Maps[j] == 1) 
						DrawBar(x, 0, x + CalcBarRatio(ModuleSize), d);
					x += ModuleSize;
				} 
				n++;
			}

			// CENTERバー
			x += ModuleSize;
			DrawBar(x, 0, x + CalcBarRatio(ModuleSize), BarHeight);
			x += ModuleSize*2;
			DrawBar(x, 0, x + CalcBarRatio(ModuleSize), BarHeight);

			// 右側のデータ
			x += 2 * ModuleSize;
			
			for (i = 0; i < 6; i++) 
			{
				CODEMAP cm = CODEMAP.Right[bl[n]];

				d = (i == 5 ?  BarHeight : DrawHeight);

				for (j = 0; j < 7; j++) 
				{
					if (cm.Maps[j] == 1) 
						DrawBar(x, 0, x + CalcBarRatio(ModuleSize), d);
					x += ModuleSize;
				}
				n++;
			}

			// 終了バーコード
			DrawBar(x, 0, x + CalcBarRatio(ModuleSize), BarHeight);
			x += ModuleSize*2;
			DrawBar(x, 0, x + CalcBarRatio(ModuleSize), BarHeight);

		}
	}
}
