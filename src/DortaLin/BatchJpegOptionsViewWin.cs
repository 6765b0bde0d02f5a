/*
 * Keeps a JPEG quality slider and text box in step and writes every change straight into an int
 * owned by the caller, clamped to 0..12. The constructor stores the pointer, builds the controls
 * and loads both from the current value. After that, TextChanged parses typed text, clamps it and
 * moves the slider, and Scroll copies the slider into the value and the text. Leave rewrites the
 * text from the value, and KeyDown decides whether the next KeyPress character is swallowed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace DortaLin {
	public class BatchJpegOptionsViewWin : System.Windows.Forms.UserControl {
		private System.Windows.Forms.Label qualityTitle;
		private System.Windows.Forms.TrackBar qualitySlider;
		private System.Windows.Forms.TextBox qualityEdit;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ToolTip toolTip;

		/// <summary>
		/// Every handler dereferences this pointer for the control's whole life, so the int must
		/// stay valid and at a fixed address until the control is disposed.
		/// </summary>
		public unsafe BatchJpegOptionsViewWin(int* quality) {
			//
			// Required for Windows Form Designer support
			//
			mQuality = quality;
			mIsInvalid = false;
			// If either initialisation step throws, the finally block disposes the half-built
			// control before the exception propagates.
			bool disposeInstanceOnFail = true;
			try {
				InitializeComponent();
				InitializeControls();
				disposeInstanceOnFail = false;
			} finally {
				if (disposeInstanceOnFail) {
					base.Dispose(true);
				}
			}
		}

		public unsafe void InitializeControls() {
			// Setting the text raises TextChanged, which runs the 0..12 clamping before the next
			// line puts the value on the slider.
			qualityEdit.Text = Convert.ToString((*mQuality));
			qualitySlider.Value = (*mQuality);
		}

		public void SetEnabled(bool enable) {
			this.Enabled = enable;
		}
		
		public ToolTip GetToolTip() {
			return toolTip;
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
			//
			// Required for Windows Form Designer support
			//
			components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BatchJpegOptionsViewWin));
			this.qualityTitle = new System.Windows.Forms.Label();
			this.qualitySlider = new System.Windows.Forms.TrackBar();
			this.qualityEdit = new System.Windows.Forms.TextBox();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			((System.ComponentModel.ISupportInitialize)(this.qualitySlider)).BeginInit();
			this.SuspendLayout();
			// 
			// qualityTitle
			// 
			resources.ApplyResources(this.qualityTitle, "qualityTitle");
			this.qualityTitle.Name = "qualityTitle";
			this.toolTip.SetToolTip(this.qualityTitle, resources.GetString("qualityTitle.ToolTip"));
			// 
			// qualitySlider
			// 
			this.qualitySlider.BackColor = System.Drawing.SystemColors.Control;
			resources.ApplyResources(this.qualitySlider, "qualitySlider");
			this.qualitySlider.Maximum = 12;
			this.qualitySlider.Name = "qualitySlider";
			this.toolTip.SetToolTip(this.qualitySlider, resources.GetString("qualitySlider.ToolTip"));
			this.qualitySlider.Scroll += new System.EventHandler(this.qualitySlider_Scroll);
			// 
			// qualityEdit
			// 
			resources.ApplyResources(this.qualityEdit, "qualityEdit");
			this.qualityEdit.Name = "qualityEdit";
			this.toolTip.SetToolTip(this.qualityEdit, resources.GetString("qualityEdit.ToolTip"));
			this.qualityEdit.Leave += new System.EventHandler(this.qualityEdit_Leave);
			this.qualityEdit.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.qualityEdit_KeyPress);
			this.qualityEdit.TextChanged += new System.EventHandler(this.qualityEdit_TextChanged);
			this.qualityEdit.KeyDown += new System.Windows.Forms.KeyEventHandler(this.qualityEdit_KeyDown);
			// 
			// BatchJpegOptionsView
			// 
			this.Controls.Add(this.qualityEdit);
			this.Controls.Add(this.qualitySlider);
			this.Controls.Add(this.qualityTitle);
			this.Name = "BatchJpegOptionsView";
			resources.ApplyResources(this, "$this");
			((System.ComponentModel.ISupportInitialize)(this.qualitySlider)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		//-------------------------------------------------------------------------

		private unsafe void qualityEdit_TextChanged(object sender, System.EventArgs e) {
			NativeGlobals.SystemStringToInt(qualityEdit.Text, mQuality);
			if ((*mQuality) < 0) {
				(*mQuality) = 0;
			}
			// Clamping keeps the slider's Value inside its 0..12 range, which it must be or the
			// assignment throws. Typing 15 stores 12 and moves the slider to 12, while the box
			// shows 15 until focus leaves.
			if ((*mQuality) > 12) {
				(*mQuality) = 12;
			}
			qualitySlider.Value = (*mQuality);
		}
		//-------------------------------------------------------------------------
		private unsafe void qualitySlider_Scroll(object sender, System.EventArgs e) {
			(*mQuality) = qualitySlider.Value;
			// This raises TextChanged, which parses the same number back and sets the slider to
			// the value it already has.
			qualityEdit.Text = Convert.ToString((*mQuality));
		}
		//-------------------------------------------------------------------------
		private void qualityEdit_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e) {
			// Every key starts out rejected. Only unshifted digits from either row, Backspace and
			// Delete clear the flag, so letters and shifted digits are blocked.
			mIsInvalid = true;
			if (!e.Shift) {
				//* 0 - 9, on the main keys and the number pad
				if ((e.KeyCode >= Keys.D0 && e.KeyCode <= Keys.D9) || (e.KeyCode >= Keys.NumPad0 && e.KeyCode <= Keys.NumPad9)) {
					mIsInvalid = false;
				}
				//* Allow backspace and delete keys to operate normally
				if (e.KeyCode == Keys.Back || e.KeyCode == Keys.Delete) {
					mIsInvalid = false;
				}
			}
		}

		private void qualityEdit_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e) {
			// KeyDown runs before KeyPress for the same key, so this suppresses the character
			// KeyDown rejected.
			e.Handled = mIsInvalid;
		}

		private unsafe void qualityEdit_Leave(object sender, System.EventArgs e) {
			// Simply restore widget to last-known-good value
			qualityEdit.Text = Convert.ToString((*mQuality));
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



		#region Instance variables

		//* Whether the keypress is valid for the quality edit field
		private bool mIsInvalid;
		//* The active quality field
		private unsafe int* mQuality;

		#endregion

	}
}
