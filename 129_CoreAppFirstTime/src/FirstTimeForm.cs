/*
 * Hosts a dialog that edits pre-answered first-time configuration kept in an INI file beside the
 * executable. The form builds an ordered list of section controls, lists their display names in
 * the left list box and shows one section at a time inside the group box. Loading, saving,
 * defaulting, clearing and validating are each passed to every section in list order. Each section
 * sends help text back through a callback the form assigns. OK validates every section, then
 * saves, and closes only if both succeed.
 */
namespace Core.App.FirstTime;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Core.Data;
using Core.Sys;
using Core.UI;
using FirstTimeIni = Core.Data.FirstTimeIni;

internal class FirstTimeForm : FormBase
{
    /// <summary>
    /// Section controls in display order; the list box entries and the load, save and validation
    /// order all follow this list.
    /// </summary>
    private readonly List<BaseControl> _controls;
    /// <summary>
    /// The section now visible; null until the first ShowControl call finds a matching display
    /// name.
    /// </summary>
    private BaseControl? _currentControl;
    private ListBox _listBoxSections = null!;
    private GroupBox _groupBox = null!;
    private Panel _panel = null!;
    private Button _buttonLocalDefaults = null!;
    private Button _buttonNetworkDefaults = null!;
    private Button _buttonReload = null!;
    private Button _buttonClearAll = null!;
    private Button _buttonCancel = null!;
    private Button _buttonOK = null!;
    private TextBox _textBoxHelp = null!;

    private FirstTimeForm()
    {
        InitializeComponent();

        // Database sections go in a fixed order, with the second and fourth added only for one
        // product build, so list positions differ between builds.
        _controls =
        [
            new CurrentInstall(),
            new PreviousInstall(),
            new XactNetConnection(),
            new ConfigurationSetup(),
            new Database(false, false)
        ];

        if (BuildType.Product == BuildProductEnum.Jalterel)
        {
            _controls.Add(new Database(false, true));
        }

        _controls.Add(new Database(true, false));

        if (BuildType.Product == BuildProductEnum.Jalterel)
        {
            _controls.Add(new Database(true, true));
        }

        _controls.Add(new Login());
        _controls.Add(new global::FirstTime.UrlControl());

        Init();
    }

