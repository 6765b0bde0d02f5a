/*
 * Asks what to do when an output path already exists and records the answer as a number that the
 * caller reads with GetResult after the dialog closes. The constructor puts the path into the
 * message and shows a warning icon. Each of the five buttons stores its own constant and closes
 * the form.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text;

namespace DortaLin {
	public class BatchNamingConflictDialogWin : System.Windows.Forms.Form {
		/// <summary>
		/// These are the codes GetResult returns: 1 abort, 2 rename this file, 3 rename all, 4
		/// overwrite this file and 5 overwrite all, as the click handlers assign them.
		/// </summary>
		private const int kPathAbort = 1;
		private const int kPathRename = 2;
		private const int kPathRenameAll = 3;
		private const int kPathOverwrite = 4;
		private const int kPathOverwriteAll = 5;

		//* Map to defined constants
		private int mResult;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.Windows.Forms.Button abortButton;
		private System.Windows.Forms.Button renameThisButton;
		private System.Windows.Forms.Button renameAllButton;
		private System.Windows.Forms.Button overwriteThisButton;
		private System.Windows.Forms.Button overwriteAllButton;
		private System.Windows.Forms.PictureBox iconBox;
		private System.Windows.Forms.Label titleText;
		private System.ComponentModel.Container components;

		/// <summary>
		/// The path is read only during construction, so it needs to stay valid only until the
		/// constructor returns.
		/// </summary>
		public unsafe BatchNamingConflictDialogWin(std.StdString* path) {
			mResult = 0;
			bool disposeInstanceOnError = true;
			try {
				InitializeComponent();
				//* Override title text
				string managedPath = new string(StdInterop.StdCStr(path), 0, (int)StdInterop.StdSize(path), new UTF8Encoding(true, true));
				// The label's resource text is the format string, and its {0} receives the path.
				titleText.Text = string.Format(titleText.Text, managedPath);
				//* Show icon
				Icon icon = new Icon(SystemIcons.Exclamation, 32, 32);
				iconBox.Image = icon.ToBitmap();
				icon.Dispose();
				disposeInstanceOnError = false;
			} finally {
				if (disposeInstanceOnError) {
					base.Dispose(true);
				}
			}
		}

		#region Result
		//=========================================================================

		public int GetResult() {
			// Stays 0 if the form closes without any of the five buttons being clicked.
			return mResult;
		}

		//=========================================================================

		#endregion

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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BatchNamingConflictDialogWin));
			this.abortButton = new System.Windows.Forms.Button();
			this.renameThisButton = new System.Windows.Forms.Button();
			this.renameAllButton = new System.Windows.Forms.Button();
			this.overwriteThisButton = new System.Windows.Forms.Button();
			this.overwriteAllButton = new System.Windows.Forms.Button();
			this.iconBox = new System.Windows.Forms.PictureBox();
			this.titleText = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.iconBox)).BeginInit();
			this.SuspendLayout();
			// 
			// abortButton
			// 
			resources.ApplyResources(this.abortButton, "abortButton");
			this.abortButton.Name = "abortButton";
			this.abortButton.UseVisualStyleBackColor = true;
			this.abortButton.Click += new System.EventHandler(this.abortButton_Click);
			// 
			// renameThisButton
			// 
			resources.ApplyResources(this.renameThisButton, "renameThisButton");
			this.renameThisButton.Name = "renameThisButton";
			this.renameThisButton.UseVisualStyleBackColor = true;
			this.renameThisButton.Click += new System.EventHandler(this.renameThisButton_Click);
			// 
			// renameAllButton
			// 
			resources.ApplyResources(this.renameAllButton, "renameAllButton");
			this.renameAllButton.Name = "renameAllButton";
			this.renameAllButton.UseVisualStyleBackColor = true;
			this.renameAllButton.Click += new System.EventHandler(this.renameAllButton_Click);
			// 
			// overwriteThisButton
			// 
			resources.ApplyResources(this.overwriteThisButton, "overwriteThisButton");
			this.overwriteThisButton.Name = "overwriteThisButton";
			this.overwriteThisButton.UseVisualStyleBackColor = true;
			this.overwriteThisButton.Click += new System.EventHandler(this.overwriteThisButton_Click);
			// 
			// overwriteAllButton
			// 
			resources.ApplyResources(this.overwriteAllButton, "overwriteAllButton");
			this.overwriteAllButton.Name = "overwriteAllButton";
			this.overwriteAllButton.UseVisualStyleBackColor = true;
			this.overwriteAllButton.Click += new System.EventHandler(this.overwriteAllButton_Click);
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
			// BatchNamingConflictDialog
			// 
			resources.ApplyResources(this, "$this");
			this.ControlBox = false;
			this.Controls.Add(this.titleText);
			this.Controls.Add(this.iconBox);
			this.Controls.Add(this.overwriteAllButton);
			this.Controls.Add(this.overwriteThisButton);
			this.Controls.Add(this.renameAllButton);
			this.Controls.Add(this.renameThisButton);
			this.Controls.Add(this.abortButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "BatchNamingConflictDialog";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			((System.ComponentModel.ISupportInitialize)(this.iconBox)).EndInit();
			this.ResumeLayout(false);
		}

		//=========================================================================
		private void abortButton_Click(object sender, EventArgs e) {
			mResult = kPathAbort;
			Close();
		}
		private void renameThisButton_Click(object sender, EventArgs e) {
			mResult = kPathRename;
			Close();
		}
		private void renameAllButton_Click(object sender, EventArgs e) {
			mResult = kPathRenameAll;
			Close();
		}
		private void overwriteThisButton_Click(object sender, EventArgs e) {
			mResult = kPathOverwrite;
			Close();
		}
		private void overwriteAllButton_Click(object sender, EventArgs e) {
			mResult = kPathOverwriteAll;
			Close();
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
