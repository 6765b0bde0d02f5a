/*
 * Edits resize and color-profile options held in a native record reached by pointer, and each
 * checkbox, combo box and edit writes its value straight into that record. The resize checkbox
 * enables or disables the width, height and resolution rows, and the convert checkbox enables the
 * profile list. The three numeric edits filter keystrokes in two steps: KeyDown judges the key
 * through IsKeyValid and stores the verdict in a per-field flag, and the KeyPress that follows
 * swallows the character when the flag is false.
 */
#region Using declarations

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.Resources;

#endregion

namespace DortaLin
{
	public partial class BatchResizeViewWin : UserControl
	{
		private unsafe BatchSettings.ResizeOptions *mOptions;
		/// <summary>
		/// Read from the current culture once at construction, so IsKeyValid accepts only the key
		/// matching ',' or '.'.
		/// </summary>
		private string mDecimalSeparator;
		/// <summary>
		/// Hold the verdict from the last KeyDown of each edit, which its KeyPress reads; they
		/// start true so nothing is blocked before the first key.
		/// </summary>
		private bool mWidthValid;
		private bool mHeightValid;
		private bool mResolutionValid;
		
		private System.Windows.Forms.CheckBox resizeCheckbox;
		private System.Windows.Forms.Label widthTitle;
		private System.Windows.Forms.TextBox widthEdit;
		private System.Windows.Forms.ComboBox widthType;
		private System.Windows.Forms.Label heightTitle;
		private System.Windows.Forms.TextBox heightEdit;
		private System.Windows.Forms.ComboBox heightType;
		private System.Windows.Forms.Label resolutionTitle;
		private System.Windows.Forms.TextBox resolutionEdit;
		private System.Windows.Forms.ComboBox resolutionType;
		private System.Windows.Forms.CheckBox convertProfileCheckbox;
		private System.Windows.Forms.ComboBox profileNamePopup;
		private System.Windows.Forms.CheckBox embedProfileCheckbox;
		private System.Windows.Forms.PictureBox separator1;
		private System.Windows.Forms.PictureBox separator2;
		private ToolTip toolTip;
		private System.ComponentModel.IContainer components;
		#region BatchResizeView Methods

		public unsafe BatchResizeViewWin( BatchSettings.ResizeOptions *options ) : base()
		{
			bool ok									= false;
			try
			{
				mOptions							= options;
				mDecimalSeparator					= Application.CurrentCulture.NumberFormat.NumberDecimalSeparator;
				mResolutionValid					= mHeightValid = mWidthValid = true;
			
				InitializeComponent();
				
				// Both calls run after InitializeComponent, which creates the controls they use.
				PopulateICCProfiles();
				InitializeControls();
				ok									= true;
			}
			finally
			{
				// If any setup step throws, the partly built control is released before the
				// exception propagates.
				if ( !ok )
				{
					base.Dispose( true );
				}
			}
		}


		public void SetEnabled( bool enable )
		{
			// The whole control is toggled first, then the two calls reapply the per-option state
			// so rows stay disabled while their checkbox is off.
			this.Enabled							= enable;
			SetResizeEnabled();
			SetProfileEnabled();
		}

		public unsafe void SetResizeEnabled()
		{
			bool resizeEnable						= mOptions->resize;
			widthTitle.Enabled						= resizeEnable;
			widthEdit.Enabled						= resizeEnable;
			widthType.Enabled						= resizeEnable;
			heightTitle.Enabled						= resizeEnable;
			heightEdit.Enabled						= resizeEnable;
			heightType.Enabled						= resizeEnable;
			resolutionTitle.Enabled					= resizeEnable;
			resolutionEdit.Enabled					= resizeEnable;
			resolutionType.Enabled					= resizeEnable;
		}
		
		public unsafe void SetProfileEnabled()
		{
			profileNamePopup.Enabled				= mOptions->convertProfile;
		}
		
		public ToolTip GetToolTip()
		{
			return toolTip;
		}
		#endregion BatchResizeView Methods

