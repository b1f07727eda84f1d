using System;
using System.Drawing;

namespace GrapeCity.BarCode
{
	/// <summary>
	/// NW7 バーコードクラス
	/// </summary>
	internal class NW7 : BarCodeBase
	{
		/// <summary>
		/// コードをバーコード用の配列に変換を行います
		/// </summary>
		protected override void OnCodeConv() 
		{
			// チェックジジット処理も行われていなければならない
			base.OnCodeConv();

			// 桁数チェック
			if(FixLength != -1)
			{
				// 桁数オーバー
				if ( m_Symbol.Length > FixLength )
					throw new BarCodeException(BarCodeException.EnumErrorCode.TooBigValue);

				// 桁数が足りない場合は 0 を前詰で追加する
				if ( m_Symbol.Length < FixLength)
				{
					byte[] work = new byte[FixLength];

					int i;
					for (i = 0; i < ( FixLength - m_Symbol.Length ); i++)
						work[i] = (byte)'0';
					foreach(byte b in m_Symbol)
						work[i++] = b;

					m_Symbol = work;
				}
			}

			// 文字ごとに変換する
			byte[] conv = new byte[m_Symbol.Length + 2 + (CheckDigit ? 1 : 0) ];	// 最初の S/E 用も追加
			int src_pos;
			int conv_pos;

			int checkdigit_sum;		// チェックデジットのサムデータ
			checkdigit_sum = 0;

			for (conv_pos = src_pos = 0; src_pos < m_Symbol.Length; src_pos++)
			{
				int line;

				// CHARMAP から認識データをサーチする
				for( line=0; CHARMAP.Datas[line].Char !=0 && 
							 CHARMAP.Datas[line].Char != m_Symbol[src_pos]; line++)
					/* ループ */;
				if (CHARMAP.Datas[line].Char == 0) 
					throw new BarCodeException(BarCodeException.EnumErrorCode.BadValue);

				// 先頭がスタートデータでない場合にはスタートデータを追加する
				// ※ 最後の文字をスタートデータにすることも可能
				if (CHARMAP.Datas[line].Val < 16 && src_pos == 0)
				{
					checkdigit_sum += conv[conv_pos++] = 16;
				}
				
				// 文字データ
				checkdigit_sum += conv[conv_pos] = CHARMAP.Datas[line].Val;
				
				// スタートデータが途中に含まれていたら 抜ける
				if ( CHARMAP.Datas[line].Val >= 16 && src_pos != 0 ) 
				{
					conv_pos++;
					break;
				}

				conv_pos++;
			}

			// 最後がスタート文字でなければエンドデータを付加する
			if ( conv[conv_pos-1] < 16 )
			{
				checkdigit_sum += conv[conv_pos++] = 16;
			}
			
			// チェックデジット
			if (CheckDigit) 
			{
				int digit = checkdigit_sum % 16;
				if(digit != 0) 
					digit = 16 - digit;

				conv[conv_pos] = conv[conv_pos-1];
				conv[conv_pos-1] = (byte)digit;
				conv_pos++;
			}

			// バーコード用の実データ作成
			bl = new byte[conv_pos];
			Array.Copy(conv, bl, conv_pos);


			// メッセージ作成
			if ( MessageVal != "" )
			{
				m_Message = MessageVal;
			} 
			else 
			{
				int m_len = bl.Length;

				m_Message="";
				for(src_pos = 0; src_pos < m_len; src_pos++)
				{
					m_Message += (char)CHARMAP.Datas[bl[src_pos]].Char;
				}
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
			int m_len = bl.Length;					// コードの長さ

			int co;
			int md;
			int all;
			int i;
			int j;

			int bar_line = 25;		// 比率ライン(百分率で 2.5 を 25 にしている)

			bool bHeightSize = (MinHeight == -1 ? false : true);
			bool bUserSize = (ModuleSize > 0 && LongModuleSize > 0 ? true : false );

			// 幅、幅広の比率
			if (bUserSize)
				bar_line = LongModuleSize * 10 / ModuleSize;

			// 太い線・細い線の数の計算
			int module_count = 0;
			int space_count = 0;
			for (i = 0; i < m_len; i++)
			{
				CODEMAP cm = CODEMAP.Datas[bl[i]];
				for (j = 0; j < 7; j++)
				{
					if (cm.Maps[j] == 1)
						module_count++;				// 太い
					else
						space_count++;				// 細い
				}
			}
			co = module_count * 10 * bar_line / 10 + space_count * 10 + (m_len - 1) * 10;

			// 余白計算
			if (LeftQuiet == -1)
				co += 200;		// ExternalMargin='2mm'=200

			// 数値指定がない or 推奨サイズ, LongModuleSize
			if(LongModuleSize == -1)
				LongModuleSize = 0;

			// 縦幅推奨サイズ
			if (!bHeightSize)
				MinHeight = 5000;

			if(ModuleSize == -1)
				ModuleSize = (ClipSize.Width == -1 ? 250 : 191);

			// DPI
			if (DpiX != -1)
				DpiConv();

			int per_cm = ClipSize.Width;
			if (LeftQuiet != -1)
				per_cm -= (LeftQuiet + RightQuiet);			// フォーム幅 - 左右余白
			if(per_cm < 0) per_cm = 0;


			// バーの幅指定がある場合の計算（左右余白は設定されているものとして計算する）
			md = (ClipSize.Width == -1 ? ModuleSize : per_cm * 10 / co); 
			if( md < ModuleSize ) md = ModuleSize;


			// 幅の指定がなく、フォーム幅が指定されている場合
			if ( !bUserSize && (ClipSize.Width != -1) )
			{
				all = m_len * 6 * md + (m_len - 1) * md + 20 * md;	// バーコードのサイズ

				// バーコードが現在のフォームの幅より小さい場合は幅を再計算
				if (per_cm > all) 
					all = (ClipSize.Width - all) / (m_len * 3);
				else 
					all = (md * bar_line + 5) / 10; 					// 太い以上を伸ばし

				// 比率が範囲外であれば標準の比率に戻す
				if ( (all * 10 / md) > 30 || (all * 10 / md) < 25 )  // (md * 2.5) 
					all = (md * bar_line + 5) / 10;					// 太い以上を伸ばし
			}
			else 
			{
				all = (md * bar_line + 5) / 10;			// 太い以上を伸ばし
			}

			// 指定された太い線の幅より小さくしない
			if (all < LongModuleSize)
				all = LongModuleSize;


			ModuleSize = md;				// モジュールサイズ 推奨値
			LongModuleSize = all;

			// 左右余白
			if(LeftQuiet == -1 )
				LeftQuiet = RightQuiet = ModuleSize * 10;

			// 文字を描くフォントの作成
			if(MessageFont == null)
			{
				// 文字のサイズを修正する
				if(DpiX == -1)						
					MessageFont = new Font("MS UI GOTHIC", (float)ModuleSize * 12 / 1000, GraphicsUnit.Millimeter);
				else 
					MessageFont = new Font("MS UI GOTHIC", (float)ModuleSize * 12, GraphicsUnit.Pixel);
			} 

			// 横幅
			m_DataWidth = (int)(module_count * LongModuleSize + space_count * ModuleSize + (m_len - 1)  * ModuleSize) ;		// バーコードの中身(左右余白なし)の幅
			value.Width = m_DataWidth + LeftQuiet + RightQuiet;

			// 縦の推奨
			m_yModule = ModuleSize;
			if (DpiX != -1) 
				m_yModule = m_yModule * DpiY / DpiX;
			if (m_yModule < 1) 
				m_yModule = 1;


			value.Height = 0;
			if(!bHeightSize)
				value.Height = (DpiX == -1) ? value.Width * 15 / 100 : (value.Width * DpiY * 15 / 100) / DpiX;	// 幅の 15% を高さとする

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
		/// バーコードを描く
		/// </summary>
		protected override void OnDrawImage()
		{
			int DrawHeight  = m_DrawSize.Height;
			int m_len       = bl.Length;

			// メッセージを描く
			if ( Message ) 
			{
				DrawHeight -= (GetFontSize().Height + m_yModule);
				DrawMessage(LeftQuiet, DrawHeight, (MessagePos == ValueType.MessagePos.NoSet ? ValueType.MessagePos.Center : MessagePos));
			}

			int x = LeftQuiet;

			// 描画
			for (int i = 0; i < m_len; i++)
			{
				CODEMAP cm = CODEMAP.Datas[bl[i]];
		
				for (int j = 0; j < 7; j++)
				{
					int bar = (cm.Maps[j] == 1 ? LongModuleSize : ModuleSize);

					if (j % 2 == 0)		// 偶数はバー 
						DrawBar(x, 0, x + CalcBarRatio(bar), DrawHeight);  
					x += bar;
				}

				// 文字間のスペース
				x += ModuleSize;  
			}
		}

		/// <summary>
		/// NW7に使うコードのパターンデータ
		/// </summary>
		struct CODEMAP
		{
			public byte[] Maps;

			/// <summary>
			/// 構造体
			/// 太い = 1, 細い = 0 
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
			/// NW7 コードデータ
			/// </summary>
			public static CODEMAP[] Datas = new  CODEMAP[] {
					new CODEMAP( 0,0,0,0,0,1,1 ),		// 0
					new CODEMAP( 0,0,0,0,1,1,0 ),		// 1
					new CODEMAP( 0,0,0,1,0,0,1 ),		// 2
					new CODEMAP( 1,1,0,0,0,0,0 ),		// 3
					new CODEMAP( 0,0,1,0,0,1,0 ),		// 4
					new CODEMAP( 1,0,0,0,0,1,0 ),		// 5
					new CODEMAP( 0,1,0,0,0,0,1 ),		// 6
					new CODEMAP( 0,1,0,0,1,0,0 ),		// 7
					new CODEMAP( 0,1,1,0,0,0,0 ),		// 8
					new CODEMAP( 1,0,0,1,0,0,0 ),		// 9
					new CODEMAP( 0,0,0,1,1,0,0 ),		// 10
					new CODEMAP( 0,0,1,1,0,0,0 ),		// 11
					new CODEMAP( 1,0,0,0,1,0,1 ),		// 12
					new CODEMAP( 1,0,1,0,0,0,1 ),		// 13
					new CODEMAP( 1,0,1,0,1,0,0 ),		// 14
					new CODEMAP( 0,0,1,0,1,0,1 ),		// 15
					new CODEMAP( 0,0,1,1,0,1,0 ),		// 16(A)
					new CODEMAP( 0,1,0,1,0,0,1 ),		// 17(B)
					new CODEMAP( 0,0,0,1,0,1,1 ),		// 18(C)
					new CODEMAP( 0,0,0,1,1,1,0 )		// 19(D/E)
			};
		}

		/// <summary>
		/// NW7で可能な文字コード
		/// </summary>
		struct CHARMAP
		{
			/// <summary>
			/// 文字(ASCII)
			/// </summary>
			public byte Char;

			/// <summary>
			/// バーコードで 使う文字
			/// </summary>
			public byte Val;		
			
			public CHARMAP(char ch, byte val)
			{
				Char = (byte)ch;
				Val  = val;
			}

			public static CHARMAP[] Datas = new  CHARMAP[] {
					new CHARMAP( '0',  0 ),
					new CHARMAP( '1',  1 ),
					new CHARMAP( '2',  2 ),
					new CHARMAP( '3',  3 ),
					new CHARMAP( '4',  4 ),
					new CHARMAP( '5',  5 ),
					new CHARMAP( '6',  6 ),
					new CHARMAP( '7',  7 ),
					new CHARMAP( '8',  8 ),
					new CHARMAP( '9',  9 ),
					new CHARMAP( '-',  10),			// '-'
					new CHARMAP( '$',  11),			// '$'
					new CHARMAP( ':',  12),
					new CHARMAP( '/',  13),
					new CHARMAP( '.',  14),
					new CHARMAP( '+',  15),			// '+'
					new CHARMAP( 'a',  16),
					new CHARMAP( 'b',  17),
					new CHARMAP( 'c',  18),
					new CHARMAP( 'd',  19),

			new CHARMAP( '\\', 11),      // '$' の別表記
			new CHARMAP( 't',  16),     // スタート/ストップ文字の別表記
			new CHARMAP( 'A',  16),     // スタート/ストップ文字の別表記
			new CHARMAP( 'T',  16),     // スタート/ストップ文字の別表記
			new CHARMAP( 'n',  17),     // スタート/ストップ文字の別表記
			new CHARMAP( 'B',  17),     // スタート/ストップ文字の別表記
			new CHARMAP( 'N',  17),     // スタート/ストップ文字の別表記
			new CHARMAP( '*',  18),     // スタート/ストップ文字の別表記
			new CHARMAP( 'C',  18),     // スタート/ストップ文字の別表記
			new CHARMAP( 'e',  19),     // スタート/ストップ文字の別表記
			new CHARMAP( 'D',  19),     // スタート/ストップ文字の別表記
			new CHARMAP( 'E',  19),	    // スタート/ストップ文字の別表記

					new CHARMAP( '\0', 0x00)	// Termination of data
			};
		}
	}
}
