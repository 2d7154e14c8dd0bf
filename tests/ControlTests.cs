/*
 * Exercises the picture button, the etched line and the progress picture box without a running
 * message loop. Two small subclasses reach protected handlers, so a test can press, hover or paint
 * part of a control directly. The helpers build solid bitmaps and render a control off screen.
 * Colours are compared through ToArgb because Color equality also compares names, so a known
 * colour does not equal the same ARGB value read back from GetPixel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CEWizards.Controls;
using Xunit;

namespace CEWizards.Tests
{
	/// <summary>
	/// Lets a test click and move the mouse over a PictureButton.
	/// </summary>
	public class ClickablePictureButton : PictureButton
	{
		/// <summary>
		/// Calls OnClick straight away, so a click is raised with no window, focus or message loop.
		/// </summary>
		public void Press() { OnClick(EventArgs.Empty); }
		/// <summary>
		/// A mouse move with no button held, at point 1,1 inside the control, is what the hover
		/// assertions rely on.
		/// </summary>
		public void Hover() { OnMouseMove(new MouseEventArgs(MouseButtons.None, 0, 1, 1, 0)); }
	}

	/// <summary>
	/// Lets a test paint only a part of a TransparentProgressPictureBox.
	/// </summary>
	public class PartlyPaintedProgress : TransparentProgressPictureBox
	{
		/// <summary>
		/// Hands OnPaint a caller's Graphics and clip rectangle, so a test can paint only the
		/// region it chooses, as a partial invalidation would.
		/// </summary>
		public void PaintPart(Graphics g, Rectangle clip) { OnPaint(new PaintEventArgs(g, clip)); }
	}

	public class ControlTests
	{
		static Bitmap Filled(int width, int height, Color color)
		{
			Bitmap b = new Bitmap(width, height);
			using (Graphics g = Graphics.FromImage(b))
				g.Clear(color);
			return b;
		}

		/// <summary>
		/// DrawToBitmap renders the whole control into a bitmap of its own size, so its pixels can
		/// be read without showing a form.
		/// </summary>
		static Bitmap Painted(Control control)
		{
			Bitmap b = new Bitmap(control.Width, control.Height);
			control.DrawToBitmap(b, new Rectangle(0, 0, control.Width, control.Height));
			return b;
		}

		[Fact]
		public void ClickingAPictureButtonTurnsItOnAndTheOthersOff()
		{
			Image on = Filled(4, 4, Color.Green), off = Filled(4, 4, Color.Gray), hover = Filled(4, 4, Color.Yellow);
			Label labelA = new Label(), labelB = new Label();
			ClickablePictureButton a = new ClickablePictureButton(), b = new ClickablePictureButton();
			// The two buttons share no parent, so the turning off checked below does not depend on
			// a common container.
			a.Load(on, off, hover, false, new Control[] { labelA });
			b.Load(on, off, hover, false, new Control[] { labelB });

			a.Press();
			Assert.True(a.IsOn);
			Assert.Same(on, a.Image);
			Assert.True(labelA.Visible);

			b.Press();
			Assert.True(b.IsOn);
			Assert.False(a.IsOn);
			Assert.Same(off, a.Image);
			Assert.False(labelA.Visible);

			// A disposed button, as on a closed form, no longer hears the others turn on.
			b.Dispose();
			a.Press();
			Assert.True(b.IsOn);
		}

		[Fact]
		public void HoverShowsLabelsAndUnHoverRestoresOnlyAButtonThatIsOff()
		{
			Image on = Filled(4, 4, Color.Green), off = Filled(4, 4, Color.Gray), hover = Filled(4, 4, Color.Yellow);
			Label label = new Label();
			ClickablePictureButton button = new ClickablePictureButton();
			button.Load(on, off, hover, false, new Control[] { label });
			// The label starts hidden, so the hover assertions show a change and not an earlier
			// state.
			label.Visible = false;

			button.Hover();
			Assert.Same(hover, button.Image);
			Assert.True(label.Visible);
			// While the button is off, UnHover puts back the off picture and hides the label; once
			// it has been pressed, the on picture and the visible label stay.
			button.UnHover();
			Assert.Same(off, button.Image);
			Assert.False(label.Visible);

			button.Press();
			button.UnHover();
			Assert.Same(on, button.Image);
			Assert.True(label.Visible);
		}

		[Fact]
		public void EtchedLineIsTwoRowsGrayOverWhite()
		{
			EtchedLine line = new EtchedLine();
			line.Width = 30;
			// Setting only the width leaves the height at 2, one row for each colour of the etch.
			Assert.Equal(new Size(30, 2), line.Size);
			using (Bitmap b = Painted(line))
			{
				Assert.Equal(Color.FromArgb(128, 128, 128).ToArgb(), b.GetPixel(10, 0).ToArgb());
				Assert.Equal(Color.White.ToArgb(), b.GetPixel(10, 1).ToArgb());
			}
		}

		[Fact]
		public void ProgressShowsFullPictureInProportionAndFinishesAtMax()
		{
			TransparentProgressPictureBox box = new TransparentProgressPictureBox();
			box.EmptyPicture = Filled(10, 200, Color.Black);
			box.FullPicture = Filled(10, 200, Color.Red);

			// With the default range of 0 to 100 and pictures 200 pixels high, 25 shows the bottom
			// quarter of the full picture: rows 150 to 199 are red and row 149 is still black.
			box.Current = 25;
			Bitmap shown = (Bitmap)box.Image;
			Assert.Equal(Color.Black.ToArgb(), shown.GetPixel(5, 149).ToArgb());
			Assert.Equal(Color.Red.ToArgb(), shown.GetPixel(5, 150).ToArgb());
			Assert.False(box.Finished);

			// Finished holds at Max itself, and stepping back to 99 clears it.
			box.Current = 100;
			Assert.True(box.Finished);
			box.Current = 99;
			Assert.False(box.Finished);
		}

		[Fact]
		public void ProgressIgnoresValuesOutOfRange()
		{
			TransparentProgressPictureBox box = new TransparentProgressPictureBox();
			box.Current = 25;
			// Once Current is 25, each later setting is either outside 0 to 100 or would leave Min
			// above Current or Max below it, and the test expects none of them to change anything.
			box.Current = 101;
			box.Current = -1;
			box.Min = 30;
			box.Max = 20;
			box.Max = 0;
			Assert.Equal(25, box.Current);
			Assert.Equal(0, box.Min);
			Assert.Equal(100, box.Max);
		}

		[Fact]
		public void WhitePixelsOfTheProgressLetThePeerBehindShowThrough()
		{
			Panel parent = new Panel();
			parent.Size = new Size(100, 100);
			PictureBox peer = new PictureBox();
			peer.Bounds = new Rectangle(0, 0, 50, 50);
			peer.Image = Filled(50, 50, Color.Blue);
			PartlyPaintedProgress box = new PartlyPaintedProgress();
			// The box sits at 10,20 over the blue peer, so its pixel 15,10 lies at 25,30 in the
			// parent, inside the peer.
			box.Bounds = new Rectangle(10, 20, 20, 20);
			// The left half is black and the right half is white, and the white half is where the
			// peer should show through.
			Bitmap picture = Filled(20, 20, Color.White);
			using (Graphics g = Graphics.FromImage(picture))
				g.FillRectangle(Brushes.Black, 0, 0, 10, 20);
			box.Image = picture;
			box.PeerBehind = peer;
			parent.Controls.Add(box);
			parent.Controls.Add(peer);

			using (Bitmap b = Painted(box))
			{
				Assert.Equal(Color.Black.ToArgb(), b.GetPixel(5, 10).ToArgb());
				Assert.Equal(Color.Blue.ToArgb(), b.GetPixel(15, 10).ToArgb());
			}

			// Only the lower half is invalidated, as when a window that covered it goes away.
			using (Bitmap b = Filled(20, 20, Color.Magenta))
			using (Graphics g = Graphics.FromImage(b))
			{
				// The Graphics is clipped to match the clip rectangle passed to PaintPart, so the
				// magenta upper half proves nothing was drawn there, while the lower half must
				// still blend in the peer.
				g.SetClip(new Rectangle(0, 10, 20, 10));
				box.PaintPart(g, new Rectangle(0, 10, 20, 10));
				Assert.Equal(Color.Black.ToArgb(), b.GetPixel(5, 15).ToArgb());
				Assert.Equal(Color.Blue.ToArgb(), b.GetPixel(15, 15).ToArgb());
				Assert.Equal(Color.Magenta.ToArgb(), b.GetPixel(5, 5).ToArgb());
			}
		}
	}
}
