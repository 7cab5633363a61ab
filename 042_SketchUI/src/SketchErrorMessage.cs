/*
 * Shows a message with Yes and No buttons and lets the user answer by mouse, keyboard, a Disto
 * device or speech. Initialize stores the host, Disto connection, speech interface, message and
 * audio flag, then FormInit shows the message and subscribes to the Disto and speech events, which
 * Dispose later unsubscribes. The Disto and speech handlers reach the buttons through Invoke, so
 * each click or focus change runs on the thread that owns the controls. Clicking Yes or No sets
 * the matching DialogResult and closes the form, and with audio enabled each button's label is
 * spoken when the button gains focus.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

using Speech;
using Core.Sys;

using Sketch.Interface;
using Sketch.Sys;

namespace Sketch.UI {
  /// <summary>
  /// Yes/No warning dialog with speech and Disto support.
  /// </summary>
  public class SketchErrorMessage : Core.UI.FormBase {
    #region Constants (2) 

    /// <summary>
    /// Speech property names that SetFieldFocus maps to the Yes and No buttons.
    /// </summary>
    private const string YES_COMMAND = "YES_COMMAND";
    private const string NO_COMMAND = "NO_COMMAND";

    #endregion Constants 

    #region Fields (10) 

    private string _msg;
    /// <summary>
    /// When true, each button is announced through _speechInterface as it receives focus.
    /// </summary>
    private bool _enableAudio;
    #region SpeechAndDistoSupport
    private Button _btnYes;
    private Button _btnNo;
    private System.Windows.Forms.Label _lblMsg;
    private IHost _iHost = null;
    private DistoConnection _distoConnection = null;
    private SpeechInterface _speechInterface = null;
    /// <summary>
    /// When true, recognition results other than SPEECH_ENABLE are skipped.
    /// </summary>
    private bool _mute = false;
    #endregion SpeechAndDistoSupport
    
    private System.ComponentModel.Container components = null;

    #endregion Fields 

    #region Constructors (1) 

    public SketchErrorMessage() {
      InitializeComponent();
      base.ReplaceLanguage("Sketch.UI.SketchErrorMessage");
    }

    #endregion Constructors 

    #region Public Methods (1) 

    /// <summary>
    /// Must be called before the form is shown. A null Disto connection or speech interface leaves
    /// that input unsubscribed.
    /// </summary>
    public void Initialize(IHost host, DistoConnection distoConnection, SpeechInterface speechInterface,
      string msg, bool enableAudio) {
      _iHost = host;
      _distoConnection = distoConnection;
      _speechInterface = speechInterface;
      _enableAudio = enableAudio;
      _msg = msg;
      FormInit();
    }

    #endregion Public Methods 

    #region Protected Methods (1) 

    /// <summary>
    /// Removes the handlers that FormInit added, so the Disto connection and speech interface no
    /// longer call into the disposed form.
    /// </summary>
    protected override void Dispose(bool disposing) {
      if (disposing) {
        #region SpeechAndDistoSupport
        if (_distoConnection != null) {
          _distoConnection.ReceivedMeasurementEvent -= new DistoConnection.ReceivedMeasurementDelegate(ReceivedEnterEvent);
          _distoConnection.ReceivedKeyEvent -= new DistoConnection.ReceivedKeyDelegate(ReceivedKeyEvent);
        }
        if (_speechInterface != null) _speechInterface.RecognitionEvent -= new SpeechInterface.RecognitionDelegate(RecognitionEvent);
        #endregion SpeechAndDistoSupport
        
        if (components != null)
          components.Dispose();
      }
      base.Dispose(disposing);
    }

    #endregion Protected Methods 

    #region Private Methods (14) 

    private void InitializeComponent()
    {
      this._btnYes = new System.Windows.Forms.Button();
      this._btnNo = new System.Windows.Forms.Button();
      this._lblMsg = new System.Windows.Forms.Label();
      this.SuspendLayout();
      // 
      // _btnYes
      // 
      this._btnYes.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this._btnYes.Location = new System.Drawing.Point(96, 80);
      this._btnYes.Name = "_btnYes";
      this._btnYes.TabIndex = 0;
      this._btnYes.Text = "Yes";
      this._btnYes.Click += new System.EventHandler(this._btnYes_Click);
      this._btnYes.Enter += new System.EventHandler(this._btnYes_Enter);
      // 
      // _btnNo
      // 
      this._btnNo.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this._btnNo.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this._btnNo.Location = new System.Drawing.Point(184, 80);
      this._btnNo.Name = "_btnNo";
      this._btnNo.TabIndex = 1;
      this._btnNo.Text = "No";
      this._btnNo.Click += new System.EventHandler(this._btnNo_Click);
      this._btnNo.Enter += new System.EventHandler(this._btnNo_Enter);
      // 
      // _lblMsg
      // 
      this._lblMsg.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this._lblMsg.Location = new System.Drawing.Point(13, 16);
      this._lblMsg.Name = "_lblMsg";
      this._lblMsg.Size = new System.Drawing.Size(328, 56);
      this._lblMsg.TabIndex = 2;
      // 
      // SketchErrorMessage
      // 
      this.AcceptButton = this._btnYes;
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.CancelButton = this._btnNo;
      this.ClientSize = new System.Drawing.Size(354, 112);
      this.Controls.Add(this._lblMsg);
      this.Controls.Add(this._btnNo);
      this.Controls.Add(this._btnYes);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
      this.MaximizeBox = false;
      this.Name = "SketchErrorMessage";
      this.Text = "Warning";
      this.ResumeLayout(false);

    }

    #region SpeechAndDistoSupport
    /// <summary>
    /// Delegate to perform the Enter on the active control.
    /// </summary>
    private delegate void ButtonClickedCallback();
    
    /// <summary>
    /// Received Enter event from Disto.  Peform button click on active button.
    /// </summary>
    private void ReceivedEnterEvent(object sender, DistoConnection.ConnectEventArgs e) {
      // Only a control whose exact type is Button is clicked, so subclasses do not match. The
      // click goes through Invoke because the event can arrive on another thread.
      if (this.ActiveControl != null && this.ActiveControl.GetType() == typeof(Button)) {
        Button button = (Button)(this.ActiveControl);
        ButtonClickedCallback theDelegate = new ButtonClickedCallback(button.PerformClick);
        button.Invoke(theDelegate);
      } 
    }  

    
    /// <summary>
    /// Delegate for enabling process key event between threads.   
    /// </summary>
    private delegate bool SetNextControlCallback(Control ctrl, bool forward, 
                                                    bool tabStopOnly, bool nested, bool wrap);
    
    /// <summary>
    /// Receives key events from Disto Connection.
    /// </summary>
    private void ReceivedKeyEvent(object sender, DistoConnection.KeyEventArgs e) {
      int key = e.Key;
      switch (key) {
        // Both keys move focus among tab stops, entering nested controls and wrapping at the ends.
        // The forward argument is false for key 3 and true for key 6.
        case 3:   //down
        case 6:   //right
          if (this.ActiveControl != null) {
            SetNextControlCallback theDelegate = new SetNextControlCallback(this.SelectNextControl);
            this.Invoke(theDelegate, new object[] { this.ActiveControl, key != 3, true, true, true });
          }
          break;
      }
    }
    #endregion SpeechAndDistoSupport

    /// <summary>
    /// The Enter key also reaches this handler, because this button is the form's AcceptButton.
    /// </summary>
    private void _btnYes_Click(object sender, System.EventArgs e) {
      DialogResult = DialogResult.Yes;
      Close();
    }

    /// <summary>
    /// The designer gives this button DialogResult Cancel, but this handler runs after the click
    /// and replaces it with No. The Esc key reaches it as the form's CancelButton.
    /// </summary>
    private void _btnNo_Click(object sender, System.EventArgs e) {
      DialogResult = DialogResult.No;
      Close();
    }

    #region SpeechAndDistoSupport
    /// <summary>
    /// Results with no properties are dropped. A property acts as a command only when the rule is
    /// COMMANDS and the confidence is not EcLow, so a low-confidence YES_COMMAND does nothing.
    /// </summary>
    private void RecognitionEvent(SpeechInterface.Result result) {
      SpeechInterface.SpeechEngineConfidence confidence = result.confidence;
      if (result.properties == null) return;

      UserPreferences userPrefs = new UserPreferences();
      userPrefs.SetAll(_iHost.StateVars.UserPrefs);
      string ruleName = result.ruleName;
      for (int i = 0; i < result.properties.Count; i++) {
        SpeechInterface.PhraseProperty p = result.properties[i];
        string propName = p.propName;
        if (_mute && (propName != "SPEECH_ENABLE")) continue;
        if ((confidence != SpeechInterface.SpeechEngineConfidence.EcLow) && ("COMMANDS" == ruleName)) {
          this.SetFieldFocus(propName);
        }
      }
    }

    /// <summary>
    /// Property names other than the two commands are ignored. The click goes through Invoke so it
    /// runs on the button's thread.
    /// </summary>
    private void SetFieldFocus(string propName) {
      if (propName == SketchErrorMessage.YES_COMMAND) {
        ButtonClickedCallback theDelegate = new ButtonClickedCallback(_btnYes.PerformClick);
        _btnYes.Invoke(theDelegate);
      } else if (propName == SketchErrorMessage.NO_COMMAND) {
        ButtonClickedCallback theDelegate = new ButtonClickedCallback(_btnNo.PerformClick);
        _btnNo.Invoke(theDelegate);
      }
    }

    #endregion SpeechAndDistoSupport

    #region Text-2-Speech support on GotFocus
    /// <summary>
    /// The async flag lets Speak return without waiting for the speech to finish.
    /// </summary>
    private void _btnYes_Enter(object sender, EventArgs e) {
      if (_enableAudio && (_speechInterface != null))
        _speechInterface.Speak(Sketch.Data.Res.RC.GetStr("SKPROP_YESNO_YES"), SpeechInterface.SpeechVoiceSpeakFlags.SVSFlagsAsync);
    }

    private void _btnNo_Enter(object sender, EventArgs e) {
      if (_enableAudio && (_speechInterface != null))
        _speechInterface.Speak(Sketch.Data.Res.RC.GetStr("SKPROP_YESNO_NO"), SpeechInterface.SpeechVoiceSpeakFlags.SVSFlagsAsync);
    }

    #endregion Text-2-Speech support on GotFocus

    /// <summary>
    /// Subscribes only to the services that were supplied, and Dispose removes the same handlers.
    /// </summary>
    private void FormInit() {
      _lblMsg.Text = _msg;
      if (_speechInterface != null) _speechInterface.RecognitionEvent += new SpeechInterface.RecognitionDelegate(RecognitionEvent);
      if (_distoConnection != null) {
        _distoConnection.ReceivedMeasurementEvent += new DistoConnection.ReceivedMeasurementDelegate(ReceivedEnterEvent);
        _distoConnection.ReceivedKeyEvent += new DistoConnection.ReceivedKeyDelegate(ReceivedKeyEvent);
      }      
    }

    #endregion Private Methods 

  }
}
