using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CEWizards.Controls;

namespace CEWizards
{
	/// <summary>
	/// This form hosts one step at a time in PanelStep. Steps get Back, Next and Cancel clicks
	/// through the internal events below.
	/// </summary>
	public class BaseWizard : System.Windows.Forms.Form
	{
		private BaseStep currentStep;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.MainMenu mainMenu1;
		public System.Windows.Forms.PictureBox sideLogo;
		public System.Windows.Forms.Panel bottompanel;
		public CEWizards.Controls.EtchedLine bottomLine;
		private System.Windows.Forms.Button cancel_Button;
		private System.Windows.Forms.Button next_Button;
		private System.Windows.Forms.Button back_Button;
		public System.Windows.Forms.Panel PanelStep;
		
		public Button Next_Button
		{
			get
			{
				return(this.next_Button);
			}
		}

		public Button Back_Button
		{
			get
			{
				return(this.back_Button);
			}
		}

		public Button Cancel_Button
		{
			get
			{
				return(this.cancel_Button);
			}
		}

		public PictureBox SideLogo
		{
			get
			{
				return(this.sideLogo);
			}
		}

		/// <summary>
		/// This will attach the current step to the wizard and make the step's controls
		/// visible if necessary
		/// </summary>
		private void AttachStep()
		{
			// Hook the step up to the wizard so events can be routed
			currentStep.Wizard = this;

			// If the wizard's window is maximized then center the step so it looks
			// all pretty
			if (WindowState == FormWindowState.Maximized ||
				WindowState == (FormWindowState)258)
			{
				// Center the step so it appears nicely while in full screen mode.
				System.Drawing.Point newPoint = new Point(PanelStep.Size.Width/2, PanelStep.Size.Height/2);
				// The offset is taken from PanelStep, which holds the step. For example, an 800x600
				// panel and a 400x300 step give a location of (200,150).
				newPoint.X -= currentStep.Size.Width/2;
				newPoint.Y -= currentStep.Size.Height/2;

				// setting dock to none prevents the panel from being docked over the 
				// background panel in full screen mode.
				currentStep.Dock = DockStyle.None;
				currentStep.Location = newPoint;
				this.TopMost = true;
			}
			else
			{
				// if the wizard window is does not have its window state set to full screen
				// then fill the screen with the step.
				currentStep.Dock = DockStyle.Fill;
			}

			PanelStep.Controls.Add(currentStep);
		}

		/// <summary>
		/// This function will perform any duties necessary to detach the current step from the
		/// wizard and remove its visible controls
		/// </summary>
		private void DetachStep()
		{
			// This is null before the first step is set, so there is nothing to detach.
			if (currentStep != null)
			{
				currentStep.DetachWizard();
				PanelStep.Controls.Remove(currentStep);
			}
		}

		public enum StepDirection
		{
			InitialStep = 0,
			PreviousStep,
			NextStep,
			Jump
		}

		private delegate void DelegateSetStep(BaseStep step);
		private void SetStep(BaseStep step)
		{
			// The old step is detached first so it stops receiving clicks. The step must not be
			// null, because AttachStep uses it without a check.
			DetachStep();
			currentStep = step;
			AttachStep();
		}

		/// <summary>
		/// This property will make the step visible. This function actually calls a private
		/// function that MUST run on the same thread as the form. If there is no InvokeRequired
		/// then we are already on the thread the form was created on and we can safely set the
		/// step. Otherwise, this function will use the form's BeginInvoke() to initiate the setting
		/// of the current step so we are executing on the correct thread.
		/// </summary>
		public BaseStep CurrentStep
		{
			get
			{
				return(this.currentStep);
			}
			set
			{
				// BeginInvoke does not wait, so reading CurrentStep right after a cross-thread set
				// may still return the old step.
				if (this.InvokeRequired)
					this.BeginInvoke(new DelegateSetStep(this.SetStep), new object[]{value});
				else
					this.SetStep(value);
			}
		}

		public BaseWizard()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			Rectangle r = Screen.PrimaryScreen.WorkingArea;
			// For example, a 1024x768 working area and a 640x480 form place the window at
			// (192,144).
			this.Location=new System.Drawing.Point((r.Width-this.Width)/2,(r.Height-this.Height)/2);
		}

		/// <summary>
		/// These are keys into the Events list, matched by object identity. One key serves each
		/// event across all wizard instances.
		/// </summary>
		private static readonly object nextClicked = new object();
		private static readonly object backClicked = new object();
		private static readonly object cancelClicked = new object();

		protected virtual void OnNextClicked(EventArgs e)
		{
			// When no step is attached there is no handler, so the click does nothing.
			EventHandler h = (EventHandler)(this.Events[nextClicked]);
			if (h != null) 
				h(this, e);
		}

		protected virtual void OnBackClicked(EventArgs e)
		{
			EventHandler h = (EventHandler)(this.Events[backClicked]);
			if (h != null) 
				h(this, e);
		}
		
