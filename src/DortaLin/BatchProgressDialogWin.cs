/*
 * Shows a modeless batch progress window that the caller drives one document at a time.
 * SetProgress records how many documents are done out of the total and resets the bar to the start
 * of the current document. SetSubProgress then moves the bar within that document. Both return
 * false once Cancel has been clicked, so the caller can stop the batch. SetDocumentName puts the
 * current file's name into the title.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text;

namespace DortaLin {
	public class BatchProgressDialogWin : System.Windows.Forms.Form {
		//* Cancel button state
		private bool mCanceled;
		//* Prevent multiple calls to ShowDialog, which is an error
		private bool mShown;
		//* Number of docs/buttons we've processed
		private int mDone;
		//* Total number of docs/buttons
		private int mTotal;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.Windows.Forms.Label progressTitle;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.ProgressBar progressBar;
		private System.Windows.Forms.Label progressText;
		private System.ComponentModel.Container components;

		public BatchProgressDialogWin() {
			mCanceled = false;
			mShown = false;
			mDone = 0;
			mTotal = 1;//* Prevent div-by-zero in SetSubProgress
			bool disposeInstanceOnError = true;
			try {
				InitializeComponent();
				progressBar.Minimum = 0;
				//* Initialize static text boxes
				mProgressFormat = string.Copy(progressText.Text);
				progressText.Text = string.Empty;

				mTitleFormat = string.Copy(progressTitle.Text);
				progressTitle.Text = string.Empty;
				disposeInstanceOnError = false;
			} finally {
				if (disposeInstanceOnError) {
					base.Dispose(true);
				}
			}
		}

		public new void Show() {
			base.Show();
		}

		public bool SetSubProgress(int percent) {
			progressBar.Style = ProgressBarStyle.Continuous;
			// Each document gets 100 bar units. With 2 of 5 done and percent 40, the bar runs to
			// 500 and sits at 240, which is 48%. The sum done*100+percent must stay between 0 and
			// total*100, or the Value assignment throws.
			progressBar.Maximum = mTotal * 100;
			progressBar.Value = mDone * 100 + percent;

			Show();
			this.BringToFront();

			// Cancel is reported only here, on the next progress call, so the batch keeps running
			// until the caller checks this result.
			return !mCanceled;
		}

		public bool SetProgress(int done, int total) {
			//* Update text
			progressText.Text = String.Format(mProgressFormat, done, total);
			mTotal = total;
			mDone = done;

			return SetSubProgress(0);
		}
		
		unsafe public void SetDocumentName(std.StdString* name) {
			BringToFront();
			// The native bytes are decoded as UTF-8 with invalid-byte errors turned on, so a
			// malformed name throws instead of being shown with replacement characters.
			string managedName = new string(StdInterop.StdCStr(name), 0, (int)StdInterop.StdSize(name), new UTF8Encoding(true, true));
			progressTitle.Text = String.Format(mTitleFormat, managedName);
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BatchProgressDialogWin));
			this.cancelButton = new System.Windows.Forms.Button();
			this.progressBar = new System.Windows.Forms.ProgressBar();
			this.progressText = new System.Windows.Forms.Label();
			this.progressTitle = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.cancelButton, "cancelButton");
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.UseVisualStyleBackColor = true;
			this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
			// 
			// progressBar
			// 
			resources.ApplyResources(this.progressBar, "progressBar");
			this.progressBar.Name = "progressBar";
			// 
			// progressText
			// 
			resources.ApplyResources(this.progressText, "progressText");
			this.progressText.Name = "progressText";
			// 
			// progressTitle
			// 
			resources.ApplyResources(this.progressTitle, "progressTitle");
			this.progressTitle.Name = "progressTitle";
			// 
			// BatchProgressDialogWin
			// 
			this.CancelButton = this.cancelButton;
			resources.ApplyResources(this, "$this");
			this.ControlBox = false;
			this.Controls.Add(this.progressTitle);
			this.Controls.Add(this.progressText);
			this.Controls.Add(this.progressBar);
			this.Controls.Add(this.cancelButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "BatchProgressDialogWin";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private void cancelButton_Click(object sender, EventArgs e) {
			//* Cancel button pressed
			mCanceled = true;
		}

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

		//* Title strings that can contain substitutable arguments
		private string mProgressFormat;
		private string mTitleFormat;
	}
}