    /// <summary>
    /// This method is required for support of the Visual Studio.NET Designer.
    /// Do not use a code editor to modify the contents of this method.
    /// </summary>
    private void InitializeComponent()
    {
        var resources = new ComponentResourceManager(typeof(FirstTimeForm));
        this._buttonCancel = new System.Windows.Forms.Button();
        this._buttonOK = new System.Windows.Forms.Button();
        this._textBoxHelp = new System.Windows.Forms.TextBox();
        this._panel = new System.Windows.Forms.Panel();
        this._listBoxSections = new System.Windows.Forms.ListBox();
        this._groupBox = new System.Windows.Forms.GroupBox();
        this._buttonLocalDefaults = new System.Windows.Forms.Button();
        this._buttonNetworkDefaults = new System.Windows.Forms.Button();
        this._buttonReload = new System.Windows.Forms.Button();
        this._buttonClearAll = new System.Windows.Forms.Button();
        this._groupBox.SuspendLayout();
        this.SuspendLayout();
        // 
        // _buttonCancel
        // 
        this._buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this._buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this._buttonCancel.Location = new System.Drawing.Point(674, 405);
        this._buttonCancel.Name = "_buttonCancel";
        this._buttonCancel.Size = new System.Drawing.Size(75, 23);
        this._buttonCancel.TabIndex = 6;
        this._buttonCancel.Text = "Cancel";
        this._buttonCancel.Click += new System.EventHandler(this._buttonCancel_Click);
        // 
        // _buttonOK
        // 
        this._buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this._buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
        this._buttonOK.Location = new System.Drawing.Point(593, 405);
        this._buttonOK.Name = "_buttonOK";
        this._buttonOK.Size = new System.Drawing.Size(75, 23);
        this._buttonOK.TabIndex = 5;
        this._buttonOK.Text = "OK";
        this._buttonOK.Click += new System.EventHandler(this._buttonOK_Click);
        // 
        // _textBoxHelp
        // 
        this._textBoxHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
        this._textBoxHelp.Location = new System.Drawing.Point(12, 294);
        this._textBoxHelp.Multiline = true;
        this._textBoxHelp.Name = "_textBoxHelp";
        this._textBoxHelp.ReadOnly = true;
        this._textBoxHelp.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
        this._textBoxHelp.Size = new System.Drawing.Size(737, 105);
        this._textBoxHelp.TabIndex = 2;
        this._textBoxHelp.TabStop = false;
        // 
        // _panel
        // 
        this._panel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
        this._panel.Location = new System.Drawing.Point(6, 10);
        this._panel.Name = "_panel";
        this._panel.Size = new System.Drawing.Size(580, 268);
        this._panel.TabIndex = 0;
        // 
        // _listBoxSections
        // 
        this._listBoxSections.FormattingEnabled = true;
        this._listBoxSections.Location = new System.Drawing.Point(12, 12);
        this._listBoxSections.Name = "_listBoxSections";
        this._listBoxSections.Size = new System.Drawing.Size(138, 277);
        this._listBoxSections.TabIndex = 0;
        this._listBoxSections.SelectedIndexChanged += new System.EventHandler(this._listBoxSections_SelectedIndexChanged);
        // 
        // _groupBox
        // 
        this._groupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
        this._groupBox.Controls.Add(this._panel);
        this._groupBox.Location = new System.Drawing.Point(156, 5);
        this._groupBox.Name = "_groupBox";
        this._groupBox.Size = new System.Drawing.Size(593, 284);
        this._groupBox.TabIndex = 1;
        this._groupBox.TabStop = false;
        // 
        // _buttonLocalDefaults
        // 
        this._buttonLocalDefaults.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
        this._buttonLocalDefaults.Location = new System.Drawing.Point(12, 405);
        this._buttonLocalDefaults.Name = "_buttonLocalDefaults";
        this._buttonLocalDefaults.Size = new System.Drawing.Size(100, 23);
        this._buttonLocalDefaults.TabIndex = 3;
        this._buttonLocalDefaults.Text = "Local Defaults";
        this._buttonLocalDefaults.Click += new System.EventHandler(this._buttonLocalDefaults_Click);
        // 
        // _buttonNetworkDefaults
        // 
        this._buttonNetworkDefaults.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
        this._buttonNetworkDefaults.Location = new System.Drawing.Point(118, 405);
        this._buttonNetworkDefaults.Name = "_buttonNetworkDefaults";
        this._buttonNetworkDefaults.Size = new System.Drawing.Size(100, 23);
        this._buttonNetworkDefaults.TabIndex = 4;
        this._buttonNetworkDefaults.Text = "Network Defaults";
        this._buttonNetworkDefaults.Click += new System.EventHandler(this._buttonNetworkDefaults_Click);
        // 
        // _buttonReload
        // 
        this._buttonReload.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
        this._buttonReload.Location = new System.Drawing.Point(224, 405);
        this._buttonReload.Name = "_buttonReload";
        this._buttonReload.Size = new System.Drawing.Size(100, 23);
        this._buttonReload.TabIndex = 7;
        this._buttonReload.Text = "Reload from INI";
        this._buttonReload.Click += new System.EventHandler(this._buttonReload_Click);
        // 
        // _buttonClearAll
        // 
        this._buttonClearAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
        this._buttonClearAll.Location = new System.Drawing.Point(330, 405);
        this._buttonClearAll.Name = "_buttonClearAll";
        this._buttonClearAll.Size = new System.Drawing.Size(100, 23);
        this._buttonClearAll.TabIndex = 8;
        this._buttonClearAll.Text = "Clear All";
        this._buttonClearAll.Click += new System.EventHandler(this._buttonClearAll_Click);
        // 
        // FirstTimeForm
        // 
        this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
        this.ClientSize = new System.Drawing.Size(759, 440);
        this.Controls.Add(this._buttonClearAll);
        this.Controls.Add(this._buttonReload);
        this.Controls.Add(this._buttonNetworkDefaults);
        this.Controls.Add(this._buttonLocalDefaults);
        this.Controls.Add(this._groupBox);
        this.Controls.Add(this._listBoxSections);
        this.Controls.Add(this._textBoxHelp);
        this.Controls.Add(this._buttonOK);
        this.Controls.Add(this._buttonCancel);
        this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
        this.MinimumSize = new System.Drawing.Size(587, 467);
        this.Name = "FirstTimeForm";
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        this.Text = "Pre-Answered Configuration Questions";
        this._groupBox.ResumeLayout(false);
        this.ResumeLayout(false);
        this.PerformLayout();

    }

    /// <summary>
    /// Set once in Main, and only when the global registry key initializes; otherwise it stays
    /// false.
    /// </summary>
    internal static bool IsHistoricalVersion { get; private set; }

    /// <summary>
    /// Sections must be created and placed before LoadSettings runs, since loading writes into each
    /// section's fields.
    /// </summary>
    private void Init()
    {
        InitControls();
        ReplaceLanguage();
        LoadSettings();
    }

