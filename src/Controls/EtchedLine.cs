/*
 * Draws a two-pixel etched rule: a gray line on row 0 over a white line on row 1, across the full
 * width. Setting Width also fixes the height at two pixels.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace CEWizards.Controls
{
    public class EtchedLine : Control
    {
		public EtchedLine()
		{
		}

		protected override void OnPaint( PaintEventArgs pe )
		{
			Graphics g = pe.Graphics;

			using (Pen grayPen = new Pen( Color.Gray ))
			{
				g.DrawLine( grayPen, 0, 0, Width, 0 );
			}
			using (Pen whitePen = new Pen( Color.White ))
			{
				g.DrawLine( whitePen, 0, 1, Width, 1 );
			}

			base.OnPaint( pe );
		}

		public int Width
		{
			get
			{
				return Size.Width;
			}
			set
			{
				Size = new Size( value, 2 );
			}
		}
	}
}
