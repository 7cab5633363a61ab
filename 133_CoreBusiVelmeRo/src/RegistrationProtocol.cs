/*
 * Runs the client side of registration as a step machine that the manager drives by calling DoStep
 * repeatedly. Step 0 chooses the address and registration kind, step 1 sends the matching request,
 * and later steps read the replies, exchange the info file and save the address through
 * RegistrationSucceeded. State that must outlast an ended run, such as a pending new registration
 * or an address waiting for its security code, lives in the manager's PersistentRegistrationInfo.
 * Cleanup puts back the original serial number when no address was saved.
 */
using System;
using System.IO;
using Core.Busi.SmartObjects;
using Core.Data;
using Core.Data.VelmeRo;
using Core.Interface.ITables;
using Core.Sys;

namespace Core.Busi.VelmeRo {
class RegistrationProtocol : Protocol {
  const int StepRegForm1 = 0;
  const int StepAutoRegister = 1;
  const int StepRequestResult = 3;
  const int StepRegForm2 = 6;
  const int StepAddressResult = 10;

  /// <summary>
  /// Set by SaveAddress; Cleanup reads it to decide whether to restore the serial number.
  /// </summary>
  bool _addressSaved;
  /// <summary>
  /// Captured only on the first successful read, so a restart at step 0 keeps the first value.
  /// </summary>
  string _origSerialNumber;
  int _origSerialNumberCrc;
  /// <summary>
  /// Set by SetStyle when an earlier run marked RegistrationNew; step 1 sends the address request
  /// for New only when this is true.
  /// </summary>
  bool _wantNew;
  string _address = string.Empty;
  string _securityCode = string.Empty;
  readonly RegisterStyleEnum _registerStyle;
  readonly bool _isSolveLioAndNotOnline;

  public const string INFO_FILE = "REGIST.INF";

  internal RegistrationProtocol(ProtocolManager manager, RegisterStyleEnum registerStyle)
    : base(manager) {
    _registerStyle = registerStyle;
    _isSolveLioAndNotOnline = manager.CoreState.CompanyType == CompanyTypeEnum.SolveLio &&
                               BuildType.Online == BuildOnlineEnum.NotOnline;
  }

