/*
 * Edits a native BatchSettings struct in place through a pointer, shown as six tabs: processing
 * stack, input folder, output folder, naming rules, save options and watermark. The constructor
 * builds the controls and InitializeControls copies the settings into them; after that the change
 * handlers write each new value straight back into the struct. The Set*Enabled methods then
 * recompute which controls are enabled or visible, mostly from whether both source and destination
 * type are 0. Naming rows are BatchNamingViewWin instances kept packed at the front of a
 * fixed-size array, stacked vertically and matched one-to-one with the settings' namings. Tooltip
 * texts are collected into the dialog's own ToolTip and shown in the description box on mouse
 * hover.
 */
namespace DortaLin
{
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Text;

// 出力フォルダとリネームとリサイズと透かしなどを
// まとめて管理する窓を管理するクラス

public partial class BatchDialogWin : System.Windows.Forms.Form {

	// ******** 《 バッチ設定 》 ********

	private System.Windows.Forms.TabControl tab;
	private System.Windows.Forms.TabPage    tabPage1; // ○ 処理内容
	private System.Windows.Forms.TabPage    tabPage2; // ○ 入力フォルダ
	private System.Windows.Forms.TabPage    tabPage3; // ○ 出力フォルダ
	private System.Windows.Forms.TabPage    tabPage4; // ○ 名前やコメント
	private System.Windows.Forms.TabPage    tabPage5; // ○ 保存オプション
	private System.Windows.Forms.TabPage    tabPage6; // ○ 透かし

	// ******** 処理内容一覧セクション ** タブ １ ********

	private System.Windows.Forms.Label    stackTitle;
	/// <summary>
	/// Its five items come from resources; the first four can be chosen by index, and the rest must
	/// be matched by the stored event name.
	/// </summary>
	private System.Windows.Forms.ComboBox stackPopup;

	// ******** 入力フォルダセクション ** タブ ２ ********

	private System.Windows.Forms.Label    srcTypeTitle;
	private System.Windows.Forms.ComboBox srcTypePopup;
	private System.Windows.Forms.Button   srcChooseButton;
	private System.Windows.Forms.Label    srcPathTitle;
	private System.Windows.Forms.Label    srcPathText;
	private System.Windows.Forms.CheckBox srcFoldersCheckbox;

	// ******** 出力フォルダセクション ** タブ ３ ********

	private System.Windows.Forms.Label    dstTypeTitle;
	private System.Windows.Forms.ComboBox dstTypePopup;
	private System.Windows.Forms.Button   dstChooseButton;
	private System.Windows.Forms.Label    dstPathText;
	private System.Windows.Forms.Label    dstPathTitle;
	private System.Windows.Forms.CheckBox dstFoldersCheckbox;

	// ******** ファイル名やコメントセクション ** タブ ４ ********

	// 処理した結果作成されるファイルの名前やコメントなどは
	// ユーザによって複雑に設定されるようになっている
	// これを扱うのが BatchNamingViewWin クラス

	private BatchNamingViewWin[] mNamingViews;
	private System.Windows.Forms.Label    namingSampleTitle;
	private System.Windows.Forms.Label    namingSampleText;
	private System.Windows.Forms.Panel    namingViewPane;

	// ******** 保存オプションセクション ** タブ ５ ********

	private System.Windows.Forms.GroupBox     fileGroupbox;
	private System.Windows.Forms.Label        fileTypeTitle;
	private System.Windows.Forms.ComboBox     fileTypePopup;
	private System.Windows.Forms.Panel        fileOptionsPane;
	private System.Windows.Forms.CheckBox     fileFlattenCheckbox;
	private System.Windows.Forms.Panel        fileResizePane;
	private BatchResizeViewWin mFileResizeView;
	/// <summary>
	/// The JPEG and TIFF option views share the file pane; SetFilePaneEnabled shows at most one of
	/// them, depending on file.type.
	/// </summary>
	private BatchJpegOptionsViewWin mFileJpegOptionsView;
	private BatchTiffOptionsViewWin mFileTiffOptionsView;

	private System.Windows.Forms.GroupBox     jpegGroupbox;
	private System.Windows.Forms.CheckBox     jpegAdditionalCheckbox;
	private System.Windows.Forms.Panel        jpegOptionsPane;
	private BatchJpegOptionsViewWin mJpegJpegOptionsView;
	private System.Windows.Forms.Panel        jpegResizePane;
	private BatchResizeViewWin mJpegResizeView;

	// ******** 透かしオプションセクション ** タブ ６ ********

	private System.Windows.Forms.CheckBox     watermarkEnableCheckbox;
	private System.Windows.Forms.CheckBox     watermarkJpegOnlyCheckbox;
	private System.Windows.Forms.Label        watermarkPositionTitle;
	private System.Windows.Forms.ComboBox     watermarkPositionPopup;
	private System.Windows.Forms.Label        watermarkChooseTitle;
	private System.Windows.Forms.Button       watermarkChooseButton;
	private System.Windows.Forms.Label        watermarkPathTitle;
	private System.Windows.Forms.Label        watermarkPathText;

	private System.Windows.Forms.Button  applyButton;
	private System.Windows.Forms.Button  cancelButton;
	private System.Windows.Forms.Button  loadButton;
	private System.Windows.Forms.Button  saveButton;
	private System.Windows.Forms.Button  helpButton;

	private System.Windows.Forms.GroupBox	  descriptionGroupBox;
	private System.Windows.Forms.Label        descriptionText;

	/// <summary>
	/// Every tooltip text in the dialog ends up on this one instance, because MouseEnterHandler
	/// reads the description text from it.
	/// </summary>
	private System.Windows.Forms.ToolTip      toolTip;
	private System.ComponentModel.IContainer  components;

	// ******** 《 コンストラクタ 》 ********

	// unsafeで構造体を直接渡す

	unsafe private BatchSettings *mSettings;

	/// <summary>
	/// When false, only stack entry 0 may be selected by index; see InitializeControls.
	/// </summary>
	private bool mIsCurrentSettingsAvailable = false;

	unsafe public BatchDialogWin(BatchSettings *settings, bool isCurrentSettingAvailable) {
		// Required for Win Form Designer support

		mSettings = settings;

        // InitializeComponent must run first, since the two later calls read and change the
        // controls it creates. If any step throws, the half-built form is disposed before the
        // exception is rethrown.
        try {
			mIsCurrentSettingsAvailable = isCurrentSettingAvailable;
			InitializeComponent();
			InitializeDialog();
			InitializeControls();
		} catch (Exception) {
			base.Dispose(true);
			throw;
		}
	}

	// ******** 《 画面の初期化とか 》 ********

