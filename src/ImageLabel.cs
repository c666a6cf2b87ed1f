/*
 * Draws a single line of text on a filled background box into a System.Drawing Graphics surface.
 * The box can be pinned to a corner, edge or center of a given width and height. Callers set the
 * font, colors, alignment, padding and margin, then call DrawLabel for each frame. Nothing is
 * drawn until Enabled is true and a Font is assigned. Disposing the label also disposes the Font
 * it holds, so the label owns whatever font is given to it.
 */
using System;
using System.Drawing;
using System.IO;
using System.Management;
using System.Net;
using System.Net.NetworkInformation;
using System.Printing;
using System.Security;
using System.Security.Cryptography;
using System.Runtime.CompilerServices;
using System.Security.Principal;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media;
using Button = System.Windows.Controls.Button;
using ContextMenu = System.Windows.Forms.ContextMenu;
using DataGrid = System.Windows.Controls.DataGrid;
using DrawingColor = System.Drawing.Color;
using File = System.IO.File;
using Path = System.IO.Path;
using IPAddress = System.Net.IPAddress;
using NameValueCollection = System.Collections.Specialized.NameValueCollection;

namespace LorroTra
{
	#region IMAGE LABEL
	//:::::::::::::::::
	//:	IMAGE LABEL :
	//:::::::::::::::::
	
	public class ImageLabel : IDisposable
	{
		#region PUBLIC MEMBERS
		//::::::::::::::::::::
		//:	PUBLIC MEMBERS  :
		//::::::::::::::::::::
		
		//::::::::::::::
		//:	ENABLED  :
		//::::::::::::::
		public bool Enabled
		{
			get
			{
				return m_Enabled;
			}
			set
			{
				m_Enabled = value;
			}
		}
		bool m_Enabled;
		
		//::::::::::::
		//:	FONT	 :
		//::::::::::::
		public Font Font
		{
			get
			{
				return m_Font;
			}
			set
			{
				m_Font = value;
			}
		}
		Font m_Font;
		
		//::::::::::::::::
		//:	FORE COLOR	 :
		//::::::::::::::::
		public DrawingColor ForeColor
		{
			get
			{
				return m_ForeColor;
			}
			set
			{
				m_ForeColor = value;
			}
		}
		DrawingColor m_ForeColor;
		
		//::::::::::::::::
		//:	BACK COLOR	 :
		//::::::::::::::::
		public DrawingColor BackColor
		{
			get
			{
				return m_BackColor;
			}
			set
			{
				m_BackColor = value;
			}
		}
		DrawingColor m_BackColor;
		
		//::::::::::::
		//:	V ALIGN  :
		//::::::::::::
		public StringAlignment VAlign
		{
			get
			{
				return m_VAlign;
			}
			set
			{
				m_VAlign = value;
			}
		}
		StringAlignment m_VAlign;
		
		//::::::::::::
		//:	H ALIGN  :
		//::::::::::::
		public StringAlignment HAlign
		{
			get
			{
				return m_HAlign;
			}
			set
			{
				m_HAlign = value;
			}
		}
		StringAlignment m_HAlign;
		
		//:::::::::::::
		//:	PADDING	  :
		//:::::::::::::
		public int Padding
		{
			get
			{
				return m_Padding;
			}
			set
			{
				m_Padding = value;
			}
		}
		int m_Padding;
		
		//::::::::::::
		//:	MARGIN	 :
		//::::::::::::
		public int Margin
		{
			get
			{
				return m_Margin;
			}
			set
			{
				m_Margin = value;
			}
		}
		int m_Margin;
		#endregion
		
		#region CONSTRUCTOR
		//:::::::::::::::
		//:	CONSTRUCTOR :
		//:::::::::::::::
		public ImageLabel()
		{
			m_Disposed		= false;
			this.Enabled		= false;
			this.Font		= null;
			this.ForeColor	= DrawingColor.White;
			this.BackColor	= DrawingColor.Black;
			// Far on both axes places the label in the bottom-right corner by default.
			this.VAlign		= StringAlignment.Far;
			this.HAlign		= StringAlignment.Far;
			this.Padding	= 0;
			this.Margin		= 0;
			
			m_Disposed		= false;
		}
		#endregion
		
