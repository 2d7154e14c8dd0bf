using System;
using System.Drawing;
using System.Windows.Forms;
using CEWizards;
using CEWizards.Controls;

namespace CEWizards.Example
{
	/// <summary>
	/// Runs a wizard of two steps and prints how it ended.
	/// </summary>
	public class Program
	{
		[STAThread]
		static void Main()
		{
			BaseWizard wizard = new BaseWizard();
			wizard.CurrentStep = new ChooseStep();
			Application.Run(wizard);
			Console.WriteLine(wizard.DialogResult);
		}

		public static Image Picture(Color color, int width, int height)
		{
			Bitmap picture = new Bitmap(width, height);
			using (Graphics g = Graphics.FromImage(picture))
			{
				g.Clear(color);
			}
			return(picture);
		}
	}

	/// <summary>
	/// The first step: Back is hidden and two picture buttons offer a choice.
	/// </summary>
	public class ChooseStep : BaseStep
	{
		public ChooseStep()
		{
			VisibleButtons = VB.cancelButton | VB.nextButton;
			AddChoice("Small", 20);
			AddChoice("Large", 150);
		}

		private void AddChoice(string text, int x)
		{
			Label label = new Label();
			label.Text = text;
			label.Location = new Point(x, 130);
			label.Visible = false;

			PictureButton button = new PictureButton();
			button.Bounds = new Rectangle(x, 20, 100, 100);
			button.Load(Program.Picture(Color.SeaGreen, 100, 100), Program.Picture(Color.Silver, 100, 100),
				Program.Picture(Color.Gold, 100, 100), false, new Control[]{label});
			button.MouseLeave += new EventHandler(this.Choice_MouseLeave);

			Controls.Add(button);
			Controls.Add(label);
		}

		private void Choice_MouseLeave(object sender, EventArgs e)
		{
			((PictureButton)sender).UnHover();
		}

		protected override void OnNext()
		{
			Wizard.CurrentStep = new InstallStep(this);
		}
	}

	/// <summary>
	/// The second step: a timer fills the progress picture, and Next finishes once it is full.
	/// </summary>
	public class InstallStep : BaseStep
	{
		private BaseStep previous;
		private TransparentProgressPictureBox progress = new TransparentProgressPictureBox();
		private Timer timer = new Timer();

		public InstallStep(BaseStep previous)
		{
			this.previous = previous;
			progress.Bounds = new Rectangle(20, 20, 60, 200);
			progress.EmptyPicture = Program.Picture(Color.LightGray, 60, 200);
			progress.FullPicture = Program.Picture(Color.RoyalBlue, 60, 200);
			Controls.Add(progress);

			timer.Interval = 100;
			timer.Tick += new EventHandler(this.Fill);
			timer.Start();
		}

		private void Fill(object sender, EventArgs e)
		{
			if (progress.Finished)
				timer.Stop();
			else
				progress.Current += 5;
		}

		protected override void OnBack()
		{
			timer.Stop();
			Wizard.CurrentStep = previous;
		}

		protected override void OnNext()
		{
			if (progress.Finished)
			{
				// A thin client restarts to take up what the wizard set.
				HpReboot();
				Finish();
			}
		}
	}
}
