/*
 * Shows the end-of-run counts from a native batch log and lets the user open that log. The
 * constructor formats the succeeded, failed and total file counts into the message. OK closes the
 * form, while Show Log can be clicked any number of times and leaves the dialog open.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace DortaLin {
	public class BatchSummaryDialogWin : System.Windows.Forms.Form {
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Button showLogButton;
		private System.Windows.Forms.PictureBox iconBox;
		private System.Windows.Forms.Label titleText;
		private System.ComponentModel.Container components;

		private unsafe BatchLog* mSummary;

		/// <summary>
		/// The log is read again on every Show Log click, so the pointer must stay valid until the
		/// dialog is gone.
		/// </summary>
		public unsafe BatchSummaryDialogWin(BatchLog* summary) {
			mSummary = summary;
			bool disposeInstanceIfFail = true;
			try {
				// The loaded label text becomes a format string after this call: {0} receives the
				// succeeded count, {1} the failed count and {2} the total number of files.
				InitializeComponent();
				//* Override title text
				titleText.Text = string.Format(titleText.Text, NativeGlobals.BatchLogNumSucceeded(mSummary), NativeGlobals.BatchLogNumFailed(mSummary), NativeGlobals.BatchLogNumFiles(mSummary));
				//* Show icon
				Icon icon = new Icon(SystemIcons.Information, 32, 32);
				iconBox.Image = icon.ToBitmap();
				icon.Dispose();
				disposeInstanceIfFail = false;
			} finally {
				if (disposeInstanceIfFail) {
					base.Dispose(true);
				}
			}
		}

		#region Windows Form Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		private unsafe void DisposeCode() {
			if(components != null)
			{
				components.Dispose();
			}
		}

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BatchSummaryDialogWin));
			this.okButton = new System.Windows.Forms.Button();
			this.showLogButton = new System.Windows.Forms.Button();
			this.iconBox = new System.Windows.Forms.PictureBox();
			this.titleText = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.iconBox)).BeginInit();
			this.SuspendLayout();
			// 
			// okButton
			// 
			resources.ApplyResources(this.okButton, "okButton");
			this.okButton.Name = "okButton";
			this.okButton.UseVisualStyleBackColor = true;
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// showLogButton
			// 
			resources.ApplyResources(this.showLogButton, "showLogButton");
			this.showLogButton.Name = "showLogButton";
			this.showLogButton.UseVisualStyleBackColor = true;
			this.showLogButton.Click += new System.EventHandler(this.showLogButton_Click);
			// 
			// iconBox
			// 
			resources.ApplyResources(this.iconBox, "iconBox");
			this.iconBox.Name = "iconBox";
			this.iconBox.TabStop = false;
			// 
			// titleText
			// 
			resources.ApplyResources(this.titleText, "titleText");
			this.titleText.Name = "titleText";
			// 
			// BatchSummaryDialog
			// 
			this.AcceptButton = this.okButton;
			resources.ApplyResources(this, "$this");
			this.ControlBox = false;
			this.Controls.Add(this.titleText);
			this.Controls.Add(this.iconBox);
			this.Controls.Add(this.showLogButton);
			this.Controls.Add(this.okButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "BatchSummaryDialog";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			((System.ComponentModel.ISupportInitialize)(this.iconBox)).EndInit();
			this.ResumeLayout(false);
		}
		/// <summary>
		/// The OK button is also the form's AcceptButton, so pressing Enter closes the dialog
		/// through this handler.
		/// </summary>
		private void okButton_Click(object sender, EventArgs e) {
			Close();
		}
		private unsafe void showLogButton_Click(object sender, EventArgs e) {
			NativeGlobals.BatchLogShow(mSummary);
		}
		//=========================================================================
		protected override unsafe void Dispose(bool disposing) {
			if (disposing) {
				try {
					DisposeCode();
				}
				finally {
					base.Dispose(disposing);
				}
			}
			else {
				base.Dispose(disposing);
			}
		}
		#endregion

	}
}
