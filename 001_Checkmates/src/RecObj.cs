/*
 * Holds one rectangle of a form layout, together with its selection state, display switches and a
 * WakuMode value that decides how it is drawn. Move and MoveAbsolute shift the stored rectangle.
 * Draw scales it by 拡大率 and outlines it with a pen chosen from the selection state and WakuMode,
 * skipping objects that are hidden or flagged.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Collections;

namespace Checkmates
{
	//オブジェクト

	class RecObj
	{

		/// <summary>
		/// Zoom in percent, which Draw divides by 100. For example, 150 turns a rectangle at X=100,
		/// Width=33 into X=150, Width=49 after truncation.
		/// </summary>
		public int 拡大率;
		public string Mark種別;
		public string 幅;
		public string 高さ;
		public Int64 OyaNumber;
		public 帳票定義処理 Main;
		public string 名称;
		public string フィールド名称;
		public int Grid_Mode;

		private Boolean isselect;
		private Boolean isselect濃;

		private Rectangle rec;

		/// <summary>
		/// Draw skips the object when this is 1.
		/// </summary>
		public int Timing;

		/// <summary>
		/// Draw skips the object when this is set.
		/// </summary>
		public Boolean DeleteFlag;

		public Int64 RecCount;	//	重複登録を防ぐための番号
		public Int64 Serial;
		public Int64 ChildCount;


		/// <summary>
		/// Chooses the pen and display switch in Draw: 1, 2, 20 and 30 follow OMR表示, 5 follows
		/// OCR表示, and 8 follows プレビュー表示. Any other value draws with the Select pen.
		/// </summary>
		public int WakuMode;

		public int OMR_列;
		public int OMR_行;

		public Rectangle Rec
		{
			get { return rec; }
			set { rec = value; }
		}
		public Boolean isSelect
		{
			get { return isselect; }
			set { isselect = value; }
		}
		public Boolean isSelect濃
		{
			get { return isselect濃; }
			set { isselect濃 = value; }

		}

		public Boolean 左右 = true;
		public Boolean 上下 = true;

		public ArrayList RectData = new ArrayList();

		/// <summary>
		/// A value of 0 hides the object in Draw for the WakuMode values tied to that switch.
		/// </summary>
		public int OMR表示 = 1;
		public int OCR表示 = 1;
		public int プレビュー表示 = 1;


		public RecObj()
		{
			this.isselect = false;
			rec = new Rectangle();
		}
		public void SetisSelect(Boolean flg)
		{
			this.isselect = flg;
		}
		/// <summary>
		/// Moves by the offset between the two points; for example, going from (10,10) to (15,8)
		/// shifts the rectangle by +5, -2 and leaves its size unchanged.
		/// </summary>
		public void Move(Point from, Point to)
		{
			int move_x = to.X - from.X;
			int move_y = to.Y - from.Y;
			this.rec.X = (this.rec.X) + move_x;
			this.rec.Y = (this.rec.Y) + move_y;
		}
		public void MoveAbsolute(Point Current)
		{
			this.rec.X = Current.X;
			this.rec.Y = Current.Y;
		}

		/// <summary>
		/// Selected objects always use the Select pen. The SEISA pen is never drawn, so a mode 8
		/// object shows only when isSelect濃 swaps in the orange pen. That temporary pen is disposed
		/// after drawing, while the caller's pens are not.
		/// </summary>
		public void Draw(System.Drawing.Graphics gra, Pen Select, Pen OMR, Pen OCR, Pen GROUP, Pen SEISA, Pen OMR_CHILD)
		{
			System.Drawing.Pen pen = null;


			pen = Select;

			if (isSelect)
			{
				pen = Select;
				switch (this.WakuMode)
				{
					case 2:
						if (this.OMR表示 == 0)
						{
							return;
						}
						break;
					case 1:
						if (this.OMR表示 == 0)
						{
							return;
						}
						break;
					case 5:
						if (this.OCR表示 == 0)
						{
							return;
						}
						break;
					case 20:
					case 30:
						if (this.OMR表示 == 0)
						{
							return;
						}
						break;
					case 8:
						if (this.プレビュー表示 == 0)
						{
							return;
						}
						break;
				}
			}
			else
			{
				switch (this.WakuMode)
				{
					case 2:

						pen = OMR;
						if (this.OMR表示 == 0)
						{
							return;
						}

						break;
					case 1:
						pen = OMR;
						if (this.OMR表示 == 0)
						{
							return;
						}

						break;
					case 5:
						pen = OCR;
						if (this.OCR表示 == 0)
						{
							return;

						}

						break;
					case 20:
					case 30:
						pen = OMR_CHILD;

						if (this.OMR表示 == 0)
						{
							return;
						}

						break;
					case 8:
						pen = SEISA;
						if (this.プレビュー表示 == 0)
						{
							return;
						}
						break;
				}
			}
			if (Timing == 1 || (DeleteFlag))
			{
				//表示しない
			}
			else
			{
				if (!DeleteFlag)
				{
					//ここから画像拡大
					double X = this.rec.X;
					double Y = this.rec.Y;
					double holder = this.rec.Size.Height;
					double width = this.rec.Size.Width;
					double kakudai = (this.拡大率) / 100.0;
					X = X * kakudai;
					Y = Y * kakudai;
					holder = holder * kakudai;
					width = width * kakudai;


					Rectangle Tmprect = new Rectangle();

					Tmprect.X = (int)X;
					Tmprect.Y = (int)Y;
					Tmprect.Width = (int)width;
					Tmprect.Height = (int)holder;



					if (this.isSelect濃)
					{
						pen = new Pen(Color.DarkOrange, 7.0f);

					}
					if (pen != SEISA)
					{
						gra.DrawRectangle(pen, Tmprect);
					}
					if (this.isSelect濃)
					{
						pen.Dispose();
					}


				}
			}
		}



	}
}