	private unsafe void InitializeControls() {

		int x, y, z;
		int stack = 0;
		if (mIsCurrentSettingsAvailable) {
				// With this flag set, indices 0 to 3 are taken as stored; otherwise only index 0
				// is taken directly.
				stack = 3; // 前回と一緒、を有効にして良い場合
		}

		// A larger index is not trusted. The stored event name is searched for among the items
		// after the directly selectable ones. For example, with stack 0 and an event name equal to
		// item 3, eventIndex is rewritten to 3. If there is no match, index 0 is used and the name
		// is cleared.
		if (mSettings->stackRecord.eventIndex <= stack) {
			stackPopup.SelectedIndex = mSettings->stackRecord.eventIndex;
		} else {
			unsafe {
				std.StdString *eventName = &mSettings->stackRecord.eventName;
				// The decoder is built to throw on invalid UTF-8 bytes, so a malformed stored name
				// makes this throw rather than giving a garbled string.
				string eventNameStr = new string(StdInterop.StdCStr(eventName), 0, (int) StdInterop.StdSize(eventName), new UTF8Encoding(true, true));
				z = 0;
				for (y = stack + 1; y < stackPopup.Items.Count; y++) {
					if (eventNameStr.Equals(stackPopup.Items[y])) {
						break;
					}
				}
				if (y < stackPopup.Items.Count) {
					z = y;
				}
				mSettings->stackRecord.eventIndex = z;
				stackPopup.SelectedIndex = z;
				if (z == 0) {
					StdInterop.StdClear(&mSettings->stackRecord.eventName);
				}
			}
		}

		// Assigning SelectedIndex or Checked raises the change handler only when the value
		// differs. Because the handler only writes back the same value, the explicit Set*Enabled
		// calls are still needed for the case where nothing changed.
		srcTypePopup.SelectedIndex = mSettings->src.type;
		unsafe {
			std.StdString *path = &mSettings->src.path;
			string str = new string(StdInterop.StdCStr(path), 0, (int) StdInterop.StdSize(path), new UTF8Encoding(true, true));
			srcPathText.Text = str;
		}
		srcFoldersCheckbox.Checked = mSettings->src.folders;
		SetSrcTabEnabled();

		dstTypePopup.SelectedIndex = mSettings->dst.type;
		unsafe {
			std.StdString *path = &mSettings->dst.path;
			string str = new string(StdInterop.StdCStr(path), 0, (int) StdInterop.StdSize(path), new UTF8Encoding(true, true));
			dstPathText.Text = str;
		}
		dstFoldersCheckbox.Checked = mSettings->dst.folders;
		SetDstTabEnabled();

		// Existing rows are taken out of the pane first, so running this method again does not
		// leave old rows on screen.
		for (x = 0; mNamingViews != null && x < mNamingViews.Length; ++x) {
			BatchNamingViewWin view = mNamingViews[x];
			if (view != null) {
				namingViewPane.Controls.Remove(view);
			}
		}
		mNamingViews = new BatchNamingViewWin[BatchSettings.kMaxNamings];
		BatchNamingViewWin it = null;
		// Each existing naming pointer is passed in, so AddBatchNamingViewAfter wraps it instead
		// of inserting a new naming; each row goes after the one added before it.
		for (z = 0; z < mSettings->GetNamingCount(); z++) {
			BatchSettings.BatchNaming *naming = mSettings->GetNaming(z);
			it = AddBatchNamingViewAfter(it, naming);
		}

		mFileResizeView.InitializeControls();
		mFileJpegOptionsView.InitializeControls();
		mFileTiffOptionsView.InitializeControls();

		fileTypePopup.SelectedIndex = mSettings->file.type;
		fileFlattenCheckbox.Checked = mSettings->file.flatten;

		mJpegResizeView.InitializeControls();
		mJpegJpegOptionsView.InitializeControls();
		jpegAdditionalCheckbox.Checked = mSettings->jpeg.enable;

		// Runs only after both file.type and jpeg.enable are in the struct, because the file and
		// JPEG panes read both.
		SetFileTypeTabEnabled();

		watermarkEnableCheckbox.Checked = mSettings->watermark.enable;
		watermarkJpegOnlyCheckbox.Checked = mSettings->watermark.jpegOnly;
		watermarkPositionPopup.SelectedIndex = mSettings->watermark.position;
		unsafe {
			std.StdString *path = &mSettings->watermark.path;
			string str = new string(StdInterop.StdCStr(path), 0, (int) StdInterop.StdSize(path), new UTF8Encoding(true, true));
			watermarkPathText.Text = str;
		}

		SetWatermarkTabEnabled();
	}

	// 入力フォルダのタブページのドロップダウンでドラッグ＆ドロップが選ばれていたら
	// パス選択の部分を無効化するとか

	unsafe private void SetSrcTabEnabled() {
		bool enable = (mSettings->src.type == 0);
		srcChooseButton.Enabled   = enable;
		srcPathTitle.Enabled      = enable;
		srcPathText.Enabled       = enable;
		srcFoldersCheckbox.Enabled     = enable;
	}

	// 入力フォルダでドラッグ＆ドロップが選ばれたら
	// 出力フォルダの種類を選べなくするとか
	//
	// 入力フォルダか出力フォルダがドラッグ＆ドロップだったら
	// パス選択の部分を無効化するとか

	unsafe private void SetDstTabEnabled()
	{
		// The output type can only be chosen when the input type is 0. The output path controls
		// need both types to be 0.
		bool enable = (mSettings->src.type == 0);
		dstTypeTitle.Enabled  = enable;
		dstTypePopup.Enabled  = enable;

		enable = (mSettings->src.type == 0 && mSettings->dst.type == 0);
		dstChooseButton.Enabled   = enable;
		dstPathTitle.Enabled = enable;
		dstPathText.Enabled  = enable;
		dstFoldersCheckbox.Enabled = enable;
	}

	// ファイル名やコメントのタブを無効にするとか

	unsafe private void SetNamingTabEnabled() {
		bool enable = (mSettings->src.type == 0 && mSettings->dst.type == 0);
		int naming_count = CountNamingViews();
		for (int x = 0; x < naming_count; ++x) {
			BatchNamingViewWin namingView = mNamingViews[x];
			if (namingView != null) {
				namingView.SetEnabled(enable);
			}
		}
		namingSampleTitle.Enabled = enable;
		namingSampleText.Enabled = enable;
	}

	private void SetFileTypeTabEnabled() {
		SetFilePaneEnabled();
		SetJpegPaneEnabled();
	}