    private void InitControls()
    {
        _panel.Hide();
        _listBoxSections.BeginUpdate();
        _listBoxSections.Items.Clear();
        foreach (var control in _controls)
        {
            // Each section takes the panel's location inside the group box so it covers the
            // panel's area, while the panel itself stays hidden.
            control.Location = _panel.Location;
            control.Hide();
            control.Init();
            control.SetHelpTextFunction = SetHelpText;
            _groupBox.Controls.Add(control);
            _listBoxSections.Items.Add(control.DisplayName);
        }

        _listBoxSections.EndUpdate();

        if (_listBoxSections.Items.Count > 0)
        {
            // Setting SelectedIndex raises SelectedIndexChanged, which already calls ShowControl;
            // the explicit call repeats it with the same name.
            _listBoxSections.SelectedIndex = 0;
            ShowControl(_listBoxSections.Text);
        }
    }

    private void LoadSettings()
    {
        var firstTime = new FirstTimeIni(false);
        // Reads from the executable's directory; if Load fails, every section keeps its current
        // values, so Reload from INI can leave edits in place.
        if (firstTime.Load(
            Path.GetDirectoryName(Application.ExecutablePath)!,
            out _))
        {
            foreach (var control in _controls)
            {
                control.LoadSettings(firstTime);
            }
        }
    }

    private bool SaveSettings()
    {
        // A fresh INI object is filled by every section, so the saved values come only from the
        // controls, not from the file already on disk.
        var firstTime = new FirstTimeIni(false);
        foreach (var control in _controls)
        {
            control.SaveSettings(firstTime);
        }

        // Both a reported failure and an exception show a warning and return false, which keeps
        // the dialog open.
        try
        {
            if (!firstTime.Save(
                Path.GetDirectoryName(Application.ExecutablePath)!,
                out var error))
            {
                MessageBoxOld.Warning(this, error);
                return false;
            }
        }
        catch (Exception e)
        {
            MessageBoxOld.Warning(this, e.Message);
            return false;
        }
        return true;
    }

    private void ShowControl(string name)
    {
        if (_currentControl != null)
        {
            _currentControl.Hide();
        }

        // If no display name matches, _currentControl keeps its previous value and that section is
        // shown again; with duplicate names the first match wins.
        foreach (var control in _controls)
        {
            if (control.DisplayName != name) continue;
            _currentControl = control;
            break;
        }

        if (_currentControl != null)
        {
            _currentControl.Show();
        }
    }

    /// <summary>
    /// Stops at the first section that fails. An empty reason returns false with no message; with a
    /// reason and an error control, that section is shown and the control focused.
    /// </summary>
    private bool AllFieldsValid()
    {
        foreach (var control in _controls)
        {
            if (control.AllFieldsValid(out var reason, out var errorControl)) continue;
            if (!string.IsNullOrEmpty(reason))
            {
                MessageBoxOld.Warning(this, reason);
                if (errorControl != null)
                {
                    ShowControl(control.DisplayName);
                    errorControl.Focus();
                }
            }

            return false;
        }

        return true;
    }

    private void SetHelpText(string text)
    {
        _textBoxHelp.Text = text;
    }

    private void SetDefaults(bool network)
    {
        foreach (var control in _controls)
        {
            control.SetDefaults(network);
        }

        MessageBoxOld.Warning(this, "Values have been set to default values.\nProduct Key Code cannot be defaulted and will need to be entered.\nAlso, please review all other values paying particular attention to those with red labels.");
    }

    private void ClearFields()
    {
        foreach (var control in _controls)
        {
            control.ClearFields();
        }
    }

    private void _listBoxSections_SelectedIndexChanged(object sender, EventArgs e)
    {
        ShowControl(_listBoxSections.Text);
    }

    private void _buttonOK_Click(object sender, EventArgs e)
    {
        // Validation must pass before saving, and the dialog closes only after a successful save.
        if (!AllFieldsValid()) return;
        if (!SaveSettings()) return;
        DialogResult = DialogResult.OK;
        Close();
    }

    private void _buttonCancel_Click(object sender, EventArgs e)
    {
        DialogResult = DialogResult.Cancel;
        Close();
    }

    private void _buttonLocalDefaults_Click(object sender, EventArgs e)
    {
        SetDefaults(false);
    }

    private void _buttonNetworkDefaults_Click(object sender, EventArgs e)
    {
        SetDefaults(true);
    }

    private void _buttonReload_Click(object sender, EventArgs e)
    {
        LoadSettings();
    }

    private void _buttonClearAll_Click(object sender, EventArgs e)
    {
        ClearFields();
    }

    [STAThread]
    private static void Main()
    {
        Application.EnableVisualStyles();
        Application.SetCompatibleTextRenderingDefault(false);

        if (Registry.InitGlobalRegistryKey(out _))
        {
            IsHistoricalVersion = VersionData.IsHistoricalVersion;
        }

        Application.Run(new FirstTimeForm());
    }
}