  /// <summary>
  /// The switch reads _step before incrementing it, so a case that leaves _step alone resumes at
  /// the following case; for example, step 7 receives a string and step 8 handles the reply.
  /// </summary>
  internal override void DoStep() {
    bool sfUnknownAddress;
    string sfAddress;
    switch (_step++) {
    case StepRegForm1:
      if (!SetStyle()) {
        _mgr.Return(18);
        return;
      }

      // Continues only when registration is needed and this is not a new registration; otherwise
      // the serial number call runs, with _step already at 1.
      if (!GetSerialNumber()) {
        _mgr.CallSerialNumber();
        return;
      }
      _mgr.Ready();
      break;

    case StepAutoRegister:
      switch (_registerStyle) {
      case RegisterStyleEnum.Temporary:
        _step = StepAddressResult;
        _mgr.CallSendReceive(
          Opcode.OP_CS_REGISTER,
          _mgr.GetCDKey(),
          Opcode.OP_RSLT_REGISTER,
          ExceptionType.Registration);
        break;

      case RegisterStyleEnum.Manual:
        // Without a _step change the reply goes to step 2, which checks the first parameter for Y
        // or N.
        if (_isSolveLioAndNotOnline)
          _mgr.CallSendReceive(
            Opcode.OP_CS_SEND_CONFIRMATION,
            _address,
            Opcode.OP_RSLT_SEND_CONFIRMATION,
            ExceptionType.Registration);
        else {
          // Types not listed here, such as Unknown, send nothing and leave _step at 2.
          switch (_mgr.PersistentRegistrationInfo.ManualRegistrationType) {
          case ManualRegistrationTypeEnum.New:
            // On the first pass this marks RegistrationNew and ends the run; the next run's
            // SetStyle sees the mark, sets _wantNew and clears it, so the request goes out on that
            // second pass.
            if (!_wantNew) {
              _mgr.PersistentRegistrationInfo.RegistrationNew = true;
              _mgr.Return(18);
            } else {
              _step = StepRequestResult;
              _mgr.CallSendReceive(
                Opcode.OP_CSTA_REQUEST_ADDRESS,
                new string[] { });
            }
            break;

          case ManualRegistrationTypeEnum.Swapped:
            _step = StepRequestResult;
            _mgr.CallSendReceive(
              Opcode.OP_CSTA_REQUEST_ADDRESS,
              new string[] { });
            break;

          case ManualRegistrationTypeEnum.Existing:
            if (string.IsNullOrEmpty(_address)) {
              _mgr.Return(18);
            } else {
              // Storing the address makes the next run's SetStyle switch to SecurityCode with it,
              // unless RegistrationErred is set.
              _mgr.PersistentRegistrationInfo.RegistrationEmailAddress = _address;
              _step = StepAddressResult;
              _mgr.CallSendReceive(
                Opcode.OP_CS_SIW,
                _address,
                Opcode.None,
                ExceptionType.Registration);
            }
            break;

          case ManualRegistrationTypeEnum.SecurityCode:
            if (string.IsNullOrEmpty(_address)) {
              _mgr.Return(18);
            } else {
              _step = StepAddressResult;
              _mgr.CallSendReceive(
                Opcode.OP_CS_SIW,
                _address,
                _securityCode,
                _mgr.GetVelmeRoAddress());
            }
            break;
          }
        }
        break;
      }
      break;

    // With no parameters the address is validated, as for an empty answer.
    case 2:
      if (CtrlConn.Parameters == null) {
        _mgr.CallSendReceive(
          Opcode.OP_CSTA_VALIDATE_ADDRESS,
          _address);
        break;
      }
      var available = CtrlConn.Parameters[0].Trim();
      switch (available) {
      case "":
        _mgr.CallSendReceive(
          Opcode.OP_CSTA_VALIDATE_ADDRESS,
          _address);
        break;

      case "N":
      case "Y":
        sfUnknownAddress = false;
        // An address is treated as unknown only when this is not a workstation, the answer is N, a
        // previous-version lookup is set, and the address matches that lookup's address regardless
        // of case.
        if (_isSolveLioAndNotOnline && !ApplicationData.IsWorkStation && available == "N"
          && ProtocolManager.PreviousVersionVelmeRoAddress != null) {
          sfAddress = ProtocolManager.PreviousVersionVelmeRoAddress();
          if (string.Compare(_address, sfAddress, true) == 0)
            sfUnknownAddress = true;
        }
        if (!sfUnknownAddress)
          _mgr.CallSendReceive(
            Opcode.OP_CSTA_VALIDATE_ADDRESS,
            _address);
        else {
          // Replaces the matching address and goes back to step 1, so the confirmation is sent
          // again; for example, PC1.SF28 becomes PC1.SF28.1.
          _address = GetSFNewAddress(_address);
          _step = 1;
          _mgr.Ready();
        }
        break;

      default:
        _mgr.Return(18);
        break;
      }
      break;

    case 3:
      switch (CtrlConn.Opcode) {
      case Opcode.OP_RSLT_REGISTER:
        CtrlConn.UseDataDelimiters();
        CtrlConn.ReceiveString();
        break;

      case Opcode.OP_RSLT_CSTA_ADDRESS:
        // For an address request, the address from the reply is saved rather than _address.
        RegistrationSucceeded(CtrlConn.Parameters[0].Trim());
        _mgr.Return();
        break;

      case Opcode.OP_RSLT_SEND_CONFIRMATION:
        RegistrationSucceeded(_address);
        _mgr.Return();
        break;

      default:
        throw UnexpectedOpcodeError(CtrlConn);
      }
      break;

    case 4:
      switch (CtrlConn.Opcode) {
      case Opcode.OP_EXCHANGE_FILE:
        _mgr.CallFileReceive(null, CtrlConn.Parameters[0], CtrlConn.Parameters[1]);
        break;

      default:
        throw UnexpectedOpcodeError(CtrlConn);
      }
      break;

    case 5:
      CtrlConn.UseControlDelimiters();
      // A declined license form ends the run only while the connection is still up; otherwise
      // neither call is made.
      if (_mgr.OnLicenseForm()) {
        _mgr.Ready();
      } else if (CtrlConn.Connected) {
        _mgr.Return(18);
      }
      break;

    case 6:
      // The form may change _address by reference before the register request is sent.
      if (_mgr.OnRegistrationForm(ref _address)) {
        CtrlConn.SendOp(Opcode.OP_REQ_REGISTER);
      } else if (CtrlConn.Connected) {
        _mgr.Return(18);
      }
      break;

    case 7:
      CtrlConn.UseDataDelimiters();
      CtrlConn.ReceiveString();
      break;

    case 8:
      switch (CtrlConn.Opcode) {
      case Opcode.OP_EXIT:
        throw new VelmeRoException(ExceptionType.Registration, CtrlConn.VelmeRoError);

      case Opcode.OP_EXCHANGE_FILE:
        _mgr.CallFileSend(PrepareInfoFileForUpload(), CtrlConn.Parameters[0], CtrlConn.Parameters[1]);
        break;

      default:
        throw UnexpectedOpcodeError(CtrlConn);
      }
      break;

    case 9:
      CtrlConn.UseControlDelimiters();
      CtrlConn.ReceiveString();
      break;

    case 10:
      switch (CtrlConn.Opcode) {
      case Opcode.OP_EXIT:
        // These errors, or a setup connection, end the protocol by throwing; every other error is
        // reported and then retried below.
        if (_mgr.ConnectionResults.UseSetup
            || CtrlConn.VelmeRoError == 8
            || CtrlConn.VelmeRoError == 57
            || CtrlConn.VelmeRoError == 58
            || CtrlConn.VelmeRoError == 94) {
          throw new VelmeRoException(ExceptionType.Registration, CtrlConn.VelmeRoError);
        }
        _mgr.OnReportException(new VelmeRoException(ExceptionType.Registration, CtrlConn.VelmeRoError));
        switch (CtrlConn.VelmeRoError) {
        case 46:
        case 47:
          // Takes one off the manager's Exceptions count and marks RegistrationErred, so the
          // restart at step 0 skips the saved-address branch in SetStyle.
          _mgr.Exceptions--;
          _mgr.PersistentRegistrationInfo.RegistrationErred = true;
          _step = StepRegForm1;
          _mgr.Ready();
          break;
        default:
          if (CtrlConn.VelmeRoError == 9) {
            _mgr.Exceptions--;
          }
          // Other errors go back to the registration form at step 6; error 9 also lowers the
          // Exceptions count.
          _step = StepRegForm2;
          _mgr.Ready();
          break;
        }
        break;

      case Opcode.OP_RSLT_REGISTER:
        switch (_registerStyle) {
        case RegisterStyleEnum.Temporary:
          RegistrationSucceeded(CtrlConn.Parameters[0]);
          _mgr.Return();
          break;

        case RegisterStyleEnum.Manual:
          if (_isSolveLioAndNotOnline) {
            _mgr.Return(18);
            break;
          }
          // Clears the erred mark, so a later run may use a saved address again.
          _mgr.PersistentRegistrationInfo.RegistrationErred = false;
          switch (_mgr.PersistentRegistrationInfo.ManualRegistrationType) {
          case ManualRegistrationTypeEnum.SecurityCode:
            RegistrationSucceeded(CtrlConn.Parameters[0]);
            _mgr.Return(StepAddressResult);
            break;

          case ManualRegistrationTypeEnum.New:
          case ManualRegistrationTypeEnum.Swapped:
            RegistrationSucceeded(_address);
            _mgr.Return();
            break;

          case ManualRegistrationTypeEnum.Existing:
            // Existing stops here with code 18; its address was stored in step 1 for a later
            // SecurityCode pass.
            _mgr.Return(18);
            break;
          }
          break;
        }
        break;

      default:
        throw UnexpectedOpcodeError(CtrlConn);
      }
      break;

    case 11:
      _mgr.Return();
      break;
    }
  }