	unsafe private void SetFilePaneEnabled() {
		bool enable = (mSettings->src.type == 0 && mSettings->dst.type == 0);
		fileGroupbox.Enabled = enable;
		// This checkbox sits inside fileGroupbox, so it is also greyed out whenever the group is
		// disabled, whatever this line sets.
		fileFlattenCheckbox.Enabled = (mSettings->file.type != 3);
		mFileResizeView.SetEnabled(enable);
		mFileJpegOptionsView.Visible = (mSettings->file.type == 3);
		mFileTiffOptionsView.Visible = (mSettings->file.type == 2);
		mFileJpegOptionsView.SetEnabled(enable);
		mFileTiffOptionsView.SetEnabled(enable);
	}

	unsafe private void SetJpegPaneEnabled() {
		bool enable;
		bool sub_enable;
		enable = (mSettings->src.type == 0 && mSettings->dst.type == 0);
		jpegGroupbox.Enabled = enable;
		// The JPEG sub-views need both the group condition and the additional-JPEG checkbox.
		sub_enable = enable && mSettings->jpeg.enable;
		mJpegResizeView.SetEnabled(sub_enable);
		mJpegJpegOptionsView.SetEnabled(sub_enable);
	}

	unsafe private void SetWatermarkTabEnabled() {
		watermarkEnableCheckbox.Enabled = true;
		bool enable = mSettings->watermark.enable;
		// Only this checkbox depends on the JPEG and folder settings; the other watermark controls
		// follow watermark.enable alone.
		watermarkJpegOnlyCheckbox.Enabled = enable && mSettings->jpeg.enable && (mSettings->src.type == 0) && (mSettings->dst.type == 0);
		watermarkPositionTitle.Enabled = enable;
		watermarkPositionPopup.Enabled = enable;
		watermarkChooseTitle.Enabled = enable;
		watermarkChooseButton.Enabled = enable;
		watermarkPathTitle.Enabled = enable;
		watermarkPathText.Enabled = enable;
	}

	// ******** 《 ツールチップ 》 ********

	// フォーム内のコントロールに設定された ToolTip をまとめて描画したり、それを使って説明欄を描画するマウスイベントを登録するルーチン

	// 名前は GetToolTip() だけど普通に toolTip クラスのインスタンスを返してるだけ

	protected ToolTip GetToolTip() {
		return toolTip;
	}

	// 'control' argument precedes 'toolTip' argument since 'this.toolTip==toolTip' usually.

	protected void AddToolTipsFromControl(Control control, ToolTip toolTip) {
		// Walks the control tree depth-first. Controls with tooltip text get hover handlers that
		// feed the description box, and the text is moved onto this dialog's ToolTip.
		if (control != null) {
			int count = 0;
			string toolTipText = toolTip.GetToolTip(control);
			if (toolTipText != null) {
				control.MouseEnter += new EventHandler(this.MouseEnterHandler);
				control.MouseLeave += new EventHandler(this.MouseLeaveHandler);
				ToolTip owner = this.toolTip;
				if (owner != toolTip) {
					// そしてツールチップを親の Tool Tip 部品に受け継いだら
					owner.SetToolTip(control, toolTipText);
					// The text is cleared on the source ToolTip so it is held by the dialog's
					// ToolTip only.
					toolTip.SetToolTip(control, null);
				}
			}
			Control.ControlCollection controls = control.Controls;
			if (controls != null) {
				count = controls.Count;
				for (int x = 0; x < count; ++x) {
					AddToolTipsFromControl(controls[x], toolTip);
				}
			}
		}
	}

	/// <summary>
	/// Clears this dialog's tooltip text for a control and all of its descendants;
	/// AddBatchNamingViewAfter filled it in the first place.
	/// </summary>
	protected void DelToolTipsForControl(Control control) {
		if (control != null) {
			if (toolTip.GetToolTip(control) != null) {
				toolTip.SetToolTip(control, null);
			}
			Control.ControlCollection controls = control.Controls;
			if (controls != null) {
				int count = controls.Count;
				for (int x = 0; x < count; ++x) {
					DelToolTipsForControl(controls[x]);
				}
			}
		}
	}
	/// <summary>
	/// Shows the hovered control's tooltip text in the description box; MouseLeaveHandler clears it
	/// again.
	/// </summary>
	protected void MouseEnterHandler(object sender, System.EventArgs e) {
		descriptionText.Text = toolTip.GetToolTip((Control) sender);
	}
	protected void MouseLeaveHandler(object sender, System.EventArgs e) {
		descriptionText.Text = "";
	}

	// ******** 《 可変長画面, 処理ステップ一覧 》 ********

	public int CountNamingViews() {
		// Because the array is kept packed, this count is also the slot of the first empty entry.
		int count = 0;
		for (int x = 0; mNamingViews != null && x < mNamingViews.Length; ++x) {
			count += (mNamingViews[x] != null) ? 1 : 0;
		}
		return count;
	}
	/// <summary>
	/// Inserts a row just after view, or at slot 0 when view is null or not in the array. A null
	/// settings pointer means a new naming is inserted into the struct at the same index, so rows
	/// and namings stay aligned. The new row is placed at height times index.
	/// </summary>
	unsafe public BatchNamingViewWin AddBatchNamingViewAfter(BatchNamingViewWin view, BatchSettings.BatchNaming *settings) {
		BatchNamingViewWin newView;
		int index, end;
		BatchNamingViewWin[] views = mNamingViews;
		int capacity = views.Length;
		if (view != null) {
			index = Array.IndexOf(views, view) + 1;
		} else {
			index = 0;
		}
		if (settings == null) {
			settings = mSettings->InsertNaming(index);
		}
		newView = new BatchNamingViewWin(this, settings);
		newView.Location = new System.Drawing.Point(0, newView.Size.Height * index);
		namingViewPane.Controls.Add(newView);

		BatchNamingViewWin temp;
		temp = newView;
		end = index;
		// Ripple insertion: each slot takes the previous occupant, which moves down by one row
		// height. For example, with [A, B, empty] and insertion after A, the new row takes slot 1,
		// B moves to slot 2, and B's Y grows by one height.
		for (index = end; index < capacity; ++index) {
			views = mNamingViews;
			BatchNamingViewWin o = views[index];
			views[index] = temp;
			temp = o;
			if (o != null) {
				Point location = o.Location;
				int height = newView.Size.Height;
				location.Y += height;
				o.Location = location;
			}
		}
		// Row count and order have changed, so the sample text, enable states, tab order and
		// tooltips are refreshed.
		UpdateNamingSampleText();
		SetNamingTabEnabled();
		AssignTabIndexes();
		AddToolTipsFromControl(newView, newView.GetToolTip());
		return newView;
	}
	// AddBatchNamingViewAfter() とは逆順の工程になる
	unsafe public void DelBatchNamingView(BatchNamingViewWin view) {

		int index, end;
		BatchNamingViewWin it;
		int naming_count = CountNamingViews();
		
		int found = Array.IndexOf(mNamingViews, view);

		// At least one naming row always remains, and a view that is not in the array is ignored.
		if (naming_count <= 1 || found == -1) {
			return;
		}
		int height = view.Size.Height;

		namingViewPane.Controls.Remove(view);
		mNamingViews[found] = null;

		end = found + 1;
		// Packs the array again. For example, with [A, B, C] and B removed, C moves to slot 1 and
		// up by one height. The loop bound is the count taken before removal, which covers every
		// slot that was occupied.
		for (index = end; index < naming_count; ++index) {
			it = mNamingViews[index];
			if (it == null) {
				continue;
			}
			Point location = it.Location;
			location.Y -= height;
			it.Location = location;
			mNamingViews[index-1] = it;
			mNamingViews[index] = null;
		}

		// The naming at the same index is removed from the struct, so views and namings stay
		// aligned.
		mSettings->RemoveNaming(found);

		UpdateNamingSampleText();
		SetNamingTabEnabled();
		AssignTabIndexes();
		// The view is disposed only after it has left the pane and the array.
		DelToolTipsForControl(view);
		view.Dispose();
	}

