/*
 * Edits one entry of a batch naming list through a native settings record held by pointer. A combo
 * box sets the entry's type and a text box sets its text, and each change is written straight into
 * the record, after which the owning dialog refreshes its sample name. Add and delete buttons ask
 * the dialog to insert a view after this one or to remove it.
 */
#region Using declarations

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Reflection;
using System.Resources;


#endregion

namespace DortaLin
{
	public class BatchNamingViewWin : UserControl
	{
		/// <summary>
		/// Points into settings owned outside this control; every handler reads and writes through
		/// it, so the record must outlive the view.
		/// </summary>
		private unsafe BatchSettings.BatchNaming* mSettings;
		private BatchDialogWin mDialog;
		/// <summary>
		/// Set in KeyDown and read in the KeyPress that follows for the same keystroke; true means
		/// the character is swallowed when the naming type is 3.
		/// </summary>
		private bool mIsNonNumeric;

		private System.Windows.Forms.TextBox nameEdit;
		private System.Windows.Forms.ComboBox nameType;
		private System.Windows.Forms.Button addButton;
		private System.Windows.Forms.Button delButton;
		private ToolTip toolTip;
		private System.ComponentModel.IContainer components;
		#region BatchNamingView methods

		/// <summary>
		/// Add stays off once the dialog holds kMaxNamings views, and delete stays off while only
		/// one view remains, so the list never grows past the limit and never empties.
		/// </summary>
		public unsafe void SetEnabled( bool enable )			
		{
			int nameViewCount = mDialog.CountNamingViews();
			nameEdit.Enabled						= enable && BatchSettings.IsNamingEditable( mSettings );
			nameType.Enabled						= enable;
			addButton.Enabled						= enable && (nameViewCount < BatchSettings.kMaxNamings);
			delButton.Enabled						= enable && (nameViewCount > 1);
		}

		public unsafe void SetupEditField( int type )
		{
			BatchSettings.BatchNaming* settings		= mSettings;
			// The record is updated before SelectedIndex is set because setting the index raises
			// SelectedIndexChanged, which calls back into this method; the re-entrant call then
			// finds the types equal and skips SetNamingType.
			if ( settings->type != type ) 
				BatchSettings.SetNamingType( settings, type );
			nameType.SelectedIndex					= type;
			
			std.StdString* data						= &mSettings->text;
			// Decodes the native bytes as UTF-8 using their explicit size rather than a
			// terminator, and the decoder throws on invalid bytes. Assigning Text raises
			// TextChanged, which writes the text back into the record.
			nameEdit.Text							= new String( StdInterop.StdCStr( data ), 0, (int)( StdInterop.StdSize( data ) ), new System.Text.UTF8Encoding( true, true ) );
			nameEdit.Enabled						= BatchSettings.IsNamingEditable( mSettings );
			nameEdit.MaxLength						= 32;
			mDialog.UpdateNamingSampleText(); 
		}
		
		public ToolTip GetToolTip()
		{
			return toolTip;
		}
		#endregion BatchNamingView methods

		#region Events

		public unsafe BatchNamingViewWin( BatchDialogWin dialog, BatchSettings.BatchNaming* settings ) : base()
		{
			// ok stays false if any step below throws, so the finally block releases the
			// half-built control before the exception propagates.
			bool ok								= false;
			try
			{
				mDialog								= dialog;
				mSettings							= settings;
				mIsNonNumeric						= false;
				
				InitializeComponent();
				
				Assembly assembly					= Assembly.GetExecutingAssembly();
				ResourceManager resources			= new ResourceManager( "DortaLin.Miscellaneous", assembly );
				
				addButton.Image						= (Image)resources.GetObject( "button_add" );
				delButton.Image						= (Image)resources.GetObject( "button_del" );
				SetupEditField( settings->type );
				ok									= true;
			}
			finally
			{
				if ( !ok )
				{
					base.Dispose( true );
				}
			}
		}		
		#endregion Events
		