		#region METHODS
		//:::::::::::::
		//:	METHODS :
		//:::::::::::::
		public void DrawLabel(string text, Graphics graphics, int width, int height)
		{
			//::::::::::::::::::::::::::
			//:	CHECK FIRST - EXIT IF :
			//::::::::::::::::::::::::::
			
			//:	Drawing disabled
			if(!this.Enabled)
				return;
			
			//:	Null graphics
			if(graphics == null)
				return;
			
			//:	Width / height cannot be negative or zero
			if(width <= 0 || height <= 0)
				return;
			
			//:	No font
			if(this.Font == null)
				return;
			
			//:	Nothing to draw - text is null or empty
			if(LorroTra.X.String.IsEmpty(text))
				return;
			
			//::::::::::::::::
			//:	MEASURE FONT:
			//::::::::::::::::
			SizeF FontSize = graphics.MeasureString(text, this.Font);
			// Padding is added once to the whole width and height, not on each side. Because the
			// text is centered in the box below, it ends up as half the padding on each side.
			FontSize.Width += this.Padding;
			FontSize.Height += this.Padding;
			
			//:::::::::
			//:	DRAW  :
			//:::::::::
			
			//::::::::::::::
			//:	ALIGNMENT :
			//::::::::::::::
			int X = 0;
			int Y = 0;
			
			// The Far check is a separate if rather than part of the else chain, but the alignment
			// values cannot overlap, so only one branch applies. Example with width 200, a
			// measured width of 50 plus padding 10 giving 60, and margin 5: Near gives X=5, Center
			// gives (200-60)/2+5=75, and Far gives 200-60-5=135.
			if(this.HAlign == StringAlignment.Near)
				X = this.Margin;
			else if(this.HAlign == StringAlignment.Center)
				X = (int)(width - FontSize.Width) / 2 + this.Margin;
			if(this.HAlign == StringAlignment.Far)
				X = width - (int)FontSize.Width - this.Margin;
			
			// The vertical position follows the same rules as the horizontal one, using the height
			// and the padded text height. In Center mode the margin pushes the box further down
			// rather than inward.
			if(this.VAlign == StringAlignment.Near)
				Y = this.Margin;
			else if(this.VAlign == StringAlignment.Center)
				Y = (int)(height - FontSize.Height) / 2 + this.Margin;
			if(this.VAlign == StringAlignment.Far)
				Y = height - (int)FontSize.Height - this.Margin;
			
			// The box keeps the fractional measured size, while its position uses integer
			// coordinates.
			RectangleF Rect = new RectangleF(X, Y, FontSize.Width, FontSize.Height);
			
			//::::::::::
			//:	DRAW  :
			//::::::::::
			SolidBrush TextBrush = new SolidBrush(this.ForeColor);
			SolidBrush BackBrush = new SolidBrush(this.BackColor);
			StringFormat TextFormat = new StringFormat();
			// The text is centered both ways inside the padded box, so the padding shows evenly
			// around it.
			TextFormat.LineAlignment = StringAlignment.Center;
			TextFormat.Alignment = StringAlignment.Center;
			
			// The background must be filled before the text is drawn, or it would paint over the
			// text.
			graphics.FillRectangle(BackBrush, Rect);
			graphics.DrawString(text, this.Font, TextBrush, Rect, TextFormat);
			
			TextBrush.Dispose(); BackBrush.Dispose(); TextFormat.Dispose();
		}
		#endregion
		
		#region DISPOSE
		//:::::::::::::
		//:	DISPOSE :
		//:::::::::::::
		public void Dispose()
		{
			this.Dispose(disposing: true);
			GC.SuppressFinalize(this);
		}
		bool m_Disposed;
		/// <summary>
		/// The Font is disposed only when disposing is true, meaning an explicit Dispose call. A
		/// font shared with other code becomes unusable after this call.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if(!m_Disposed)
			{
				if(disposing)
				{
					if(this.Font != null)
						this.Font.Dispose();
				}
				
				// Once Font is null, any later DrawLabel call returns at the no-font check instead
				// of using a disposed font.
				this.Font = null;
				m_Disposed = true;
			}
		}
		#endregion
	}
	#endregion
}
