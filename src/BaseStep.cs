using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace CEWizards
{
	/// <summary>
	/// A step is a user control shown inside a BaseWizard's step panel. Assigning Wizard routes
	/// that wizard's button clicks here and applies this step's captions, visible buttons, logo,
	/// bottom panel, border and window state to it.
	/// </summary>
	public class BaseStep : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.IContainer components;
		private BaseWizard wizard;
		string cancelButtonText = "Cancel";
		string backButtonText = "< Back";
		string nextButtonText = "Next >";

		/// <summary>
		/// Like the other layout fields below, this is read only when the step is attached, so a
		/// derived step must set it in its constructor before the step is assigned to a wizard.
		/// </summary>
		protected FormWindowState WizardWindowState = FormWindowState.Normal;

		// used in composite form's step to show which buttons are visible
		[Flags]
		protected enum VB: short
		{
			cancelButton = 1,
			backButton = 2,
			nextButton = 4
		}

		/// <summary>
		/// All three buttons show unless a derived step clears bits here. For example, cancelButton
		/// | nextButton (value 5) hides only Back.
		/// </summary>
		protected VB VisibleButtons = VB.cancelButton | VB.backButton | VB.nextButton;

		protected bool SideLogoVisible =true;
		protected bool BottomPanelVisible = true;

		protected FormBorderStyle WizardBorder = FormBorderStyle.FixedSingle;

		[DllImport("TSUtils.dll")]
		protected static extern void MakeFullScreen();

		[DllImport("TSUtils.dll")]
		protected static extern Int16 KillAltiris();

		[DllImport("hpwblib.dll")]
		protected static extern void HpReboot();

		public BaseStep()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			this.AutoScaleMode = AutoScaleMode.Dpi;
		}
		#endregion

		public BaseWizard Wizard
		{
			get
			{
				return(wizard);
			}
			set
			{
				// The old wizard is detached while the Wizard property still points at it, so its
				// clicks no longer reach this step once the new one is set.
				if (wizard != null)
				{
					// detach this step from the wizard
					DetachWizard();
				}
				wizard = value;
				if (value != null)
				{
					// attach this step to the wizard
					AttachWizard();
				}
			}
		}

		/// <summary>
		/// This function must be implemented in the derived classes to handle
		/// actoins for when the "Next" button is pressed
		/// </summary>
		protected virtual void OnNext()
		{
			// A step that leaves Next visible must override this, or clicking Next throws.
			throw new ApplicationException("This function must be implemented in derived classes");
		}

		/// <summary>
		/// This function must be implemented in the derived classes to handle
		/// actions for when the "Back" button is pressed
		/// </summary>
		protected virtual void OnBack()
		{
			throw new ApplicationException("This function must be implemented in derived classes");
		}

		/// <summary>
		/// The default action when the "Cancel" button is pressed is to close the
		/// dialog. If additional actions are required then the derived class will
		/// need to override this function
		/// </summary>
		protected virtual void OnCancel()
		{
			// This assumes the step is attached, because Wizard is used without a null check.
			Wizard.DialogResult = DialogResult.Cancel;
			Wizard.Close();
		}

		/// <summary>
		/// Routes next clicked events from wizard to allow some special case handling
		/// </summary>
		/// <param name="o"></param>
		/// <param name="e"></param>
		private void Wizard_OnNextClicked(object o, EventArgs e)
		{
			OnNext();
		}

		/// <summary>
		/// Routes back clicked events from wizard to allow some special case handling
		/// </summary>
		/// <param name="o"></param>
		/// <param name="e"></param>
		private void Wizard_OnBackClicked(object o, EventArgs e)
		{
			OnBack();
		}

		/// <summary>
		/// Routes cancel clicked events from wizard to allow some special case handling
		/// </summary>
		/// <param name="o"></param>
		/// <param name="e"></param>
		private void Wizard_OnCancelClicked(object o, EventArgs e)
		{
			OnCancel();
		}

		/// <summary>
		/// Shows/hides buttons based on what this step has as buttons
		/// </summary>
		public void ShowButtons()
		{
			// Each button shows only when its bit is set in VisibleButtons.
			Wizard.Next_Button.Visible = (VisibleButtons & VB.nextButton) == VB.nextButton;
			Wizard.Cancel_Button.Visible = (VisibleButtons & VB.cancelButton) == VB.cancelButton;
			Wizard.Back_Button.Visible = (VisibleButtons & VB.backButton) == VB.backButton;
		}

		/// <summary>
		/// Causes this step to attach to the wizard. That means any routing of events that
		/// need to occur and any initialization of the wizard.
		/// </summary>
		private void AttachWizard()
		{
			Wizard.NextClicked += new System.EventHandler(this.Wizard_OnNextClicked);
			Wizard.BackClicked += new System.EventHandler(this.Wizard_OnBackClicked);
			Wizard.CancelClicked += new System.EventHandler(this.Wizard_OnCancelClicked); 

			// Captions are reset on every attach, so text set by an earlier step does not carry
			// over.
			Wizard.Next_Button.Text = nextButtonText;
			Wizard.Cancel_Button.Text = cancelButtonText;
			Wizard.Back_Button.Text = backButtonText;

			ShowButtons();
			Wizard.sideLogo.Visible = SideLogoVisible;
			Wizard.bottompanel.Visible = BottomPanelVisible;
			Wizard.FormBorderStyle = WizardBorder;

			// The wizard checks WindowState right after this assignment, so this value decides
			// whether the step is centered or fills the panel.
			Wizard.WindowState = WizardWindowState;
		}

		/// <summary>
		/// Causes this step to detach from the wizard. This removes event routing
		/// </summary>
		public void DetachWizard()
		{
			// This matches the handlers added in AttachWizard because delegates compare by target
			// and method. Removing a handler that was never added does nothing.
			Wizard.NextClicked -= new System.EventHandler(this.Wizard_OnNextClicked);
			Wizard.BackClicked -= new System.EventHandler(this.Wizard_OnBackClicked);
			Wizard.CancelClicked -= new System.EventHandler(this.Wizard_OnCancelClicked);
		}

		/// <summary>
		/// Some steps may need to make sure some things have occured before this step is
		/// marked as complete, this is the function that needs to be overridden for those
		/// special cases
		/// </summary>
		public virtual void Finish()
		{
			Wizard.DialogResult = DialogResult.OK;
			Wizard.Close();
		}
	}
}