		#region Component Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		private void DisposeCode()
		{
			if (components != null) 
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
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BatchNamingViewWin));
			this.nameEdit = new System.Windows.Forms.TextBox();
			this.nameType = new System.Windows.Forms.ComboBox();
			this.addButton = new System.Windows.Forms.Button();
			this.delButton = new System.Windows.Forms.Button();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.SuspendLayout();
			// 
			// nameEdit
			// 
			resources.ApplyResources(this.nameEdit, "nameEdit");
			this.nameEdit.Name = "nameEdit";
			this.toolTip.SetToolTip(this.nameEdit, resources.GetString("nameEdit.ToolTip"));
			this.nameEdit.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.nameEdit_KeyPress);
			this.nameEdit.TextChanged += new System.EventHandler(this.nameEdit_TextChanged);
			this.nameEdit.KeyDown += new System.Windows.Forms.KeyEventHandler(this.nameEdit_KeyDown);
			// 
			// nameType
			// 
			this.nameType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.nameType.FormattingEnabled = true;
			this.nameType.Items.AddRange(new object[] {
            resources.GetString("nameType.Items"),
            resources.GetString("nameType.Items1"),
            resources.GetString("nameType.Items2"),
            resources.GetString("nameType.Items3"),
            resources.GetString("nameType.Items4")});
			resources.ApplyResources(this.nameType, "nameType");
			this.nameType.Name = "nameType";
			this.toolTip.SetToolTip(this.nameType, resources.GetString("nameType.ToolTip"));
			this.nameType.SelectedIndexChanged += new System.EventHandler(this.nameType_SelectedIndexChanged);
			// 
			// addButton
			// 
			resources.ApplyResources(this.addButton, "addButton");
			this.addButton.ForeColor = System.Drawing.SystemColors.Desktop;
			this.addButton.Name = "addButton";
			this.toolTip.SetToolTip(this.addButton, resources.GetString("addButton.ToolTip"));
			this.addButton.UseVisualStyleBackColor = true;
			this.addButton.Click += new System.EventHandler(this.addButton_Click);
			// 
			// delButton
			// 
			resources.ApplyResources(this.delButton, "delButton");
			this.delButton.ForeColor = System.Drawing.SystemColors.Desktop;
			this.delButton.Name = "delButton";
			this.toolTip.SetToolTip(this.delButton, resources.GetString("delButton.ToolTip"));
			this.delButton.UseVisualStyleBackColor = true;
			this.delButton.Click += new System.EventHandler(this.delButton_Click);
			// 
			// $this
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.delButton);
			this.Controls.Add(this.addButton);
			this.Controls.Add(this.nameType);
			this.Controls.Add(this.nameEdit);
			this.Name = "BatchNamingView";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private unsafe void nameEdit_TextChanged(System.Object sender, System.EventArgs e)
		{
			StdInterop.SystemToStdString( nameEdit.Text, &mSettings->text );
			mDialog.UpdateNamingSampleText();
		}

		private void nameType_SelectedIndexChanged(System.Object sender, System.EventArgs e)
		{
			SetupEditField( this.nameType.SelectedIndex );
		}

		private unsafe void addButton_Click(System.Object sender, System.EventArgs e)
		{
			mDialog.AddBatchNamingViewAfter( this, null );
		}

		private void delButton_Click(System.Object sender, System.EventArgs e)
		{
			mDialog.DelBatchNamingView( this );
		}

		private void nameEdit_KeyDown(System.Object sender, KeyEventArgs e)
		{
			mIsNonNumeric = true;
			if ( !e.Shift )
			{
				switch ( e.KeyCode )
				{
					case System.Windows.Forms.Keys.D0:
					case System.Windows.Forms.Keys.D1:
					case System.Windows.Forms.Keys.D2:
					case System.Windows.Forms.Keys.D3:
					case System.Windows.Forms.Keys.D4:
					case System.Windows.Forms.Keys.D5:
					case System.Windows.Forms.Keys.D6:
					case System.Windows.Forms.Keys.D7:
					case System.Windows.Forms.Keys.D8:
					case System.Windows.Forms.Keys.D9:
					case System.Windows.Forms.Keys.NumPad0:
					case System.Windows.Forms.Keys.NumPad1:
					case System.Windows.Forms.Keys.NumPad2:
					case System.Windows.Forms.Keys.NumPad3:
					case System.Windows.Forms.Keys.NumPad4:
					case System.Windows.Forms.Keys.NumPad5:
					case System.Windows.Forms.Keys.NumPad6:
					case System.Windows.Forms.Keys.NumPad7:
					case System.Windows.Forms.Keys.NumPad8:
					case System.Windows.Forms.Keys.NumPad9:
						// Digits are refused only once the text already holds eight or more
						// characters. For example, with 7 characters a digit is accepted and makes
						// 8, and the next digit is refused.
						mIsNonNumeric	= (nameEdit.TextLength >= 8);
						return;
					default:
						break;
				}
				System.Windows.Forms.Keys key = e.KeyCode;
				// Every other unshifted key except Delete and Backspace is refused, and shifted
				// keys keep the true set above.
				mIsNonNumeric = ( key != System.Windows.Forms.Keys.Delete ) && ( key != System.Windows.Forms.Keys.Back );
			}
		}

		private unsafe void nameEdit_KeyPress(System.Object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Cancels the character only for type 3; other types accept any input up to MaxLength.
			if ( mSettings->type == 3 && mIsNonNumeric )
				e.Handled	= true;
		}
		
		protected override void Dispose( bool disposing )
		{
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
	}
}
