/*
 * Exercises BatchResizeViewWin bound to one ResizeOptions inside a BatchSettings. Edits and unit
 * popups write straight into that struct. Key handlers filter characters by the units of the field
 * being typed in. The ICC profile popup stores its choice by name and finds it again from that
 * name.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using DortaLin;
using Xunit;

public unsafe class BatchResizeViewTests : UiTest
{
	[Fact]
	public void TypedSizesLandInTheOptions()
	{
		BatchSettings settings = new BatchSettings();
		// The view keeps the address of settings.file.resize, so settings must stay alive while
		// the view is used.
		BatchResizeViewWin view = new BatchResizeViewWin(&settings.file.resize);
		TextBox width = Field<TextBox>(view, "widthEdit");
		TextBox height = Field<TextBox>(view, "heightEdit");
		width.Text = "640";
		// ToString uses the current culture, so the text carries whatever decimal separator the
		// view expects.
		height.Text = (2.5).ToString();
		Field<ComboBox>(view, "heightType").SelectedIndex = 2;
		Assert.Equal(640, settings.file.resize.width);
		Assert.Equal(2.5, settings.file.resize.height);
		Assert.Equal(2, settings.file.resize.heightUnits);

		// "64x" does not parse, so width stays 640. On leave the text is reset from the stored
		// value.
		width.Text = "64x";
		Call(view, "widthEdit_Leave", null, EventArgs.Empty);
		Assert.Equal(640, settings.file.resize.width);
		Assert.Equal("640", width.Text);
		// An empty height is likewise restored to 2.5 on leave.
		height.Text = "";
		Call(view, "heightEdit_Leave", null, EventArgs.Empty);
		Assert.Equal((2.5).ToString(), height.Text);
	}

	[Fact]
	public void DecimalPointFollowsEachFieldsOwnUnits()
	{
		BatchSettings settings = new BatchSettings();
		BatchResizeViewWin view = new BatchResizeViewWin(&settings.file.resize);
		ComboBox widthType = Field<ComboBox>(view, "widthType");
		ComboBox heightType = Field<ComboBox>(view, "heightType");
		widthType.SelectedIndex = 0;
		heightType.SelectedIndex = 2;
		Field<TextBox>(view, "widthEdit").Text = "7";
		Field<TextBox>(view, "heightEdit").Text = "7";
		// Width units 0 reject a decimal point while height units 2 accept one: each edit follows
		// its own popup.
		Assert.False(Types(view, "widthEdit", Keys.OemPeriod, '.'));
		Assert.True(Types(view, "heightEdit", Keys.OemPeriod, '.'));
		Assert.True(Types(view, "widthEdit", Keys.D5, '5'));

		widthType.SelectedIndex = 3;
		heightType.SelectedIndex = 1;
		// After swapping units, width accepts the keypad decimal key and height rejects both '.'
		// and letters. Resolution always takes a point.
		Assert.True(Types(view, "widthEdit", Keys.Decimal, '.'));
		Assert.False(Types(view, "heightEdit", Keys.OemPeriod, '.'));
		Assert.False(Types(view, "heightEdit", Keys.A, 'a'));
		Assert.True(Types(view, "resolutionEdit", Keys.OemPeriod, '.'));

		CultureInfo culture = Application.CurrentCulture;
		// The view is built under de-DE and the culture is restored in finally, so later code is
		// unaffected.
		Application.CurrentCulture = new CultureInfo("de-DE");
		try {
			view = new BatchResizeViewWin(&settings.file.resize);
		} finally {
			Application.CurrentCulture = culture;
		}
		// The view keeps the separator of the culture it was built under: ',' passes and '.' does
		// not, even after the culture is restored.
		Field<TextBox>(view, "resolutionEdit").Text = "7";
		Assert.True(Types(view, "resolutionEdit", Keys.Oemcomma, ','));
		Assert.False(Types(view, "resolutionEdit", Keys.OemPeriod, '.'));
	}

	[Fact]
	public void ChosenProfileIsStoredByNameAndShownAgain()
	{
		BatchSettings settings = new BatchSettings();
		BatchResizeViewWin view = new BatchResizeViewWin(&settings.jpeg.resize);
		ComboBox profiles = Field<ComboBox>(view, "profileNamePopup");
		Assert.Equal(BatchSettings.GetICCProfileNames().Length, profiles.Items.Count);
		// The profile popup lists every name from GetICCProfileNames and stays disabled until
		// conversion is checked.
		Assert.False(profiles.Enabled);
		Field<CheckBox>(view, "convertProfileCheckbox").Checked = true;
		Assert.True(profiles.Enabled && settings.jpeg.resize.convertProfile);
		profiles.SelectedIndex = profiles.Items.Count - 1;
		string name = (string)profiles.SelectedItem;
		Assert.Equal(name, StdInterop.StdToSystemString(&settings.jpeg.resize.profileName));

		// Choosing index 0 stores that item's name. The chosen name is then written back, and
		// InitializeControls has to select the popup entry by that name.
		profiles.SelectedIndex = 0;
		StdInterop.SystemToStdString(name, &settings.jpeg.resize.profileName);
		view.InitializeControls();
		Assert.Equal(name, profiles.SelectedItem);
		Assert.True(Field<CheckBox>(view, "convertProfileCheckbox").Checked);
	}
}
