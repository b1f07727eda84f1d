/*
 * Encodes a string of decimal digits as a barcode that takes the digits in pairs: the first digit
 * of each pair sets five bars and the second sets the five spaces between them, with optional
 * bearer bars framing the symbol. OnCodeConv checks and pads the digits into bl, appends a
 * weighted check digit and builds the readable message. OnAdjustSize then works out the narrow and
 * wide widths, quiet zones, bearer thickness and height from bl's length and the clip size.
 * OnDrawImage walks bl using those values, so the three overrides must run in that order.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

using GrapeCity.BarCode.ValueType;
 
namespace GrapeCity.BarCode
{
	internal class ITF : BarCodeBase
	{
		public bool BearerBar = true;	

		private int m_BearerX;
		private int m_BearerY;
	
		/// <summary>
		/// Each entry holds five flags, and Datas is indexed by digit value. In OnDrawImage a 1
		/// selects LongModuleSize and a 0 selects ModuleSize for the matching bar or space.
		/// </summary>
		private struct CODEMAP
		{
			public byte[] Maps;

			public CODEMAP(byte b1, byte b2, byte b3, byte b4, byte b5)
			{
				Maps = new Byte[5];
				Maps[0] = b1; Maps[1] = b2; Maps[2] = b3; Maps[3] = b4; Maps[4] = b5;
			}

			public static CODEMAP[] Datas = new CODEMAP[]{
															 new CODEMAP(0,0,1,1,0),new CODEMAP(1,0,0,0,1),new CODEMAP(0,1,0,0,1),new CODEMAP(1,1,0,0,0),
															 new CODEMAP(0,0,1,0,1),new CODEMAP(1,0,1,0,0),new CODEMAP(0,1,1,0,0),new CODEMAP(0,0,0,1,1),
															 new CODEMAP(1,0,0,1,0),new CODEMAP(0,1,0,1,0)
														 };
		}

		protected override void OnCodeConv()
		{
			int		i;
			base.OnCodeConv();

			// With a fixed length set, longer input is rejected and shorter input is left-padded
			// with '0' characters, e.g. FixLength 5 turns "123" into "00123".
			if(FixLength != -1)
			{
				if(m_Symbol.Length > FixLength) 
				{
					throw new BarCodeException(BarCodeException.EnumErrorCode.TooBigValue);
				}
	 
				if(m_Symbol.Length < FixLength) 
				{
					byte[] t = new Byte[FixLength];
	 
					i = 0;
					for(; i < FixLength - m_Symbol.Length; i++) {
						t[i] = (byte)'0';
					}
	 
					foreach(byte d in m_Symbol)
						t[i++] = d;
	 
					m_Symbol = t;
				}
	 
			}

			// The check digit slot is added and the total is rounded up to even, because digits
			// are drawn in pairs. With an odd count, bl[0] keeps its default zero and acts as a
			// leading zero.
			int		wLength = m_Symbol.Length + (CheckDigit ? 1 : 0);
			uint	Sum = 0;
			int		index;
	
			wLength += (wLength % 2);

			bl = new Byte[wLength];
			// Digits are read right to left and stored right-aligned, with weights 3,1,3,...
			// starting from the rightmost. Example: "123" with a check digit gives wLength 4 and
			// Sum 3*3+2*1+1*3 = 14. The check digit is 10-4 = 6, so bl is 1,2,3,6.
			for(i = 0, index = m_Symbol.Length-1; i < m_Symbol.Length; i++, index--)
			{
				byte	c = m_Symbol[index];

				if(c < '0' || c > '9')
				{
					throw new BarCodeException(BarCodeException.EnumErrorCode.BadValue);
				}
				bl[wLength-1-(CheckDigit ? 1 : 0)-i] = (byte)(c - '0');
				Sum += (uint)(bl[wLength-1-(CheckDigit ? 1 : 0)-i] * ((i % 2) != 0 ? 1 : 3));
			}

			if(CheckDigit)
			{
				int		Check = (int)(Sum % 10);

				if(Check != 0)
					Check = 10 - Check;
	
				bl[wLength-1] = (byte)Check;
					
			}

			if(MessageVal != "")
			{
				m_Message = MessageVal;
			}
			else
			{
				if(MessagePos != ValueType.MessagePos.None)
				{
					m_Message = "";
	
					for(i = 0; i < wLength; i++)
					{
						m_Message += (char)(bl[i]+'0');
					}  
				}
				else
				{
					// With no position set, the data digits are split into groups of five counted
					// from the right, and the check digit is set apart by a space, e.g. bl 1,2,3,6
					// becomes "123 6".
					wLength -= (CheckDigit ? 1 : 0);
					m_Message = "";
					for(i = 0; i < wLength; i++)
					{
						if(i != 0 && (wLength-i) % 5 == 0)
						{
							m_Message += " ";
						}
						m_Message += (char)(bl[i]+'0');
					}
					if(CheckDigit)
					{
						m_Message += " ";
						m_Message += (char)(bl[i]+'0');
					}
				}
			}
		}

		protected override Size OnAdjustSize()
		{
			Size	wSize = new Size(0,0);
			int		md, wModuleSize, wLongModuleSize;

			int		dl = bl.Length;			//データ数を取得
			int		wRat = 25;

			bool	ck = ModuleSize > 0 && LongModuleSize > 0; 
					
			if(ck)
			{
				wRat = LongModuleSize * 10 / ModuleSize;
			}

			// md is the symbol width in tenths of a narrow module and mirrors m_DataWidth: two
			// wide and three narrow elements per digit, plus start and stop. For four digits at
			// ratio 25 that is 200+120+60+25 = 405. Default quiet zones add 200 (ten modules per
			// side) and bearers add 100.
			md = ((dl)*20*wRat)/10 + dl*30 + 6*10 + 25; 
			if(LeftQuiet == -1)
			{
				md += 200;
			}

			if(BearerBar)
			{
				md += 100;
			}

			if(LongModuleSize == -1)
			{
				LongModuleSize = 0;
			}

			if(ModuleSize == -1)
			{
				ModuleSize = ClipSize.Width != -1 ? 254 : 508;
			}
			
			if(DpiX != -1)
			{
				DpiConv();
			}

			int		wWidth = ClipSize.Width;

			if(LeftQuiet != -1)
			{
				wWidth -= LeftQuiet + RightQuiet;
			}

			if(wWidth < 0)
			{
				wWidth = 0;
			}

			wModuleSize = ClipSize.Width != -1
							? (wWidth*10) / md
							: ModuleSize;

			if(wModuleSize < ModuleSize)
			{
				wModuleSize = ModuleSize;
			}

			// Without explicit widths, the wide width is fitted to the clip. It falls back to the
			// ratio-based value when the resulting ratio in tenths is outside 25 to 30.
			if(!ck && ClipSize.Width != -1)
			{
				int		wSum = dl * 6 * wModuleSize + (dl-1) * wModuleSize + 20 * wModuleSize;

				wLongModuleSize = (wWidth > wSum)
											? (ClipSize.Width - wSum)/(dl*3)
											: (wModuleSize * wRat + 5) / 10;

				if(wLongModuleSize * 10 / wModuleSize > 30 ||
					wLongModuleSize * 10/ wModuleSize < 25)
					wLongModuleSize = (wModuleSize * wRat + 5) / 10;
			}
			else
			{
				wLongModuleSize = (wModuleSize * wRat + 5) / 10;
			}

			if(wLongModuleSize < LongModuleSize)
			{
				wLongModuleSize = LongModuleSize;
			}

			ModuleSize = wModuleSize;
			LongModuleSize = wLongModuleSize;

			if(LeftQuiet == -1)
			{
				LeftQuiet = RightQuiet = ModuleSize * 10;
			}

			if(MessageFont == null)
			{
				if(DpiX == -1)
				{
					MessageFont = new Font("MS UI GOTHIC", (ModuleSize * 8)/1000.0f, GraphicsUnit.Millimeter);
				}
				else
				{
					MessageFont = new Font("MS UI GOTHIC", (ModuleSize * 8), GraphicsUnit.Pixel);
				}
			}
			
			m_DataWidth = dl*2*LongModuleSize + dl*3*ModuleSize + (6*ModuleSize+LongModuleSize);

			wSize.Width = m_DataWidth + LeftQuiet + RightQuiet;

			m_yModule = ModuleSize;
			if(DpiX != -1)
			{
				m_yModule = (m_yModule * DpiY) / DpiX;
			}

			if(m_yModule < 1)
			{
				m_yModule = 1;
			}

			m_BearerX = m_BearerY = 0;
			if(BearerBar)
			{
				m_BearerX = wModuleSize * 5;
				m_BearerY = m_yModule * 5;
			}

			wSize.Height = 0;

			if(MinHeight == -1)
			{
				int		wMinHeight = ModuleSize;
				if(DpiX != -1)		wMinHeight = 25400 * wMinHeight / DpiX + 1;

				MinHeight = 31800 * wMinHeight / 1016;

				if(MinHeight < 12000)
				{
					MinHeight = 12000;
				}

				if(DpiX != -1)
				{
					MinHeight = (MinHeight * DpiY) / 25400;
				}
			}
			
			if(wSize.Height < MinHeight) wSize.Height = MinHeight;

			if(Message)
			{
				CheckWidth();
				wSize.Height += GetFontSize().Height + m_yModule;
			}

			// Bearer thickness is added after MinHeight is applied, so the bars keep their full
			// minimum height inside the frame.
			wSize.Width += m_BearerX * 2;
			wSize.Height += m_BearerY * 2;

			if(ClipSize.Width != -1 && wSize.Height < ClipSize.Height)
			{
				wSize.Height = ClipSize.Height;
			}

			return wSize;
		}

		protected override void OnDrawImage()
		{
			int		wHeight = m_DrawSize.Height;
			int		dl = bl.Length;				//データ数を取得
			int		x;
			int		y = 0;

			if(Message)
			{
				wHeight -= GetFontSize().Height + m_yModule;
				DrawMessage(LeftQuiet+m_BearerX, wHeight, 
											MessagePos == ValueType.MessagePos.None 
												? ValueType.MessagePos.Center
												: MessagePos);
			}

			y = m_BearerY;
			wHeight -= m_BearerY * 2;
			
			x = LeftQuiet;
			x += m_BearerX;

			 

			DrawBar(x, y, x + CalcBarRatio(ModuleSize), y + wHeight);

			x += ModuleSize * 2;


			DrawBar(x, y, x + CalcBarRatio(ModuleSize), y + wHeight);

			x += ModuleSize * 2;

			// bl always has even length from OnCodeConv, so bl[i+1] exists. Only the first digit's
			// widths are drawn as bars, and the second digit's widths only advance x, leaving
			// spaces.
			for(int i = 0; i < dl; i += 2)
			{
				CODEMAP		c1 = CODEMAP.Datas[bl[i]];
				CODEMAP		c2 = CODEMAP.Datas[bl[i+1]];

				for(int j = 0; j < 5; j++)
				{
					int		w;

					w = c1.Maps[j] == 1 ? LongModuleSize : ModuleSize;
					DrawBar(x, y, x + CalcBarRatio(w), y + wHeight);

					x += w;

					w = c2.Maps[j] == 1 ? LongModuleSize : ModuleSize;
					x += w;
				}
			}

			DrawBar(x, y, x + CalcBarRatio(LongModuleSize), y + wHeight);

			x += LongModuleSize + ModuleSize;
			DrawBar(x, y, x + CalcBarRatio(ModuleSize), y + wHeight);

			x += ModuleSize;

			x += RightQuiet;
			x += m_BearerX;

			// x now spans the full width, so these four rectangles form the frame: top and bottom
			// strips m_BearerY high, and left and right strips m_BearerX wide.
			if(BearerBar)
			{
				DrawBar(0, 0, x, m_BearerY);
				DrawBar(0, wHeight+m_BearerY, x, wHeight+(m_BearerY*2));
				DrawBar(0, 0, m_BearerX, wHeight+(m_BearerY*2));
				DrawBar(x-m_BearerX, 0, x, wHeight+(m_BearerY*2));
			}
		}
	}
}