		protected virtual void OnCancelClicked(EventArgs e)
		{
			EventHandler h = (EventHandler)(this.Events[cancelClicked]);
			if (h != null) 
				h(this, e);
		}

		private void Next_Click(object sender, System.EventArgs e)
		{
			OnNextClicked(EventArgs.Empty);
		}

		private void Back_Click(object sender, System.EventArgs e)
		{
			OnBackClicked(EventArgs.Empty);
		}

		private void Cancel_Click(object sender, System.EventArgs e)
		{
			OnCancelClicked(EventArgs.Empty);
		}

		/// <summary>
		/// Because this event is internal, only code in this assembly, such as BaseStep, can
		/// subscribe to it.
		/// </summary>
		internal event System.EventHandler NextClicked
		{
			add
			{
				this.Events.AddHandler(nextClicked, value);
			}
			remove
			{
				this.Events.RemoveHandler(nextClicked, value);
			}
		}

		internal event System.EventHandler BackClicked
		{
			add
			{
				this.Events.AddHandler(backClicked, value);
			}
			remove
			{
				this.Events.RemoveHandler(backClicked, value);
			}
		}

		internal event System.EventHandler CancelClicked
		{
			add
			{
				this.Events.AddHandler(cancelClicked, value);
			}
			remove
			{
				this.Events.RemoveHandler(cancelClicked, value);
			}
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}

			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.sideLogo = new System.Windows.Forms.PictureBox();
			this.PanelStep = new System.Windows.Forms.Panel();
			this.bottompanel = new System.Windows.Forms.Panel();
			this.next_Button = new System.Windows.Forms.Button();
			this.back_Button = new System.Windows.Forms.Button();
			this.cancel_Button = new System.Windows.Forms.Button();
			this.bottomLine = new CEWizards.Controls.EtchedLine();
			this.bottompanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// sideLogo
			// 
			this.sideLogo.Dock = System.Windows.Forms.DockStyle.Left;
			this.sideLogo.Location = new System.Drawing.Point(0, 0);
			this.sideLogo.Name = "sideLogo";
			this.sideLogo.Size = new System.Drawing.Size(209, 396);
			// 
			// PanelStep
			// 
			this.PanelStep.Dock = System.Windows.Forms.DockStyle.Fill;
			this.PanelStep.Location = new System.Drawing.Point(209, 0);
			this.PanelStep.Name = "PanelStep";
			this.PanelStep.Size = new System.Drawing.Size(429, 396);
			// 
			// bottompanel
			// 
			this.bottompanel.Controls.Add(this.next_Button);
			this.bottompanel.Controls.Add(this.back_Button);
			this.bottompanel.Controls.Add(this.cancel_Button);
			this.bottompanel.Controls.Add(this.bottomLine);
			this.bottompanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.bottompanel.Location = new System.Drawing.Point(0, 396);
			this.bottompanel.Name = "bottompanel";
			this.bottompanel.Size = new System.Drawing.Size(638, 59);
			// 
			// next_Button
			// 
			this.next_Button.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom;
			this.next_Button.Location = new System.Drawing.Point(545, 11);
			this.next_Button.Name = "next_Button";
			this.next_Button.Size = new System.Drawing.Size(90, 40);
			this.next_Button.TabIndex = 7;
			this.next_Button.Text = "Next >";
			this.next_Button.Click += new System.EventHandler(this.Next_Click);
			// 
			// back_Button
			// 
			this.back_Button.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom;
			this.back_Button.Location = new System.Drawing.Point(449, 11);
			this.back_Button.Name = "back_Button";
			this.back_Button.Size = new System.Drawing.Size(90, 40);
			this.back_Button.TabIndex = 6;
			this.back_Button.Text = "< Back";
			this.back_Button.Click += new System.EventHandler(this.Back_Click);
			// 
			// cancel_Button
			// 
			this.cancel_Button.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom;
			this.cancel_Button.Location = new System.Drawing.Point(3, 11);
			this.cancel_Button.Name = "cancel_Button";
			this.cancel_Button.Size = new System.Drawing.Size(90, 40);
			this.cancel_Button.TabIndex = 5;
			this.cancel_Button.Text = "Cancel";
			this.cancel_Button.Click += new System.EventHandler(this.Cancel_Click);
			// 
			// bottomLine
			// 
			this.bottomLine.Dock = System.Windows.Forms.DockStyle.Top;
			this.bottomLine.Location = new System.Drawing.Point(0, 0);
			this.bottomLine.Name = "bottomLine";
			this.bottomLine.Size = new System.Drawing.Size(638, 2);
			this.bottomLine.TabIndex = 4;
			this.bottomLine.Text = "etchedLine1";
			// 
			// BaseWizard
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(638, 455);
			this.Controls.Add(this.PanelStep);
			this.Controls.Add(this.sideLogo);
			this.Controls.Add(this.bottompanel);
			this.Menu = this.mainMenu1;
			this.Name = "BaseWizard";
			this.Text = "ThinStateWizard";
			this.bottompanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
