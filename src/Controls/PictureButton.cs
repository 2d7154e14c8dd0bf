using System;
using System.Drawing;
using System.Windows.Forms;

namespace CEWizards.Controls
{
	/// <summary>
	/// Toggle button that belongs to one group in which only one button can be on at a time; hover
	/// shows its labels.
	/// </summary>
	public class PictureButton: PictureBox
	{
		protected Image onPic;
		protected Image offPic;
		protected Image HoverPic;
		protected bool on;
		protected Control[] labels;

		public PictureButton()
		{
		}

		/// <summary>
		/// The handlers are attached here, so the button ignores the mouse until Load runs.
		/// </summary>
		public void Load(Image onPicture, Image offPicture, Image hoverPicture, bool isOn, Control[] LabelCollection)
		{
			onPic = onPicture;
			offPic = offPicture;
			HoverPic = hoverPicture;
			on = isOn;
			labels = LabelCollection;

			MouseMove += new MouseEventHandler(PictureHover);
			Click += new EventHandler(ClickHandler);
			// OnToggle is static, so when any loaded PictureButton turns on, every other one, on
			// any form, turns off. Dispose leaves it again.
			OnToggle += new EventHandler(ToggleHandler);
			Image = offPic;
		}

		/// <summary>
		/// Leaves the static OnToggle, which would otherwise keep this button referenced.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				OnToggle -= new EventHandler(ToggleHandler);
			}
			base.Dispose( disposing );
		}

		public bool IsOn
		{
			get
			{
				return on;
			}
		}

		//Toggle event
		public static event EventHandler OnToggle;

		//Highlight a Picture
		private void Highlight(Image PicToShow)
		{
			if(Image != PicToShow)
			{
				Image = PicToShow;
			}

			if (labels != null)
			{
				foreach (Control c in labels)
					c.Visible = true;
			}
		}

		public void UnHover()
		{
			// A button that is on gets its on picture back and keeps its labels.
			if(on == true)
			{
				Image = onPic;
			}
			else if(Image != offPic)
			{
				Image = offPic;
				
				if (labels != null)
				{
					foreach (Control c in labels)
						c.Visible = false;
				}
			}
		}


		private void Hover()
		{
			Highlight(HoverPic);
		}

		public void TurnOff()
		{
			on = false;
			UnHover();
		}

		private void TurnOn()
		{
			Highlight(onPic);
			on = true;
			//Broadcast to other PictureButtons that this is on
			if(OnToggle != null)
			{
				OnToggle(this, new EventArgs());
			}
		}

		private void PictureHover(object sender, MouseEventArgs e)
		{
			Hover();
		}
		private void ClickHandler(object sender, EventArgs e)
		{
			TurnOn();
		}
		
		private void ToggleHandler(object sender, EventArgs e)
		{
			PictureButton p = (PictureButton)sender;
			// The sender also receives its own broadcast; skipping it keeps the clicked button on.
			if(p != null && p != this)
			{
				TurnOff();
			}
		}
	}

}
