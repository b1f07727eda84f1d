/*
 * Draws a UPC symbol with a two-digit add-on to its right. OnCodeConv first fixes the add-on text,
 * then lets the base class convert the main code. OnAdjustSize works out the module size and image
 * size with room for the add-on. OnDrawImage lets the base class draw the main symbol, then draws
 * the add-on's guard and two digits after it.
 */
using System;

namespace GrapeCity.BarCode  //internal
{
	internal class UPC_E_Add2:GrapeCity.BarCode.UPC_A
	{

		/// <summary>
		/// Parity pattern for the two add-on digits, where each byte picks the code map set for one
		/// digit; Datas is indexed by the add-on value mod 4, so 1 gives (0,1).
		/// </summary>
		private struct PARITY2 
		{
			public byte[] Maps;
			public PARITY2(byte b1,byte b2)
			{
				Maps = new byte[2];
				Maps[0] = b1;
				Maps[1] = b2;
			}
			public static PARITY2[] Datas = new
				PARITY2[] {
							  new PARITY2(0,0),new PARITY2(0,1), new PARITY2(1,0),new PARITY2(1,1)
						  };
		}

		public int		AddValue;

		private string	m_AddValue;
		protected override void OnCodeConv()
		{

			// Formats to at least two digits and keeps the first two, so 7 becomes "07" and 123
			// becomes "12".
			m_AddValue = AddValue.ToString("00").Substring(0,2);

			base.OnCodeConv();
		}

		protected override System.Drawing.Size OnAdjustSize()
		{
			System.Drawing.Size size = new System.Drawing.Size(0,0);

			int iLen = bl;
			// Widths in tenths of a module: 11+84+8 for the main symbol and gap, then 6 for the
			// add-on guard and separator and 14 for two 7-module digits, giving 1230.
			int modules = (11 + 84 + 8 + 6 + 14) * 10;

			if(LeftQuiet == -1)
				modules += 14 * 10;	//quiet zones (7+7)

			int mod;
			int wid;

			if(ModuleSize == -1)
				ModuleSize = (ClipSize.Width != -1) ? 264 : 330;

			if(DpiX != -1)
				DpiConv();

			wid = ClipSize.Width;
			if(LeftQuiet != -1)
				wid -= LeftQuiet + RightQuiet;

			if(wid < 0) wid = 0;

			// With a clip width, the module size comes from that width, so a width of 1230 gives
			// 10; it never drops below ModuleSize.
			mod = (ClipSize.Width != -1) ? wid*10/modules : ModuleSize;
			if(mod < ModuleSize) mod = ModuleSize;

			ModuleSize = mod;

			if(LeftQuiet==-1)
			{
				LeftQuiet = RightQuiet = ModuleSize*7;
			}

			if(MessageFont == null)
			{
				if(DpiX == -1)
					MessageFont = new System.Drawing.Font("MS UI GOTHIC",ModuleSize*10/1000f, System.Drawing.GraphicsUnit.Millimeter);
				else
					MessageFont = new System.Drawing.Font("MS UI GOTHIC",ModuleSize*10, System.Drawing.GraphicsUnit.Pixel);
			}

			//Size=========================

			m_DataWidth = (11*ModuleSize) + (84*ModuleSize) + (8* ModuleSize) + (6*ModuleSize) + (14*ModuleSize);
			size.Width = m_DataWidth + LeftQuiet + RightQuiet;
			m_yModule = ModuleSize;

			if(DpiX != -1)
				m_yModule = m_yModule * DpiY / DpiX;

			if(m_yModule < 1)m_yModule = 1;

			size.Height = 0;

			//UPC: Bar Height must be at least 8mm
			if(MinHeight == -1)
			{
				int dpi = ModuleSize;

				if(DpiX != -1)
					dpi = 25400 * dpi / DpiX + 1; //pixel to 100um

				// With the default ModuleSize 264 and no DPI, this gives 8000.
				MinHeight = 8000 * dpi / 264;	//8mm

				if(DpiX != -1)
					MinHeight = MinHeight * DpiY / 25400;


			}
			if(size.Height < MinHeight)
				size.Height = MinHeight;


			if(Message)
			{
				CheckWidth();

				size.Height += GetFontSize().Height + m_yModule;
			}


			if(ClipSize.Width != -1 && size.Height < ClipSize.Height)
				size.Height = ClipSize.Height;

			return size;
		}

		protected override void OnDrawImage()
		{
			base.OnDrawImage ();

			//Upper & Lower Line

			int top, bottom,left;
			int barHeight = m_DrawSize.Height;
			int iLen = bl;
			int i,n;

			bool bTextCenter = false;

			if(Message)
			{
				barHeight -= GetFontSize().Height + m_yModule;

				if(MessageVal=="" && MessagePos == GrapeCity.BarCode.ValueType.MessagePos.Default)
					bTextCenter = true;
			}


			// The add-on bars start lower, at half the bar height rounded up: a height of 101
			// gives top 51 and bottom 101.
			int b = barHeight / 2;
			top = b + barHeight%2;

			if(bTextCenter)
				b += GetFontSize().Height / 2;

			bottom = top + b;

			//----------
			PARITY2 DatP = PARITY2.Datas[int.Parse(m_AddValue)%4];
			left = LeftQuiet + 11*ModuleSize + 84*ModuleSize + 8*ModuleSize;

			if(Message)
			{
				int	w = 6*ModuleSize + 14*ModuleSize;

				DrawMessage(left, top - GetFontSize().Height - m_yModule, w, m_AddValue, GrapeCity.BarCode.ValueType.MessagePos.Center);
			}

			//Code--------------------------
			DrawBar(left,top,left + CalcBarRatio(1 * ModuleSize), bottom);
			// The guard is bar, space, bar, bar (1011), which takes 4 modules.
			left += ModuleSize * 2;
			DrawBar(left,top,left + CalcBarRatio(1 * ModuleSize), bottom);
			left += ModuleSize;
			DrawBar(left,top,left + CalcBarRatio(1 * ModuleSize), bottom);
			left += ModuleSize;

			int iCode;

			for(iCode=0,i=0; iCode<2; iCode++)
			{
				var cp2Code = EAN.CODEMAP.Left[DatP.Maps[iCode]][m_AddValue[i]-'0'];
				// Between the two digits comes a 01 separator: a space, then a bar.
				if(iCode != 0)
				{
					left += ModuleSize;
					DrawBar(left,top,left + CalcBarRatio(1 * ModuleSize), bottom);
					left += ModuleSize;

				}
				for(n=0;n<7;n++)
				{
					// Each dark module of the 7-module digit pattern is drawn as its own bar.
					if(cp2Code.Maps[n] == 1)
						DrawBar(left,top,left + CalcBarRatio(ModuleSize), bottom);
					left += ModuleSize;
				}

				i++;
			}
			//Code end----------------
		}
	}
}