		#region Events

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		private void DisposeCode()
		{
			if ( components != null ) 
			{
				components.Dispose();
			}
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BatchResizeViewWin));
			this.resizeCheckbox = new System.Windows.Forms.CheckBox();
			this.widthTitle = new System.Windows.Forms.Label();
			this.widthEdit = new System.Windows.Forms.TextBox();
			this.widthType = new System.Windows.Forms.ComboBox();
			this.heightTitle = new System.Windows.Forms.Label();
			this.heightEdit = new System.Windows.Forms.TextBox();
			this.heightType = new System.Windows.Forms.ComboBox();
			this.resolutionTitle = new System.Windows.Forms.Label();
			this.resolutionEdit = new System.Windows.Forms.TextBox();
			this.resolutionType = new System.Windows.Forms.ComboBox();
			this.convertProfileCheckbox = new System.Windows.Forms.CheckBox();
			this.profileNamePopup = new System.Windows.Forms.ComboBox();
			this.embedProfileCheckbox = new System.Windows.Forms.CheckBox();
			this.separator1 = new System.Windows.Forms.PictureBox();
			this.separator2 = new System.Windows.Forms.PictureBox();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			((System.ComponentModel.ISupportInitialize)(this.separator1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.separator2)).BeginInit();
			this.SuspendLayout();
			// 
			// resizeCheckbox
			// 
			resources.ApplyResources(this.resizeCheckbox, "resizeCheckbox");
			this.resizeCheckbox.Name = "resizeCheckbox";
			this.toolTip.SetToolTip(this.resizeCheckbox, resources.GetString("resizeCheckbox.ToolTip"));
			this.resizeCheckbox.UseVisualStyleBackColor = true;
			this.resizeCheckbox.CheckedChanged += new System.EventHandler(this.resizeCheckbox_CheckedChanged);
			// 
			// widthTitle
			// 
			resources.ApplyResources(this.widthTitle, "widthTitle");
			this.widthTitle.Name = "widthTitle";
			// 
			// widthEdit
			// 
			resources.ApplyResources(this.widthEdit, "widthEdit");
			this.widthEdit.Name = "widthEdit";
			this.toolTip.SetToolTip(this.widthEdit, resources.GetString("widthEdit.ToolTip"));
			this.widthEdit.Leave += new System.EventHandler(this.widthEdit_Leave);
			this.widthEdit.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.widthEdit_KeyPress);
			this.widthEdit.TextChanged += new System.EventHandler(this.widthEdit_TextChanged);
			this.widthEdit.KeyDown += new System.Windows.Forms.KeyEventHandler(this.widthEdit_KeyDown);
			// 
			// widthType
			// 
			this.widthType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.widthType.FormattingEnabled = true;
			this.widthType.Items.AddRange(new object[] {
            resources.GetString("widthType.Items"),
            resources.GetString("widthType.Items1"),
            resources.GetString("widthType.Items2"),
            resources.GetString("widthType.Items3")});
			resources.ApplyResources(this.widthType, "widthType");
			this.widthType.Name = "widthType";
			this.toolTip.SetToolTip(this.widthType, resources.GetString("widthType.ToolTip"));
			this.widthType.SelectedIndexChanged += new System.EventHandler(this.widthType_SelectedIndexChanged);
			// 
			// heightTitle
			// 
			resources.ApplyResources(this.heightTitle, "heightTitle");
			this.heightTitle.Name = "heightTitle";
			// 
			// heightEdit
			// 
			resources.ApplyResources(this.heightEdit, "heightEdit");
			this.heightEdit.Name = "heightEdit";
			this.toolTip.SetToolTip(this.heightEdit, resources.GetString("heightEdit.ToolTip"));
			this.heightEdit.Leave += new System.EventHandler(this.heightEdit_Leave);
			this.heightEdit.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.heightEdit_KeyPress);
			this.heightEdit.TextChanged += new System.EventHandler(this.heightEdit_TextChanged);
			this.heightEdit.KeyDown += new System.Windows.Forms.KeyEventHandler(this.heightEdit_KeyDown);
			// 
			// heightType
			// 
			this.heightType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.heightType.FormattingEnabled = true;
			this.heightType.Items.AddRange(new object[] {
            resources.GetString("heightType.Items"),
            resources.GetString("heightType.Items1"),
            resources.GetString("heightType.Items2"),
            resources.GetString("heightType.Items3")});
			resources.ApplyResources(this.heightType, "heightType");
			this.heightType.Name = "heightType";
			this.toolTip.SetToolTip(this.heightType, resources.GetString("heightType.ToolTip"));
			this.heightType.SelectedIndexChanged += new System.EventHandler(this.heightType_SelectedIndexChanged);
			// 
			// resolutionTitle
			// 
			resources.ApplyResources(this.resolutionTitle, "resolutionTitle");
			this.resolutionTitle.Name = "resolutionTitle";
			// 
			// resolutionEdit
			// 
			resources.ApplyResources(this.resolutionEdit, "resolutionEdit");
			this.resolutionEdit.Name = "resolutionEdit";
			this.toolTip.SetToolTip(this.resolutionEdit, resources.GetString("resolutionEdit.ToolTip"));
			this.resolutionEdit.Leave += new System.EventHandler(this.resolutionEdit_Leave);
			this.resolutionEdit.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.resolutionEdit_KeyPress);
			this.resolutionEdit.TextChanged += new System.EventHandler(this.resolutionEdit_TextChanged);
			this.resolutionEdit.KeyDown += new System.Windows.Forms.KeyEventHandler(this.resolutionEdit_KeyDown);
			// 
			// resolutionType
			// 
			this.resolutionType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.resolutionType.FormattingEnabled = true;
			this.resolutionType.Items.AddRange(new object[] {
            resources.GetString("resolutionType.Items"),
            resources.GetString("resolutionType.Items1")});
			resources.ApplyResources(this.resolutionType, "resolutionType");
			this.resolutionType.Name = "resolutionType";
			this.toolTip.SetToolTip(this.resolutionType, resources.GetString("resolutionType.ToolTip"));
			this.resolutionType.SelectedIndexChanged += new System.EventHandler(this.resolutionType_SelectedIndexChanged);
			// 
			// convertProfileCheckbox
			// 
			resources.ApplyResources(this.convertProfileCheckbox, "convertProfileCheckbox");
			this.convertProfileCheckbox.Name = "convertProfileCheckbox";
			this.toolTip.SetToolTip(this.convertProfileCheckbox, resources.GetString("convertProfileCheckbox.ToolTip"));
			this.convertProfileCheckbox.UseVisualStyleBackColor = true;
			this.convertProfileCheckbox.CheckedChanged += new System.EventHandler(this.convertProfileCheckbox_CheckedChanged);
			// 
			// profileNamePopup
			// 
			this.profileNamePopup.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.profileNamePopup.FormattingEnabled = true;
			resources.ApplyResources(this.profileNamePopup, "profileNamePopup");
			this.profileNamePopup.Name = "profileNamePopup";
			this.toolTip.SetToolTip(this.profileNamePopup, resources.GetString("profileNamePopup.ToolTip"));
			this.profileNamePopup.SelectedIndexChanged += new System.EventHandler(this.profileNamePopup_SelectedIndexChanged);
			// 
			// embedProfileCheckbox
			// 
			resources.ApplyResources(this.embedProfileCheckbox, "embedProfileCheckbox");
			this.embedProfileCheckbox.Name = "embedProfileCheckbox";
			this.toolTip.SetToolTip(this.embedProfileCheckbox, resources.GetString("embedProfileCheckbox.ToolTip"));
			this.embedProfileCheckbox.UseVisualStyleBackColor = true;
			this.embedProfileCheckbox.CheckedChanged += new System.EventHandler(this.embedProfileCheckbox_CheckedChanged);
			// 
			// separator1
			// 
			this.separator1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			resources.ApplyResources(this.separator1, "separator1");
			this.separator1.Name = "separator1";
			this.separator1.TabStop = false;
			// 
			// separator2
			// 
			this.separator2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			resources.ApplyResources(this.separator2, "separator2");
			this.separator2.Name = "separator2";
			this.separator2.TabStop = false;
			// 
			// BatchResizeView
			// 
			this.Controls.Add(this.separator2);
			this.Controls.Add(this.separator1);
			this.Controls.Add(this.embedProfileCheckbox);
			this.Controls.Add(this.profileNamePopup);
			this.Controls.Add(this.convertProfileCheckbox);
			this.Controls.Add(this.resolutionType);
			this.Controls.Add(this.resolutionEdit);
			this.Controls.Add(this.resolutionTitle);
			this.Controls.Add(this.heightType);
			this.Controls.Add(this.heightEdit);
			this.Controls.Add(this.heightTitle);
			this.Controls.Add(this.widthType);
			this.Controls.Add(this.widthEdit);
			this.Controls.Add(this.widthTitle);
			this.Controls.Add(this.resizeCheckbox);
			this.Name = "BatchResizeView";
			resources.ApplyResources(this, "$this");
			((System.ComponentModel.ISupportInitialize)(this.separator1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.separator2)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
		
		private unsafe void resizeCheckbox_CheckedChanged(object sender, System.EventArgs e)
		{
			// The record is updated before the rows are re-enabled because SetResizeEnabled reads
			// the flag back from it.
			mOptions->resize						= resizeCheckbox.Checked;
			SetResizeEnabled();
		}

		private unsafe void convertProfileCheckbox_CheckedChanged(object sender, System.EventArgs e)
		{
			mOptions->convertProfile				= convertProfileCheckbox.Checked;
			SetProfileEnabled();
		}

		private unsafe void embedProfileCheckbox_CheckedChanged(object sender, System.EventArgs e)
		{
			mOptions->embedProfile					= embedProfileCheckbox.Checked;
		}

		private unsafe void profileNamePopup_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			int tag									= profileNamePopup.SelectedIndex;
			// SelectedIndex is -1 when nothing is selected, and the record is then left unchanged.
			if ( tag >= 0 )
			{
				StdInterop.SystemToStdString( profileNamePopup.Items[tag].ToString(), &mOptions->profileName );
			}
		}
		
		/// <summary>
		/// Returns true for unshifted digits, Backspace and Delete. When unit is below 0 or above
		/// 1, it also returns true for one decimal separator if the text has none yet. For example,
		/// with separator ',' and text "2", Oemcomma is accepted and OemPeriod is refused; once the
		/// text is "2,5", neither is accepted.
		/// </summary>
		private bool IsKeyValid(KeyEventArgs e, string text, int unit)
		{
			bool isValid							= false;
			if ( !e.Shift )
			{
				switch ( e.KeyCode)
				{
					case Keys.D0:
					case Keys.D1:
					case Keys.D2:
					case Keys.D3:
					case Keys.D4:
					case Keys.D5:
					case Keys.D6:
					case Keys.D7:
					case Keys.D8:
					case Keys.D9:
					case Keys.NumPad0:
					case Keys.NumPad1:
					case Keys.NumPad2:
					case Keys.NumPad3:
					case Keys.NumPad4:
					case Keys.NumPad5:
					case Keys.NumPad6:
					case Keys.NumPad7:
					case Keys.NumPad8:
					case Keys.NumPad9:
						isValid						= true;
						break;
					default:
						break;
				}
				if ( !isValid )
				{
					Keys key						= e.KeyCode;
					if ( ( key == Keys.Back ) || ( key == Keys.Delete ) )
					{
						isValid						= true;
					}
				}
				//	allow the decimal point provided that the current text doesn't
				//	already contain a decimal and the unit is neither 0 nor 1
				// note in rest of method we use isValid as a decimal point flag
				if ( !isValid && ( unit < 0 || unit > 1 ) )
				{
					if ( !text.Contains( mDecimalSeparator ) )
					{
						isValid					= false;
						switch ( e.KeyCode)
						{
							case Keys.Decimal:
								isValid			= true;
								break;
							case Keys.OemPeriod:
								// The main-keyboard period and comma keys count only when they
								// match the culture's separator, while the keypad decimal key is
								// accepted under either separator.
								isValid			= ( mDecimalSeparator == "." );
								break;
							case Keys.Oemcomma:
								isValid			= ( mDecimalSeparator == "," );
								break;
							default:
								break;
						}
					}
				}		
			}
			return isValid;
		}
		
		private unsafe void widthEdit_KeyDown(object sender, KeyEventArgs e)
		{
			// The edit's current units decide whether a decimal point may be typed.
			mWidthValid								= IsKeyValid( e, widthEdit.Text, mOptions->widthUnits );
		}

		private void widthEdit_KeyPress(object sender, KeyPressEventArgs e)
		{
			// KeyPress follows the KeyDown of the same keystroke, so this applies the verdict just
			// stored.
			e.Handled								= !mWidthValid;
		}

		private unsafe void heightEdit_KeyDown(object sender, KeyEventArgs e)
		{
			mHeightValid							= IsKeyValid( e, heightEdit.Text, mOptions->heightUnits );
		}
		
		private void heightEdit_KeyPress(object sender, KeyPressEventArgs e)
		{
			e.Handled								= !mHeightValid;
		}

		private void resolutionEdit_KeyDown(object sender, KeyEventArgs e)
		{
			// Passing -1 permits a decimal point for resolution whatever its units.
			mResolutionValid						= IsKeyValid( e, resolutionEdit.Text, -1 );
		}

		private void resolutionEdit_KeyPress(object sender, KeyPressEventArgs e)
		{
			e.Handled								= !mResolutionValid;
		}
		
		protected override void Dispose( bool disposing )
		{
			// Managed components are released only on explicit disposal; when called from a
			// finalizer, only the base cleanup runs.
			if ( disposing )
			{
				try
				{
					DisposeCode();
				}
				finally
				{
					base.Dispose( true );
				}
			}
			else
			{
				base.Dispose( false );
			}
		}
		#endregion Events
	}
}
