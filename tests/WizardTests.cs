/*
 * Drives BaseWizard with small steps that record their button clicks or set layout properties,
 * checking how a step is attached, how clicks reach it and how the wizard closes. The assembly
 * attribute runs these tests one after another, since each one creates forms and pumps messages
 * with Application.DoEvents. Shown returns a visible wizard that has its first step attached and
 * its pending messages handled.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using CEWizards;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CEWizards.Tests
{
	/// <summary>
	/// A step that writes down the clicks it hears.
	/// </summary>
	public class RecordingStep : BaseStep
	{
		/// <summary>
		/// Each handled click appends one letter, so the string records the order of the clicks as
		/// well as their count.
		/// </summary>
		public string Clicks = "";

		protected override void OnNext() { Clicks += "N"; }
		protected override void OnBack() { Clicks += "B"; }
		protected override void OnCancel() { Clicks += "C"; }
	}

	public class FullScreenStep : RecordingStep
	{
		public FullScreenStep()
		{
			WizardWindowState = FormWindowState.Maximized;
			// A 200 by 100 step makes the expected centred location half the panel width minus 100
			// and half the panel height minus 50; on a 600 by 400 panel, that is 200,150.
			Size = new Size(200, 100);
		}
	}

	public class BareStep : RecordingStep
	{
		public BareStep()
		{
			VisibleButtons = VB.cancelButton | VB.nextButton;
			SideLogoVisible = false;
			WizardBorder = FormBorderStyle.None;
		}
	}

	public class NoBottomStep : RecordingStep
	{
		public NoBottomStep()
		{
			BottomPanelVisible = false;
		}
	}

	public class WizardTests
	{
		static BaseWizard Shown(BaseStep step)
		{
			BaseWizard wizard = new BaseWizard();
			// The wizard is shown before the step is set, and DoEvents then handles the messages
			// that showing and attaching queued.
			wizard.Show();
			wizard.CurrentStep = step;
			Application.DoEvents();
			return wizard;
		}

		[Fact]
		public void SettingCurrentStepShowsItAndRoutesClicksToItAlone()
		{
			RecordingStep first = new RecordingStep(), second = new RecordingStep();
			using (BaseWizard wizard = Shown(first))
			{
				Assert.Same(wizard, first.Wizard);
				Assert.Same(wizard.PanelStep, first.Parent);
				Assert.Equal(DockStyle.Fill, first.Dock);

				wizard.CurrentStep = second;
				// Replacing the step removes the old one from PanelStep, so the clicks below reach
				// only the second step.
				Assert.False(wizard.PanelStep.Controls.Contains(first));
				Assert.Same(wizard.PanelStep, second.Parent);
				wizard.Next_Button.PerformClick();
				wizard.Back_Button.PerformClick();
				wizard.Cancel_Button.PerformClick();
				Assert.Equal("", first.Clicks);
				Assert.Equal("NBC", second.Clicks);
			}
		}

		[Fact]
		public void StepSetFromAnotherThreadArrivesOnceMessagesArePumped()
		{
			RecordingStep first = new RecordingStep(), second = new RecordingStep();
			using (BaseWizard wizard = Shown(first))
			{
				// The setter runs on a worker thread. After Join the first step is still current,
				// and the change arrives only once DoEvents pumps the wizard's messages.
				Thread worker = new Thread(() => wizard.CurrentStep = second);
				worker.Start();
				worker.Join();
				Assert.Same(first, wizard.CurrentStep);
				Application.DoEvents();
				Assert.Same(second, wizard.CurrentStep);
				Assert.Same(wizard.PanelStep, second.Parent);
			}
		}

		[Fact]
		public void MaximizedStepIsCentredAndWizardMadeTopMost()
		{
			FullScreenStep step = new FullScreenStep();
			using (BaseWizard wizard = new BaseWizard())
			{
				// The wizard is never shown here, yet the maximized step already sets its window
				// state and TopMost.
				wizard.CurrentStep = step;
				Assert.Equal(FormWindowState.Maximized, wizard.WindowState);
				Assert.Equal(DockStyle.None, step.Dock);
				Assert.Equal(new Point(wizard.PanelStep.Width / 2 - 100, wizard.PanelStep.Height / 2 - 50), step.Location);
				Assert.True(wizard.TopMost);
			}
		}

		[Fact]
		public void DefaultCancelAndFinishCloseTheWizardWithTheirResults()
		{
			// BaseStep overrides nothing, so Cancel and Finish exercise the default behaviour.
			BaseWizard wizard = Shown(new BaseStep());
			wizard.Cancel_Button.PerformClick();
			Assert.Equal(DialogResult.Cancel, wizard.DialogResult);
			Assert.False(wizard.Visible);

			BaseStep last = new BaseStep();
			wizard = Shown(last);
			last.Finish();
			Assert.Equal(DialogResult.OK, wizard.DialogResult);
			Assert.False(wizard.Visible);
		}

		[Fact]
		public void NextOnAStepThatDoesNotOverrideOnNextThrows()
		{
			using (BaseWizard wizard = Shown(new BaseStep()))
			{
				// Next has no default handler, so any step that moves on must override OnNext.
				Assert.Throws<ApplicationException>(() => wizard.Next_Button.PerformClick());
			}
		}

		[Fact]
		public void AttachAppliesTheStepsLayoutAndResetsCaptions()
		{
			using (BaseWizard wizard = Shown(new BareStep()))
			{
				Assert.False(wizard.Back_Button.Visible);
				Assert.True(wizard.Next_Button.Visible);
				Assert.True(wizard.Cancel_Button.Visible);
				Assert.False(wizard.SideLogo.Visible);
				Assert.Equal(FormBorderStyle.None, wizard.FormBorderStyle);

				// Captions changed on the wizard do not survive attaching another step. They
				// return to their defaults, and the side logo and FixedSingle border come back for
				// a step that leaves them unset.
				wizard.Next_Button.Text = "Go";
				wizard.Back_Button.Text = "Up";
				wizard.Cancel_Button.Text = "Stop";
				wizard.CurrentStep = new NoBottomStep();
				Assert.Equal("Next >", wizard.Next_Button.Text);
				Assert.Equal("< Back", wizard.Back_Button.Text);
				Assert.Equal("Cancel", wizard.Cancel_Button.Text);
				Assert.False(wizard.bottompanel.Visible);
				Assert.True(wizard.SideLogo.Visible);
				Assert.Equal(FormBorderStyle.FixedSingle, wizard.FormBorderStyle);
			}
		}
	}
}