  /// <summary>
  /// Returns false only when the manual path finds no address or the pre-registration form is
  /// declined; other styles need no setup.
  /// </summary>
  bool SetStyle() {
    switch (_registerStyle) {
    case RegisterStyleEnum.Manual:
      //Don't support a SiwCode reg. Do it automatically
      if (_isSolveLioAndNotOnline) {
        _securityCode = string.Empty;
        if (!SetAddressForAutomatic())
          return false;
      } else if (_mgr.PersistentRegistrationInfo.RegistrationNew) {
        _mgr.PersistentRegistrationInfo.ManualRegistrationType = ManualRegistrationTypeEnum.New;
        _wantNew = true;
        _mgr.PersistentRegistrationInfo.RegistrationNew = false;
      } else {
        // An address left by an Existing request with no erred mark is used once: it is loaded
        // into _address and cleared from the persistent info.
        if (!string.IsNullOrEmpty(_mgr.PersistentRegistrationInfo.RegistrationEmailAddress) && !_mgr.PersistentRegistrationInfo.RegistrationErred) {
          _mgr.PersistentRegistrationInfo.ManualRegistrationType = ManualRegistrationTypeEnum.SecurityCode;
          _address = _mgr.PersistentRegistrationInfo.RegistrationEmailAddress;
          _mgr.PersistentRegistrationInfo.RegistrationEmailAddress = null;
        }
        if (!_mgr.OnPreRegistrationForm(ref _address, ref _securityCode)) {
          return false;
        }
      }
      break;

    default:
      break;
    }
    return true;
  }

