/*
 * Shows progress by drawing the bottom part of a full picture over a copy of an empty picture, so
 * the filled height grows with Current between Min and Max. The value setters pass through a range
 * check into Redraw, which rebuilds Image. When Current is set off the UI thread, the update is
 * queued with BeginInvoke. OnPaint draws offscreen in layers: the parent's back color, the
 * overlapping part of PeerBehind's image, then Image with white keyed out. It then asks
 * PeerInFront to repaint so stacked boxes stay layered.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace CEWizards.Controls
{
	public class TransparentProgressPictureBox : PictureBox
	{
		private PictureBox peerBehind;
        private PictureBox peerInFront;
        private Image fullPicture;
        private Image emptyPicture;
        private int min;
        private int max = 100;
        private int current;
        /// <summary>
        /// Set by each Redraw, and true only when current equals max.
        /// </summary>
        private bool finished;
		/// <summary>
		/// Cleared by SetInvalid so the repaint it forces does not in turn repaint this box's own
		/// front peer; OnPaint sets it back.
		/// </summary>
		private bool bValid = true;
			
		

		public TransparentProgressPictureBox()
		{
			this.peerBehind = null;
            this.peerInFront = null;
		}

		private void Redraw()
		{
			if (EmptyPicture != null && FullPicture != null)
			{
				Image newImage = (Image)EmptyPicture.Clone();
				Graphics graphics = Graphics.FromImage(newImage);
				// Rows from start to the bottom are filled, and multiplying before dividing keeps
				// integer precision. For example, height 100, min 0, max 100 and current 25 give
				// start = 100 - 2500/100 = 75, so the bottom 25 rows are copied.
				int start = FullPicture.Height - FullPicture.Height * (this.current - this.min) / (this.max - this.min);

				Rectangle srcRectangle = new Rectangle(0, start, FullPicture.Width, FullPicture.Height - start);
           
				graphics.DrawImage(FullPicture, 0, start, srcRectangle, GraphicsUnit.Pixel);
           
				Image oldimage = this.Image;
				this.Image = newImage;
				graphics.Dispose();

				// The empty picture is kept because later redraws clone it; a replaced composed
				// image is released.
				if (oldimage != EmptyPicture)
				{
					oldimage.Dispose();
				}
			} // if
           
			if (this.current == this.max)
			{
				this.finished = true;
			} // if
			else
			{
				this.finished = false;
			} // else
		} // Redraw()
        
		
		public bool Finished
		{
			get { return this.finished; }
		}

		public Image FullPicture
		{
			set { this.fullPicture = value; }
			get { return this.fullPicture; }
		}
        
		public Image EmptyPicture
		{
			// Shown at once, but nothing is composed until a value setter runs Redraw; setting
			// FullPicture likewise waits for one.
			set { this.emptyPicture = value; base.Image = value; }
			get { return this.emptyPicture; }
		}

		private void Redraw(int cur, int iMax, int iMin)
		{
			// Out-of-range values are dropped without notice and all three stay unchanged. With
			// current at 75, setting Max to 50 is ignored, so lower Current first.
			if (Valid(cur, iMax, iMin))
			{
				this.current = cur;
				this.max = iMax;
				this.min = iMin;
            
				Redraw();
			} // if
		} // Redraw()

		private bool Valid(int cur, int iMax, int iMin)
		{
			if ((cur >= iMin) && (cur <= iMax) && (iMax > iMin)) 
			{
				return true;
			} // if
			else 
			{
				return false;
			} // else
		} // Valid()

		public int Min
		{
			get { return this.min; }
			set { Redraw(this.current, this.max, value); }
		}

		public int Max
		{
			get { return this.max; }
			set { Redraw(this.current, value, this.min); }
		}
        
		public int Current
		{
			get { return this.current; }
			set 
			{ 
				// From another thread the redraw is queued and the setter returns before current
				// changes, so an immediate read can still see the old value.
				if (InvokeRequired)
				{
					Object[] args = new Object[3] {value, this.max, this.min};
					this.BeginInvoke(new RedrawDelegate(Redraw), args);
				}
				else
				{
            
					Redraw(value, this.max, this.min); 
				}
			}
		}
        
		public PictureBox PeerBehind
		{
			get { return this.peerBehind; }
			set { this.peerBehind = value; }
		}

		public PictureBox PeerInFront
		{
			get { return this.peerInFront; }
			set { this.peerInFront = value; }
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Bitmap bmpOffscreen;
			Graphics grOffscreen;
			int leftx = 0, topy = 0;

			// Create offscreen image to draw to, covering the clip area in client coordinates
			Rectangle rcClip = e.ClipRectangle;
			// The buffer covers only the clip rectangle; the translate lets later drawing use
			// client coordinates.
			bmpOffscreen = new Bitmap(rcClip.Width, rcClip.Height);
			grOffscreen = Graphics.FromImage(bmpOffscreen);
			grOffscreen.TranslateTransform(-rcClip.X, -rcClip.Y);

			// Get the correct background color for upper left corner
			SolidBrush BackGroundBrush = new SolidBrush(Parent.BackColor);
			grOffscreen.FillRectangle(BackGroundBrush, ClientRectangle);

			// Draw Peer Behind picture if exist
			ImageAttributes imageAttributes = new ImageAttributes();

			if (this.PeerBehind != null &&
				this.PeerBehind.Image != null &&
				this.PeerBehind.Visible)
			{
				Image image = (Image) this.PeerBehind.Image.Clone();
            
				Graphics graphics = Graphics.FromImage(image);
            
				Rectangle srcRectangle = new Rectangle(0, 0, this.PeerBehind.Image.Width, this.PeerBehind.Image.Height);
            
				Rectangle dstRectangle = new Rectangle(0, 0, this.PeerBehind.Width,this.PeerBehind.Height);

				graphics.DrawImage(this.PeerBehind.Image, dstRectangle, srcRectangle, GraphicsUnit.Pixel);
            
				// Calculate the rec for the 2 witch to find the
				//intersection with
				Rectangle		 rx =new Rectangle(this.Location.X, this.Location.Y,this.Width,this.Height);

				// Only the overlap of the two controls, found in parent coordinates from their
				// Locations, is copied.
				Rectangle		 ry =new Rectangle(this.PeerBehind.Location.X, this.PeerBehind.Location.Y,
					this.PeerBehind.Width,this.PeerBehind.Height);
				
				
				// Calculate the intersection of the two witch to know how
				// much of the image to take from

				dstRectangle =Rectangle.Intersect(rx,ry);

				// Get the coordinate for the source image
				leftx  =  dstRectangle.X -this.Location.X;
				// Example: this box at (10,10) and the peer at (0,0), 40x40. The overlap
				// (10,10,30,30) gives leftx = topy = 0, and shifting by the peer's Location makes
				// the source (10,10,30,30) of the peer image.
				topy   =  dstRectangle.Y -this.Location.Y;

				if (topy < 0)
				{
					topy =  0;
				}
				if (leftx < 0)
				{
					leftx =  0;
				}
				dstRectangle.X = dstRectangle.X - this.PeerBehind.Location.X;
				dstRectangle.Y = dstRectangle.Y - this.PeerBehind.Location.Y;
				// Draw the image
				grOffscreen.DrawImage(image,leftx,topy,dstRectangle,GraphicsUnit.Pixel);
            
				// Clean
				graphics.Dispose();
				image.Dispose();
				// White in this box's image becomes transparent only when a peer behind was drawn.
				imageAttributes.SetColorKey(Color.White, Color.White);
			} // if
			
			// draw the picture
			if (this.Image != null)
			{
				// Stretched to the client rectangle whatever the image size.
				grOffscreen.DrawImage(this.Image,
					this.ClientRectangle,
					0,
					0,
					this.Image.Width,
					this.Image.Height,
					GraphicsUnit.Pixel,
					imageAttributes);
			} // if
			
			
            // Invalidate peer in front, if it is another image
            if ( this.bValid && this.PeerInFront != null && this.PeerInFront.Visible )
            {
				((TransparentProgressPictureBox)this.PeerInFront).SetInvalid();
            }

			e.Graphics.DrawImage(bmpOffscreen, rcClip.X, rcClip.Y);

			// Clean
			grOffscreen.Dispose();
			bmpOffscreen.Dispose();
			BackGroundBrush.Dispose();
			imageAttributes.Dispose();

			// don't get cought in a loop of redrawing, if bValid already set to false
			this.bValid = true;
		} // OnPaint()

		/// <summary>
		/// Refresh paints synchronously, so that paint sees the cleared flag and resets it.
		/// </summary>
		public void SetInvalid()
		{
			this.bValid = false;
			this.Refresh();
		}
    
		protected override void OnPaintBackground(PaintEventArgs e)
		{
			// Do nothing, to avoid flickering in OnPaint
		}

		/// <summary>
		/// Matches Redraw(int, int, int); the BeginInvoke argument array follows its order of
		/// current, max, min.
		/// </summary>
		private delegate void RedrawDelegate(int c, int mx, int mn);
	}
}