	public void AssignTabIndexes()
	{
		// Tab order follows array slot order, which matches the vertical order on screen.
		int capacity = mNamingViews.Length;
		for (int x = 0; x < capacity; ++x) {
			BatchNamingViewWin it = mNamingViews[x];
			if (it != null) {
				it.TabIndex = x;
			}
		}
	}

	// ***** 以降画面デザインツールが吐き出したコード *****

	protected override void Dispose( bool disposing )
	{
		// Disposing the container also disposes the ToolTip built on it. The finally block makes
		// sure the base form is disposed even if that throws.
		if( disposing )
		{
			try
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			finally
			{
				base.Dispose( true );
			}
		}
		else {
			base.Dispose( false );
		}
	}

	/// <summary>
	/// Texts, layout and list items come from the form's resources; every change handler below is
	/// wired up here.
	/// </summary>
	private void InitializeComponent()
	{
		this.components = new System.ComponentModel.Container();
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BatchDialogWin));
		this.tab = new System.Windows.Forms.TabControl();
		this.tabPage1 = new System.Windows.Forms.TabPage();
		this.stackPopup = new System.Windows.Forms.ComboBox();
		this.stackTitle = new System.Windows.Forms.Label();
		this.tabPage2 = new System.Windows.Forms.TabPage();
		this.srcFoldersCheckbox = new System.Windows.Forms.CheckBox();
		this.srcPathText = new System.Windows.Forms.Label();
		this.srcPathTitle = new System.Windows.Forms.Label();
		this.srcTypePopup = new System.Windows.Forms.ComboBox();
		this.srcChooseButton = new System.Windows.Forms.Button();
		this.srcTypeTitle = new System.Windows.Forms.Label();
		this.tabPage3 = new System.Windows.Forms.TabPage();
		this.dstFoldersCheckbox = new System.Windows.Forms.CheckBox();
		this.dstPathText = new System.Windows.Forms.Label();
		this.dstPathTitle = new System.Windows.Forms.Label();
		this.dstChooseButton = new System.Windows.Forms.Button();
		this.dstTypePopup = new System.Windows.Forms.ComboBox();
		this.dstTypeTitle = new System.Windows.Forms.Label();
		this.tabPage4 = new System.Windows.Forms.TabPage();
		this.namingViewPane = new System.Windows.Forms.Panel();
		this.namingSampleText = new System.Windows.Forms.Label();
		this.namingSampleTitle = new System.Windows.Forms.Label();
		this.tabPage5 = new System.Windows.Forms.TabPage();
		this.jpegGroupbox = new System.Windows.Forms.GroupBox();
		this.jpegOptionsPane = new System.Windows.Forms.Panel();
		this.jpegAdditionalCheckbox = new System.Windows.Forms.CheckBox();
		this.jpegResizePane = new System.Windows.Forms.Panel();
		this.fileGroupbox = new System.Windows.Forms.GroupBox();
		this.fileOptionsPane = new System.Windows.Forms.Panel();
		this.fileFlattenCheckbox = new System.Windows.Forms.CheckBox();
		this.fileTypePopup = new System.Windows.Forms.ComboBox();
		this.fileTypeTitle = new System.Windows.Forms.Label();
		this.fileResizePane = new System.Windows.Forms.Panel();
		this.tabPage6 = new System.Windows.Forms.TabPage();
		this.watermarkPathText = new System.Windows.Forms.Label();
		this.watermarkPathTitle = new System.Windows.Forms.Label();
		this.watermarkChooseButton = new System.Windows.Forms.Button();
		this.watermarkChooseTitle = new System.Windows.Forms.Label();
		this.watermarkPositionTitle = new System.Windows.Forms.Label();
		this.watermarkPositionPopup = new System.Windows.Forms.ComboBox();
		this.watermarkJpegOnlyCheckbox = new System.Windows.Forms.CheckBox();
		this.watermarkEnableCheckbox = new System.Windows.Forms.CheckBox();
		this.applyButton = new System.Windows.Forms.Button();
		this.cancelButton = new System.Windows.Forms.Button();
		this.loadButton = new System.Windows.Forms.Button();
		this.saveButton = new System.Windows.Forms.Button();
		this.descriptionGroupBox = new System.Windows.Forms.GroupBox();
		this.descriptionText = new System.Windows.Forms.Label();
		this.helpButton = new System.Windows.Forms.Button();
		this.toolTip = new System.Windows.Forms.ToolTip(this.components);
		this.tab.SuspendLayout();
		this.tabPage1.SuspendLayout();
		this.tabPage2.SuspendLayout();
		this.tabPage3.SuspendLayout();
		this.tabPage4.SuspendLayout();
		this.tabPage5.SuspendLayout();
		this.jpegGroupbox.SuspendLayout();
		this.fileGroupbox.SuspendLayout();
		this.tabPage6.SuspendLayout();
		this.descriptionGroupBox.SuspendLayout();
		this.SuspendLayout();
		// 
		// tab
		// 
		this.tab.Controls.Add(this.tabPage1);
		this.tab.Controls.Add(this.tabPage2);
		this.tab.Controls.Add(this.tabPage3);
		this.tab.Controls.Add(this.tabPage4);
		this.tab.Controls.Add(this.tabPage5);
		this.tab.Controls.Add(this.tabPage6);
		resources.ApplyResources(this.tab, "tab");
		this.tab.Name = "tab";
		this.tab.SelectedIndex = 0;
		// 
		// tabPage1
		// 
		this.tabPage1.Controls.Add(this.stackPopup);
		this.tabPage1.Controls.Add(this.stackTitle);
		resources.ApplyResources(this.tabPage1, "tabPage1");
		this.tabPage1.Name = "tabPage1";
		this.tabPage1.UseVisualStyleBackColor = true;
		// 
		// stackPopup
		// 
		this.stackPopup.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.stackPopup.FormattingEnabled = true;
		this.stackPopup.Items.AddRange(new object[] {
				resources.GetString("stackPopup.Items"),
				resources.GetString("stackPopup.Items1"),
				resources.GetString("stackPopup.Items2"),
				resources.GetString("stackPopup.Items3"),
				resources.GetString("stackPopup.Items4")});
		resources.ApplyResources(this.stackPopup, "stackPopup");
		this.stackPopup.Name = "stackPopup";
		this.toolTip.SetToolTip(this.stackPopup, resources.GetString("stackPopup.ToolTip"));
		this.stackPopup.SelectedIndexChanged += new System.EventHandler(this.stackPopup_SelectedIndexChanged);
		// 
		// stackTitle
		// 
		resources.ApplyResources(this.stackTitle, "stackTitle");
		this.stackTitle.Name = "stackTitle";
		// 
		// tabPage2
		// 
		this.tabPage2.Controls.Add(this.srcFoldersCheckbox);
		this.tabPage2.Controls.Add(this.srcPathText);
		this.tabPage2.Controls.Add(this.srcPathTitle);
		this.tabPage2.Controls.Add(this.srcTypePopup);
		this.tabPage2.Controls.Add(this.srcChooseButton);
		this.tabPage2.Controls.Add(this.srcTypeTitle);
		resources.ApplyResources(this.tabPage2, "tabPage2");
		this.tabPage2.Name = "tabPage2";
		this.tabPage2.UseVisualStyleBackColor = true;
		// 
		// srcFoldersCheckbox
		// 
		resources.ApplyResources(this.srcFoldersCheckbox, "srcFoldersCheckbox");
		this.srcFoldersCheckbox.Name = "srcFoldersCheckbox";
		this.toolTip.SetToolTip(this.srcFoldersCheckbox, resources.GetString("srcFoldersCheckbox.ToolTip"));
		this.srcFoldersCheckbox.UseVisualStyleBackColor = true;
		this.srcFoldersCheckbox.CheckedChanged += new System.EventHandler(this.srcFoldersCheckbox_CheckedChanged);
		// 
		// srcPathText
		// 
		resources.ApplyResources(this.srcPathText, "srcPathText");
		this.srcPathText.Name = "srcPathText";
		this.toolTip.SetToolTip(this.srcPathText, resources.GetString("srcPathText.ToolTip"));
		// 
		// srcPathTitle
		// 
		resources.ApplyResources(this.srcPathTitle, "srcPathTitle");
		this.srcPathTitle.Name = "srcPathTitle";
		// 
		// srcTypePopup
		// 
		this.srcTypePopup.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.srcTypePopup.FormattingEnabled = true;
		this.srcTypePopup.Items.AddRange(new object[] {
				resources.GetString("srcTypePopup.Items"),
				resources.GetString("srcTypePopup.Items1")});
		resources.ApplyResources(this.srcTypePopup, "srcTypePopup");
		this.srcTypePopup.Name = "srcTypePopup";
		this.toolTip.SetToolTip(this.srcTypePopup, resources.GetString("srcTypePopup.ToolTip"));
		this.srcTypePopup.SelectedIndexChanged += new System.EventHandler(this.srcTypePopup_SelectedIndexChanged);
		// 
		// srcChooseButton
		// 
		resources.ApplyResources(this.srcChooseButton, "srcChooseButton");
		this.srcChooseButton.Name = "srcChooseButton";
		this.toolTip.SetToolTip(this.srcChooseButton, resources.GetString("srcChooseButton.ToolTip"));
		this.srcChooseButton.UseVisualStyleBackColor = true;
		this.srcChooseButton.Click += new System.EventHandler(this.srcChooseButton_Click);
		// 
		// srcTypeTitle
		// 
		resources.ApplyResources(this.srcTypeTitle, "srcTypeTitle");
		this.srcTypeTitle.Name = "srcTypeTitle";
		this.toolTip.SetToolTip(this.srcTypeTitle, resources.GetString("srcTypeTitle.ToolTip"));
		// 
		// tabPage3
		// 
		this.tabPage3.Controls.Add(this.dstFoldersCheckbox);
		this.tabPage3.Controls.Add(this.dstPathText);
		this.tabPage3.Controls.Add(this.dstPathTitle);
		this.tabPage3.Controls.Add(this.dstChooseButton);
		this.tabPage3.Controls.Add(this.dstTypePopup);
		this.tabPage3.Controls.Add(this.dstTypeTitle);
		resources.ApplyResources(this.tabPage3, "tabPage3");
		this.tabPage3.Name = "tabPage3";
		this.tabPage3.UseVisualStyleBackColor = true;
		// 
		// dstFoldersCheckbox
		// 
		resources.ApplyResources(this.dstFoldersCheckbox, "dstFoldersCheckbox");
		this.dstFoldersCheckbox.Name = "dstFoldersCheckbox";
		this.toolTip.SetToolTip(this.dstFoldersCheckbox, resources.GetString("dstFoldersCheckbox.ToolTip"));
		this.dstFoldersCheckbox.UseVisualStyleBackColor = true;
		this.dstFoldersCheckbox.CheckedChanged += new System.EventHandler(this.dstFoldersCheckbox_CheckedChanged);
		// 
		// dstPathText
		// 
		resources.ApplyResources(this.dstPathText, "dstPathText");
		this.dstPathText.Name = "dstPathText";
		this.toolTip.SetToolTip(this.dstPathText, resources.GetString("dstPathText.ToolTip"));
		// 
		// dstPathTitle
		// 
		resources.ApplyResources(this.dstPathTitle, "dstPathTitle");
		this.dstPathTitle.Name = "dstPathTitle";
		// 
		// dstChooseButton
		// 
		resources.ApplyResources(this.dstChooseButton, "dstChooseButton");
		this.dstChooseButton.Name = "dstChooseButton";
		this.toolTip.SetToolTip(this.dstChooseButton, resources.GetString("dstChooseButton.ToolTip"));
		this.dstChooseButton.UseVisualStyleBackColor = true;
		this.dstChooseButton.Click += new System.EventHandler(this.dstChooseButton_Click);
		// 
		// dstTypePopup
		// 
		this.dstTypePopup.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.dstTypePopup.FormattingEnabled = true;
		this.dstTypePopup.Items.AddRange(new object[] {
				resources.GetString("dstTypePopup.Items"),
				resources.GetString("dstTypePopup.Items1")});
		resources.ApplyResources(this.dstTypePopup, "dstTypePopup");
		this.dstTypePopup.Name = "dstTypePopup";
		this.toolTip.SetToolTip(this.dstTypePopup, resources.GetString("dstTypePopup.ToolTip"));
		this.dstTypePopup.SelectedIndexChanged += new System.EventHandler(this.dstTypePopup_SelectedIndexChanged);
		// 
		// dstTypeTitle
		// 
		resources.ApplyResources(this.dstTypeTitle, "dstTypeTitle");
		this.dstTypeTitle.Name = "dstTypeTitle";
		this.toolTip.SetToolTip(this.dstTypeTitle, resources.GetString("dstTypeTitle.ToolTip"));
		// 
		// tabPage4
		// 
		this.tabPage4.Controls.Add(this.namingViewPane);
		this.tabPage4.Controls.Add(this.namingSampleText);
		this.tabPage4.Controls.Add(this.namingSampleTitle);
		resources.ApplyResources(this.tabPage4, "tabPage4");
		this.tabPage4.Name = "tabPage4";
		this.tabPage4.UseVisualStyleBackColor = true;
		// 
		// namingViewPane
		// 
		resources.ApplyResources(this.namingViewPane, "namingViewPane");
		this.namingViewPane.Name = "namingViewPane";
		// 
		// namingSampleText
		// 
		resources.ApplyResources(this.namingSampleText, "namingSampleText");
		this.namingSampleText.Name = "namingSampleText";
		this.toolTip.SetToolTip(this.namingSampleText, resources.GetString("namingSampleText.ToolTip"));
		// 
		// namingSampleTitle
		// 
		resources.ApplyResources(this.namingSampleTitle, "namingSampleTitle");
		this.namingSampleTitle.Name = "namingSampleTitle";
		// 
		// tabPage5
		// 
		this.tabPage5.Controls.Add(this.jpegGroupbox);
		this.tabPage5.Controls.Add(this.fileGroupbox);
		resources.ApplyResources(this.tabPage5, "tabPage5");
		this.tabPage5.Name = "tabPage5";
		this.tabPage5.UseVisualStyleBackColor = true;
		// 
		// jpegGroupbox
		// 
		this.jpegGroupbox.Controls.Add(this.jpegOptionsPane);
		this.jpegGroupbox.Controls.Add(this.jpegAdditionalCheckbox);
		this.jpegGroupbox.Controls.Add(this.jpegResizePane);
		resources.ApplyResources(this.jpegGroupbox, "jpegGroupbox");
		this.jpegGroupbox.Name = "jpegGroupbox";
		this.jpegGroupbox.TabStop = false;
		// 
		// jpegOptionsPane
		// 
		resources.ApplyResources(this.jpegOptionsPane, "jpegOptionsPane");
		this.jpegOptionsPane.Name = "jpegOptionsPane";
		// 
		// jpegAdditionalCheckbox
		// 
		resources.ApplyResources(this.jpegAdditionalCheckbox, "jpegAdditionalCheckbox");
		this.jpegAdditionalCheckbox.Name = "jpegAdditionalCheckbox";
		this.toolTip.SetToolTip(this.jpegAdditionalCheckbox, resources.GetString("jpegAdditionalCheckbox.ToolTip"));
		this.jpegAdditionalCheckbox.UseVisualStyleBackColor = true;
		this.jpegAdditionalCheckbox.CheckedChanged += new System.EventHandler(this.jpegAdditionalCheckbox_CheckedChanged);
		// 
		// jpegResizePane
		// 
		resources.ApplyResources(this.jpegResizePane, "jpegResizePane");
		this.jpegResizePane.Name = "jpegResizePane";
		// 
		// fileGroupbox
		// 
		this.fileGroupbox.Controls.Add(this.fileOptionsPane);
		this.fileGroupbox.Controls.Add(this.fileFlattenCheckbox);
		this.fileGroupbox.Controls.Add(this.fileTypePopup);
		this.fileGroupbox.Controls.Add(this.fileTypeTitle);
		this.fileGroupbox.Controls.Add(this.fileResizePane);
		resources.ApplyResources(this.fileGroupbox, "fileGroupbox");
		this.fileGroupbox.Name = "fileGroupbox";
		this.fileGroupbox.TabStop = false;
		// 
		// fileOptionsPane
		// 
		resources.ApplyResources(this.fileOptionsPane, "fileOptionsPane");
		this.fileOptionsPane.Name = "fileOptionsPane";
		// 
		// fileFlattenCheckbox
		// 
		resources.ApplyResources(this.fileFlattenCheckbox, "fileFlattenCheckbox");
		this.fileFlattenCheckbox.Name = "fileFlattenCheckbox";
		this.toolTip.SetToolTip(this.fileFlattenCheckbox, resources.GetString("fileFlattenCheckbox.ToolTip"));
		this.fileFlattenCheckbox.UseVisualStyleBackColor = true;
		this.fileFlattenCheckbox.CheckedChanged += new System.EventHandler(this.fileFlattenCheckbox_CheckedChanged);
		// 
		// fileTypePopup
		// 
		this.fileTypePopup.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.fileTypePopup.FormattingEnabled = true;
		this.fileTypePopup.Items.AddRange(new object[] {
				resources.GetString("fileTypePopup.Items"),
				resources.GetString("fileTypePopup.Items1"),
				resources.GetString("fileTypePopup.Items2"),
				resources.GetString("fileTypePopup.Items3")});
		resources.ApplyResources(this.fileTypePopup, "fileTypePopup");
		this.fileTypePopup.Name = "fileTypePopup";
		this.toolTip.SetToolTip(this.fileTypePopup, resources.GetString("fileTypePopup.ToolTip"));
		this.fileTypePopup.SelectedIndexChanged += new System.EventHandler(this.fileTypePopup_SelectedIndexChanged);
		// 
		// fileTypeTitle
		// 
		resources.ApplyResources(this.fileTypeTitle, "fileTypeTitle");
		this.fileTypeTitle.Name = "fileTypeTitle";
		// 
		// fileResizePane
		// 
		resources.ApplyResources(this.fileResizePane, "fileResizePane");
		this.fileResizePane.Name = "fileResizePane";
		// 
		// tabPage6
		// 
		this.tabPage6.Controls.Add(this.watermarkPathText);
		this.tabPage6.Controls.Add(this.watermarkPathTitle);
		this.tabPage6.Controls.Add(this.watermarkChooseButton);
		this.tabPage6.Controls.Add(this.watermarkChooseTitle);
		this.tabPage6.Controls.Add(this.watermarkPositionTitle);
		this.tabPage6.Controls.Add(this.watermarkPositionPopup);
		this.tabPage6.Controls.Add(this.watermarkJpegOnlyCheckbox);
		this.tabPage6.Controls.Add(this.watermarkEnableCheckbox);
		resources.ApplyResources(this.tabPage6, "tabPage6");
		this.tabPage6.Name = "tabPage6";
		this.tabPage6.UseVisualStyleBackColor = true;
		// 
		// watermarkPathText
		// 
		resources.ApplyResources(this.watermarkPathText, "watermarkPathText");
		this.watermarkPathText.Name = "watermarkPathText";
		this.toolTip.SetToolTip(this.watermarkPathText, resources.GetString("watermarkPathText.ToolTip"));
		// 
		// watermarkPathTitle
		// 
		resources.ApplyResources(this.watermarkPathTitle, "watermarkPathTitle");
		this.watermarkPathTitle.Name = "watermarkPathTitle";
		// 
		// watermarkChooseButton
		// 
		resources.ApplyResources(this.watermarkChooseButton, "watermarkChooseButton");
		this.watermarkChooseButton.Name = "watermarkChooseButton";
		this.toolTip.SetToolTip(this.watermarkChooseButton, resources.GetString("watermarkChooseButton.ToolTip"));
		this.watermarkChooseButton.UseVisualStyleBackColor = true;
		this.watermarkChooseButton.Click += new System.EventHandler(this.watermarkChooseButton_Click);
		// 
		// watermarkChooseTitle
		// 
		resources.ApplyResources(this.watermarkChooseTitle, "watermarkChooseTitle");
		this.watermarkChooseTitle.Name = "watermarkChooseTitle";
		this.toolTip.SetToolTip(this.watermarkChooseTitle, resources.GetString("watermarkChooseTitle.ToolTip"));
		// 
		// watermarkPositionTitle
		// 
		resources.ApplyResources(this.watermarkPositionTitle, "watermarkPositionTitle");
		this.watermarkPositionTitle.Name = "watermarkPositionTitle";
		this.toolTip.SetToolTip(this.watermarkPositionTitle, resources.GetString("watermarkPositionTitle.ToolTip"));
		// 
		// watermarkPositionPopup
		// 
		this.watermarkPositionPopup.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.watermarkPositionPopup.FormattingEnabled = true;
		this.watermarkPositionPopup.Items.AddRange(new object[] {
				resources.GetString("watermarkPositionPopup.Items"),
				resources.GetString("watermarkPositionPopup.Items1"),
				resources.GetString("watermarkPositionPopup.Items2"),
				resources.GetString("watermarkPositionPopup.Items3"),
				resources.GetString("watermarkPositionPopup.Items4")});
		resources.ApplyResources(this.watermarkPositionPopup, "watermarkPositionPopup");
		this.watermarkPositionPopup.Name = "watermarkPositionPopup";
		this.toolTip.SetToolTip(this.watermarkPositionPopup, resources.GetString("watermarkPositionPopup.ToolTip"));
		this.watermarkPositionPopup.SelectedIndexChanged += new System.EventHandler(this.watermarkPositionPopup_SelectedIndexChanged);
		// 
		// watermarkJpegOnlyCheckbox
		// 
		resources.ApplyResources(this.watermarkJpegOnlyCheckbox, "watermarkJpegOnlyCheckbox");
		this.watermarkJpegOnlyCheckbox.Name = "watermarkJpegOnlyCheckbox";
		this.toolTip.SetToolTip(this.watermarkJpegOnlyCheckbox, resources.GetString("watermarkJpegOnlyCheckbox.ToolTip"));
		this.watermarkJpegOnlyCheckbox.UseVisualStyleBackColor = true;
		this.watermarkJpegOnlyCheckbox.CheckedChanged += new System.EventHandler(this.watermarkJpegOnlyCheckbox_CheckedChanged);
		// 
		// watermarkEnableCheckbox
		// 
		resources.ApplyResources(this.watermarkEnableCheckbox, "watermarkEnableCheckbox");
		this.watermarkEnableCheckbox.Name = "watermarkEnableCheckbox";
		this.toolTip.SetToolTip(this.watermarkEnableCheckbox, resources.GetString("watermarkEnableCheckbox.ToolTip"));
		this.watermarkEnableCheckbox.UseVisualStyleBackColor = true;
		this.watermarkEnableCheckbox.CheckedChanged += new System.EventHandler(this.watermarkEnableCheckbox_CheckedChanged);
		// 
		// applyButton
		// 
		resources.ApplyResources(this.applyButton, "applyButton");
		this.applyButton.Name = "applyButton";
		this.toolTip.SetToolTip(this.applyButton, resources.GetString("applyButton.ToolTip"));
		this.applyButton.UseVisualStyleBackColor = true;
		this.applyButton.Click += new System.EventHandler(this.applyButton_Click);
		// 
		// cancelButton
		// 
		resources.ApplyResources(this.cancelButton, "cancelButton");
		this.cancelButton.Name = "cancelButton";
		this.toolTip.SetToolTip(this.cancelButton, resources.GetString("cancelButton.ToolTip"));
		this.cancelButton.UseVisualStyleBackColor = true;
		this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
		// 
		// loadButton
		// 
		resources.ApplyResources(this.loadButton, "loadButton");
		this.loadButton.Name = "loadButton";
		this.toolTip.SetToolTip(this.loadButton, resources.GetString("loadButton.ToolTip"));
		this.loadButton.UseVisualStyleBackColor = true;
		this.loadButton.Click += new System.EventHandler(this.loadButton_Click);
		// 
		// saveButton
		// 
		resources.ApplyResources(this.saveButton, "saveButton");
		this.saveButton.Name = "saveButton";
		this.toolTip.SetToolTip(this.saveButton, resources.GetString("saveButton.ToolTip"));
		this.saveButton.UseVisualStyleBackColor = true;
		this.saveButton.Click += new System.EventHandler(this.saveButton_Click);
		// 
		// descriptionGroupBox
		// 
		this.descriptionGroupBox.Controls.Add(this.descriptionText);
		resources.ApplyResources(this.descriptionGroupBox, "descriptionGroupBox");
		this.descriptionGroupBox.Name = "descriptionGroupBox";
		this.descriptionGroupBox.TabStop = false;
		// 
		// descriptionText
		// 
		resources.ApplyResources(this.descriptionText, "descriptionText");
		this.descriptionText.Name = "descriptionText";
		// 
		// helpButton
		// 
		resources.ApplyResources(this.helpButton, "helpButton");
		this.helpButton.Name = "helpButton";
		this.toolTip.SetToolTip(this.helpButton, resources.GetString("helpButton.ToolTip"));
		this.helpButton.UseVisualStyleBackColor = true;
		this.helpButton.Click += new System.EventHandler(this.helpButton_Click);
		// 
		// $this
		// 
		resources.ApplyResources(this, "$this");
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.Controls.Add(this.helpButton);
		this.Controls.Add(this.descriptionGroupBox);
		this.Controls.Add(this.saveButton);
		this.Controls.Add(this.loadButton);
		this.Controls.Add(this.cancelButton);
		this.Controls.Add(this.applyButton);
		this.Controls.Add(this.tab);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = "BatchDialogWin";
		this.ShowInTaskbar = false;
		this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
		this.tab.ResumeLayout(false);
		this.tabPage1.ResumeLayout(false);
		this.tabPage1.PerformLayout();
		this.tabPage2.ResumeLayout(false);
		this.tabPage2.PerformLayout();
		this.tabPage3.ResumeLayout(false);
		this.tabPage3.PerformLayout();
		this.tabPage4.ResumeLayout(false);
		this.tabPage4.PerformLayout();
		this.tabPage5.ResumeLayout(false);
		this.jpegGroupbox.ResumeLayout(false);
		this.jpegGroupbox.PerformLayout();
		this.fileGroupbox.ResumeLayout(false);
		this.fileGroupbox.PerformLayout();
		this.tabPage6.ResumeLayout(false);
		this.tabPage6.PerformLayout();
		this.descriptionGroupBox.ResumeLayout(false);
		this.ResumeLayout(false);
	}
	// 入出力フォルダいろいろ
	unsafe private void srcTypePopup_SelectedIndexChanged(object sender, System.EventArgs e) {
		mSettings->src.type = srcTypePopup.SelectedIndex;
		// The input type feeds into every tab's enable state, so all five refreshes run.
		SetSrcTabEnabled();
		SetDstTabEnabled();
		SetNamingTabEnabled();
		SetFileTypeTabEnabled();
		SetWatermarkTabEnabled();
	}
	/// <summary>
	/// The dialog opens at the current input path. Only an OK result updates both the label and the
	/// struct; cancelling leaves both as they were.
	/// </summary>
	unsafe private void srcChooseButton_Click(object sender, System.EventArgs e) {
		FolderBrowserDialog dialog = new FolderBrowserDialog();

		unsafe {
			std.StdString *path = &mSettings->src.path;
			dialog.SelectedPath = new string(StdInterop.StdCStr(path), 0, (int) StdInterop.StdSize(path), new UTF8Encoding(true, true));
		}
		if (dialog.ShowDialog() == DialogResult.OK) {
			srcPathText.Text = dialog.SelectedPath;
			StdInterop.SystemToStdString(dialog.SelectedPath, &mSettings->src.path);
		}
	}
	unsafe private void srcFoldersCheckbox_CheckedChanged(object sender, System.EventArgs e) {
		mSettings->src.folders = srcFoldersCheckbox.Checked;
	}
	unsafe private void dstTypePopup_SelectedIndexChanged(object sender, System.EventArgs e) {
		mSettings->dst.type = dstTypePopup.SelectedIndex;
		// The input tab does not depend on the output type, so it is not refreshed here.
		SetDstTabEnabled();
		SetNamingTabEnabled();
		SetFileTypeTabEnabled();
		SetWatermarkTabEnabled();
	}
	unsafe private void dstChooseButton_Click(object sender, System.EventArgs e) {
		FolderBrowserDialog dialog = new FolderBrowserDialog();

		unsafe {
			std.StdString *path = &mSettings->dst.path;
			dialog.SelectedPath = new string(StdInterop.StdCStr(path), 0, (int) StdInterop.StdSize(path), new UTF8Encoding(true, true));
		}
		if (dialog.ShowDialog() == DialogResult.OK) {
			dstPathText.Text = dialog.SelectedPath;
			StdInterop.SystemToStdString(dialog.SelectedPath, &mSettings->dst.path);
		}
	}
	unsafe private void dstFoldersCheckbox_CheckedChanged(object sender, System.EventArgs e) {
		mSettings->dst.folders = dstFoldersCheckbox.Checked;
	}

	unsafe private void fileTypePopup_SelectedIndexChanged(object sender, System.EventArgs e) {
		mSettings->file.type = fileTypePopup.SelectedIndex;
		// Only the file pane reads file.type: the flatten checkbox and which options view is
		// visible.
		SetFilePaneEnabled();
	}
	unsafe private void fileFlattenCheckbox_CheckedChanged(object sender, System.EventArgs e) {
		mSettings->file.flatten = fileFlattenCheckbox.Checked;
	}

	unsafe private void jpegAdditionalCheckbox_CheckedChanged(object sender, System.EventArgs e) {
		mSettings->jpeg.enable = jpegAdditionalCheckbox.Checked;
		SetJpegPaneEnabled();
		// The watermark's JPEG-only checkbox also depends on jpeg.enable, so the watermark tab is
		// refreshed too.
		SetWatermarkTabEnabled();
	}

	unsafe private void watermarkEnableCheckbox_CheckedChanged(object sender, System.EventArgs e) {
		mSettings->watermark.enable = watermarkEnableCheckbox.Checked;
		SetWatermarkTabEnabled();
	}
	unsafe private void watermarkJpegOnlyCheckbox_CheckedChanged(object sender, System.EventArgs e) {
		mSettings->watermark.jpegOnly = watermarkJpegOnlyCheckbox.Checked;
	}
	unsafe private void watermarkPositionPopup_SelectedIndexChanged(object sender, System.EventArgs e) {
		mSettings->watermark.position = watermarkPositionPopup.SelectedIndex;
	}
	unsafe private void watermarkChooseButton_Click(object sender, System.EventArgs e) {
		OpenFileDialog dialog = new OpenFileDialog();

		unsafe {
			std.StdString *path = &mSettings->watermark.path;
			dialog.FileName = new string(StdInterop.StdCStr(path), 0, (int) StdInterop.StdSize(path), new UTF8Encoding(true, true));
		}
		// Only .psd and .png files are offered as watermark images.
		dialog.Filter = "Photoshop;PNG (*.psd;*.png)|*.psd;*.png";
		if (dialog.ShowDialog() == DialogResult.OK) {
			watermarkPathText.Text = dialog.FileName;
			StdInterop.SystemToStdString(dialog.FileName, &mSettings->watermark.path);
		}
	}

	private void cancelButton_Click(object sender, System.EventArgs e) {
		// For a dialog shown with ShowDialog, setting DialogResult closes it and returns Cancel to
		// the caller.
		DialogResult = DialogResult.Cancel;
	}
}
}