  private bool SetAddressForAutomatic() {
    _address = string.Empty;
    if (!_isSolveLioAndNotOnline) {
      _address = ApplicationData.ComputerName.ToUpper();
      return true;
    }
    string outBuf = null;
    // A workstation takes its address from firsttime.ini and fails when the core path is unset,
    // the key is missing or the value is empty.
    if (ApplicationData.IsWorkStation) {
      //Use the Registration Master Address from FirstTime.INI
      if (Paths.SoftwareCorePath != null) {
        var firstTimePath = Path.Combine(Paths.SoftwareCorePath, "firsttime.ini");
        if (IniFile.GetValue(
          firstTimePath, "Setup", "VelmeRo Register", ref _address, out outBuf)
          && !string.IsNullOrEmpty(_address)) {
          return true;
        }
      }
      return false;
    }

    // Other machines use the upper-cased computer name plus .SF28; for example, PC1 becomes
    // PC1.SF28.
    _address = ApplicationData.ComputerName.ToUpper() + ".SF28";
    if (ProtocolManager.PreviousVersionVelmeRoAddress != null) {
      var sfAddress = ProtocolManager.PreviousVersionVelmeRoAddress();
      if (string.Compare(_address, sfAddress, true) == 0) {
        //Use a new address
        _address = GetSFNewAddress(_address);
      }
    }
    return true;
  }

  /// <summary>
  /// Both success paths pass through here, so saving the address, clearing the address error and
  /// clearing the override happen together.
  /// </summary>
  private void RegistrationSucceeded(string address) {
    SaveAddress(address, _registerStyle == RegisterStyleEnum.Temporary);

    _mgr.VelmeRoAddressError = 0;
    _mgr.RegistrationSucceeded = true;
    _mgr.SetRegisterOverride(false);
  }

