/*
 * Keeps one set of resize options, reached through the pointer mOptions, in step with this view's
 * controls. InitializeControls copies every field into the controls and then sets which controls
 * are enabled. Each edit box writes its parsed number back on every text change. Leaving a box
 * replaces its text with the stored value, so text that did not parse snaps back to the last good
 * number. Each unit popup writes its selected index straight into the matching byte field.
 */
#region Using declarations

using System;
using System.Globalization;
using System.Windows.Forms;

#endregion

namespace DortaLin
{
	// The members the constructor, the dialog and InitializeComponent call: after the pattern of
	// BatchJpegOptionsViewWin, TextChanged parses into the options and Leave rewrites the text from them.
	public partial class BatchResizeViewWin
	{
		private void PopulateICCProfiles()
		{
			// GetICCProfileNames returns the names sorted case-insensitively, with no exact
			// duplicates.
			profileNamePopup.Items.AddRange( BatchSettings.GetICCProfileNames() );
		}

		public unsafe void InitializeControls()
		{
			resizeCheckbox.Checked					= mOptions->resize;
			// These values use the current culture here and in ParseValue, so a decimal comma
			// works on such systems, while presets on disk use the invariant culture.
			widthEdit.Text							= Convert.ToString( mOptions->width, CultureInfo.CurrentCulture );
			heightEdit.Text							= Convert.ToString( mOptions->height, CultureInfo.CurrentCulture );
			resolutionEdit.Text						= Convert.ToString( mOptions->resolution, CultureInfo.CurrentCulture );
			widthType.SelectedIndex					= mOptions->widthUnits;
			heightType.SelectedIndex				= mOptions->heightUnits;
			resolutionType.SelectedIndex			= mOptions->resolutionUnits;
			convertProfileCheckbox.Checked			= mOptions->convertProfile;
			embedProfileCheckbox.Checked			= mOptions->embedProfile;
			// The profile is found by exact text, so a stored name missing from the list gives
			// index -1 and no selection.
			profileNamePopup.SelectedIndex			= profileNamePopup.Items.IndexOf( StdInterop.StdToSystemString( &mOptions->profileName ) );
			// Enabling runs last, after the checkboxes hold their stored state.
			SetResizeEnabled();
			SetProfileEnabled();
		}

		// Text that is no number leaves the value as it was.
		private static void ParseValue( string text, ref double value )
		{
			double number;
			// For example, "12abc" fails to parse and the width keeps its old number; leaving the
			// box then puts that number's text back.
			if ( double.TryParse( text, NumberStyles.Float, CultureInfo.CurrentCulture, out number ) )
			{
				value								= number;
			}
		}

		private unsafe void widthEdit_TextChanged(object sender, System.EventArgs e)
		{
			// Fires on every keystroke, so the struct follows the text as it is typed; an
			// intermediate such as "1" is stored until the next digit arrives.
			ParseValue( widthEdit.Text, ref mOptions->width );
		}

		private unsafe void widthEdit_Leave(object sender, System.EventArgs e)
		{
			widthEdit.Text							= Convert.ToString( mOptions->width, CultureInfo.CurrentCulture );
		}

		private unsafe void widthType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			mOptions->widthUnits					= (byte)widthType.SelectedIndex;
		}

		private unsafe void heightEdit_TextChanged(object sender, System.EventArgs e)
		{
			ParseValue( heightEdit.Text, ref mOptions->height );
		}

		private unsafe void heightEdit_Leave(object sender, System.EventArgs e)
		{
			heightEdit.Text							= Convert.ToString( mOptions->height, CultureInfo.CurrentCulture );
		}

		private unsafe void heightType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			mOptions->heightUnits					= (byte)heightType.SelectedIndex;
		}

		private unsafe void resolutionEdit_TextChanged(object sender, System.EventArgs e)
		{
			ParseValue( resolutionEdit.Text, ref mOptions->resolution );
		}

		private unsafe void resolutionEdit_Leave(object sender, System.EventArgs e)
		{
			resolutionEdit.Text						= Convert.ToString( mOptions->resolution, CultureInfo.CurrentCulture );
		}

		private unsafe void resolutionType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			mOptions->resolutionUnits				= (byte)resolutionType.SelectedIndex;
		}
	}
}
