/*
 * Shows one checkbox that mirrors a caller-owned int, writing 1 when it is checked and 0 when it
 * is cleared. The constructor stores the pointer, builds the checkbox and sets it from the current
 * value. Each later toggle writes straight through the pointer.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace DortaLin {
	/// <summary>
	/// Provides user interface for batch export settings that relate to the Tiff type.
	/// </summary>
	public class BatchTiffOptionsViewWin : System.Windows.Forms.UserControl {
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ToolTip toolTip;

		private CheckBox lzwCheckbox;
		private unsafe int* mCompression;

		/// <summary>
		/// Every toggle writes through this pointer, so the int it points to must stay valid and
		/// fixed until the control is disposed.
		/// </summary>
		public unsafe BatchTiffOptionsViewWin(int* compression) {
			mCompression = compression;

			bool disposeInstanceIfFail = true;
			try {
				InitializeComponent();
				InitializeControls();
				disposeInstanceIfFail = false;
			} finally {
				if (disposeInstanceIfFail) {
					base.Dispose(true);
				}
			}
		}

		public unsafe void InitializeControls() {
			// Only 1 counts as checked. Any other stored value shows unchecked and is left as it
			// is until the box is toggled.
			lzwCheckbox.Checked = (*mCompression == 1);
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
		private void InitializeComponent()
		{
			//
			// Required for Windows Form Designer support
			//
			components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BatchTiffOptionsViewWin));
			this.lzwCheckbox = new System.Windows.Forms.CheckBox();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.SuspendLayout();
			// 
			// lzwCheckbox
			// 
			resources.ApplyResources(this.lzwCheckbox, "lzwCheckbox");
			this.lzwCheckbox.Name = "lzwCheckbox";
			this.toolTip.SetToolTip(this.lzwCheckbox, resources.GetString("lzwCheckbox.ToolTip"));
			this.lzwCheckbox.UseVisualStyleBackColor = true;
			this.lzwCheckbox.CheckedChanged += new System.EventHandler(this.lzwCheckbox_CheckedChanged);
			// 
			// BatchTiffOptionsView
			// 
			this.Controls.Add(this.lzwCheckbox);
			this.Name = "BatchTiffOptionsView";
			resources.ApplyResources(this, "$this");
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private unsafe void lzwCheckbox_CheckedChanged(object sender, System.EventArgs e) {
			*mCompression = lzwCheckbox.Checked ? 1 : 0;
		}
		//=========================================================================
		protected override unsafe void Dispose(bool disposing) {
			// When disposing, the component container that holds the tooltip is released first,
			// and the finally block still runs the base disposal if that throws.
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