  internal override void Cleanup() {
    if (!_addressSaved)
      RestoreSerialNumber();
    base.Cleanup();
  }

  bool GetSerialNumber() {
    int crc;
    bool needsRegistration;
    string serialNumber;
    if (IniFileRecord.GetSerialNumber(_mgr.CoreState.CoreTables,
      out serialNumber, out crc, out needsRegistration)) {
      if (_origSerialNumber == null) {
        _origSerialNumber = serialNumber;
        _origSerialNumberCrc = crc;
      }
      // Any other outcome, including a failed read, makes step 0 call for a serial number.
      if (needsRegistration && !_mgr.IsNewRegistration)
        return true;
    }
    return false;
  }

  void RestoreSerialNumber() {
    if (_origSerialNumber == null)
      return;
    IniFileRecord.SetSerialNumber(_mgr.CoreState.CoreTables,
                                  _origSerialNumber, _origSerialNumberCrc);
  }

  void AutoLoadRegistrationInfo(string filename) {
    var xdoc = new RegistrationInfoDoc();
    // A file that cannot be loaded is left as it is.
    if (!xdoc.Load(filename, false))
      return;
    xdoc.XactNetAddress = _address;
    xdoc.SourceXactNetAddress = _mgr.GetVelmeRoAddress() ?? string.Empty;
    xdoc.UserName = "AUTO";  //placeholders
    xdoc.Contact = "AUTO";
    xdoc.Save(filename, false);
  }

  SmartObject PrepareInfoFileForUpload() {
    var inboxMsgName = INFO_FILE;
    var src = Path.Combine(Paths.GetInboxPath(_mgr.CoreState.Instance), inboxMsgName);
    if (_isSolveLioAndNotOnline)
      AutoLoadRegistrationInfo(src);
    var soMessage = new SmartObject {
                                      Filename = Path.GetFileNameWithoutExtension(inboxMsgName)
                                    };
    // The extension is INF, taken from REGIST.INF without its dot, and the object's name is
    // REGIST.
    var mainFile = new AttachedFile(src,
                                    string.Empty,
                                    Path.GetExtension(inboxMsgName).Trim(new[] { '.' }),
                                    true, false);
    mainFile.ReadFile(src, mainFile.Encryption, ApplicationData.Instance);
    soMessage.Files.Add(mainFile);
    return soMessage;
  }

  private void SaveAddress(string address, bool isTemporary) {
    // A failed save leaves _addressSaved false, so Cleanup still restores the serial number.
    _addressSaved = IniFileRecord.SetXactNetAddress(_mgr.CoreState.CoreTables, address, isTemporary);
  }

  /// <summary>
  /// Scans _address while building from oldAddr; both callers pass _address. A trailing dot gets 1,
  /// an all-digit part after the last dot is incremented (A.SF28.1 gives A.SF28.2), and anything
  /// else gets .1 appended.
  /// </summary>
  private string GetSFNewAddress(string oldAddr) {
    var newAddr = oldAddr;
    var last = _address.Length - 1;
    var dot = _address.LastIndexOf('.');
    if (dot != -1) {
      if (dot == last)
        newAddr += "1";
      else {
        var i = dot + 1;
        var numOnlyFlag = true;
        for (; i <= last; i++) {
          if (!Char.IsDigit(_address[i])) {
            numOnlyFlag = false;
            break;
          }
          // Breaking at the last character keeps i equal to last, which the check below needs; if
          // the loop ran out, i would end one past it.
          if (i == last) {
            break;
          }
        }
        if (i == last && numOnlyFlag) {
          // Convert.ToInt32 throws OverflowException when the digits exceed the int range.
          var appendNum = Convert.ToInt32(_address.Substring(dot + 1)) + 1;
          newAddr = newAddr.Substring(0, dot + 1) + appendNum;
        } else
          newAddr += ".1";
      }
    } else
      newAddr += ".1";//No dot in the address.  Append one and 1 to the newone
    return newAddr;
  }
}
}
