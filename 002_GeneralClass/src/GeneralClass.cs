/*
 * Shows a scrolling text area that keeps only the newest lines in a fixed-size circular buffer and
 * paints the window of them chosen by a vertical scroll bar. AppendText writes lines into the ring
 * under a lock and keeps the scroll bar range up to date through UpdateMaximum. OnPaint reads the
 * ring starting from the oldest line plus the scroll offset. Clear allocates the array, so it runs
 * in each constructor before any painting or appending.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace GeneralClass
{
	public class GenericEventArgs<TArg> : EventArgs
	{
		public TArg Value { get; private set; }
		public GenericEventArgs(TArg arg)
		{ Value = arg;}
	}
	public class TextRing : Control 
	{
			// Fields
		int maxLines = 200;
		/// <summary>
		/// Ring buffer: start is the slot of the oldest line and count is how many slots hold
		/// lines.
		/// </summary>
		string[] lines;
		int start = 0;
		int count = 0;
		// Contenu principale
		VScrollBar  vScrollBar;
		// Properties
		public int MaxLines 
		{get{return maxLines;}}
		
		// Constructors
		public TextRing()
		{
			vScrollBar = new VScrollBar();
			vScrollBar.ValueChanged += new EventHandler(textArea_ValueChanged);
			Controls.Add(vScrollBar);
			// Allocates the buffer at the default size; the sized constructor calls Clear again to
			// reallocate at its own size.
			Clear();
			
			SetStyle(ControlStyles.ResizeRedraw, true);
			SetStyle(ControlStyles.DoubleBuffer, true);
			SetStyle(ControlStyles.UserPaint, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
		}
		// Constructors
		public TextRing(int maximumLines):this()
		{
			if(maximumLines>10000)
			{
				throw new ArgumentException("Incorrect lines maximum.",maximumLines.ToString());
			}
			maxLines=maximumLines;
			// The new size only takes effect once Clear allocates a fresh array of it.
			Clear();
		}
		// Erase the component
		protected override void Dispose(bool disposing)
		{
			if (vScrollBar != null)
			{
				vScrollBar.Dispose();
			}
			base.Dispose(disposing);
		}
		// Methods
		protected override void OnPaint (PaintEventArgs e)
		{
			base.OnPaint(e);
			try
			{
				Graphics graph=e.Graphics;
				Brush backGroundBrush = new SolidBrush(BackColor);
				
				graph.FillRectangle(backGroundBrush, ClientRectangle);
				backGroundBrush.Dispose();

				// Rows that fit, plus one partly visible, capped so the loop never passes the
				// newest line; e.g. height 100 with FontHeight 13 gives 8.
				int maxcount=ClientRectangle.Height/FontHeight+1;
				maxcount=Math.Min(maxcount,count);
				if(vScrollBar.Value+maxcount>count)
					maxcount-=vScrollBar.Value+maxcount-count;
				lock(this)
				{
					for(int i=0;i<maxcount;i++)
					{
						// Wraps around the ring; e.g. maxLines 200, start 195, scroll value 3, i 4
						// gives 202 % 200 = 2.
						int indice=(start+vScrollBar.Value+i)%maxLines;
						graph.DrawString(lines[indice],Font,Brushes.Black,0,i*FontHeight);
					}
				}
				// The border colour shows focus, so the focus handlers below invalidate to repaint
				// it.
				if (Focused)
				{
					graph.DrawRectangle(Pens.Black, 0,0,ClientRectangle.Width-1,ClientRectangle.Height-1);
				}
				else
				{
					graph.DrawRectangle(Pens.Gray, 0,0,ClientRectangle.Width-1,ClientRectangle.Height-1);
				}
			}
			catch(Exception)
			{}
		}
		// Events
		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			vScrollBar.Left = ClientRectangle.Width - vScrollBar.Width - 1;
			vScrollBar.Top = 1;
			vScrollBar.Height = ClientRectangle.Height - 2;
			
			UpdateMaximum();
			Invalidate();
		}
		
		public void AppendText(string multiLine)
		{
			lock(this)
			{
				// A trailing newline yields a final empty line.
				foreach(string line in multiLine.Split('\n'))
				{
					// When the ring is full, this slot equals start, so the oldest line is
					// overwritten and start moves past it.
					int end=(start+count)%maxLines;
					lines[end]=line;
					if(count<maxLines)
					{
						count++;
						UpdateMaximum();
					}else{
						start=(start+1)%maxLines;
					}
				}
			}
			Invalidate();
		}

		private void UpdateMaximum()
		{
			int maxcount=ClientRectangle.Height/FontHeight+1;
			// The scroll bar is enabled only when there are more lines than rows that fit, with
			// LargeChange as the page size.
			if(count>maxcount)
			{
				vScrollBar.Enabled=true;
				vScrollBar.LargeChange=maxcount;
				vScrollBar.Maximum=count;
			}else{
				vScrollBar.LargeChange=count;
				vScrollBar.Maximum=count;
				vScrollBar.Enabled = false;
			}
		}
		public void Clear()
		{
			lock(this)
			{
				lines=new string[maxLines];
				start = 0;
				count = 0;
			}
			UpdateMaximum();
		}
		
		public void ScrollToEnd()
		{
			int maxcount=ClientRectangle.Height/FontHeight+1;
			if(count<maxcount)
				vScrollBar.Value = 0;
			else
			vScrollBar.Value = vScrollBar.Maximum - vScrollBar.LargeChange + 1;
		}
		
		public void textArea_ValueChanged(object sender, EventArgs arg)
		{
			Invalidate();
		}
		protected override void OnClick (EventArgs e)
		{
			Focus();
			base.OnClick(e);
		}
		protected override void OnMouseWheel (MouseEventArgs e)
		{
			int maxcount=ClientRectangle.Height/FontHeight+1;
			if(count<maxcount)
				vScrollBar.Value = 0;
			else{
				// Each wheel event moves one line against the wheel direction, clamped to the
				// valid scroll range.
				int value = vScrollBar.Value - Math.Sign(e.Delta);
				
				if (value < vScrollBar.Minimum)
					value = vScrollBar.Minimum;
				
				if (value > vScrollBar.Maximum - vScrollBar.LargeChange + 1)
					value = vScrollBar.Maximum - vScrollBar.LargeChange + 1;
				
				vScrollBar.Value = value;
			}
			base.OnMouseWheel(e);
		}
		protected override void OnMouseEnter (EventArgs e)
		{
			Focus();
			base.OnMouseEnter (e);
		}
		protected override void OnGotFocus (EventArgs e)
		{
			Invalidate();
			base.OnGotFocus (e);
		}

		protected override void OnLostFocus (EventArgs e)
		{
			Invalidate();
			base.OnLostFocus (e);
		}
	}
}
