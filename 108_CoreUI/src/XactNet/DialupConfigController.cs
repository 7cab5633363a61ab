/*
 * Decides whether XactNet dial-up address settings exist and, if they don't, tries to fill them
 * from first-time setup values before falling back to an IP address smart-list dialog.
 * ShowDialogIfNeeded first checks xcentral.ini for an IP Address and a Port. If either is missing,
 * IsSetupComplete takes addresses from FirstTimeIni or the product's defaults, writes them back to
 * the ini, and reports success only when both writes succeed and both lists are non-empty.
 * IsSetupComplete clears the shared _useSetup flag, and ShowDialogIfNeeded restores it before
 * showing the dialog.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Core.Busi.XactNet;
using Core.Data;
using Core.Interface.ITables;
using Core.MP.XactNet.Model;
using Core.MP.XactNet.Presenter;
using Core.Sys;

namespace Core.UI.XactNet
{
  public class DialupConfigController
  {
    public DialupConfigController(ICoreState coreState, bool useSetup, bool isDataCol)
    {
      _coreState = coreState;
      _useSetup = useSetup;
      _isDataCol = isDataCol;
    }

    internal bool UseSetup
    {
      get => _useSetup;
      set => _useSetup = value;
    }

    private ICoreState CoreState => _coreState;

    internal DialogResult ShowDialogIfNeeded(IWin32Window? owner)
    {
      if(IsSetup())
        return DialogResult.OK;

      // Saved because IsSetupComplete resets _useSetup to false, and it is put back before the
      // dialog is shown.
      var useSetup = _useSetup;

      if(IsSetupComplete())
        return DialogResult.OK;

      _useSetup = useSetup;
      return ShowDialog(owner);
    }

    public DialogResult ShowDialog(IWin32Window? owner)
    {
      var model = new IPAddressSLModel(CoreState);

      ShowIPAddressSL(owner, model, OnIPAddressSmartListClosed);

      // The view is shown modally, so the model's accepted flag is final by the time it is read
      // here.
      return model.DialogAccepted ? DialogResult.OK : DialogResult.Cancel;
    }

    private void OnIPAddressSmartListClosed(IPAddressSLModel ipAddressModel)
    {
    }

    private void ShowIPAddressSL(IWin32Window? owner, IPAddressSLModel ipAddressSlModel,
        Action<IPAddressSLModel>? OnComplete)
    {
      if(ipAddressSlModel == null)
        return;

      var ipAddressPresenter = new IPAddressSLPresenter(ipAddressSlModel);

      if(OnComplete != null)
        ipAddressPresenter.WindowClosedEvent += (model =>
          {
            OnComplete(model);
          }
        );

      var ipAddressSlView = new IPAddressSLView();

      if(owner != null)
        ipAddressSlView.SetOwner(owner);

      ipAddressSlView.Initialize(ipAddressPresenter);
      ipAddressSlView.ShowDialog();
    }

    private bool IsSetup()
    {
      // Data-collection mode reads the ini straight from the data core path, while other modes go
      // through the core tables. In both cases a missing or empty IP Address or Port returns
      // false.
      if(_isDataCol)
      {
        var file = Path.Combine(Paths.DataCorePath, "xcentral.ini");
        var iniFile = new IniFile(file);
        string field = "";
        string? value = null;
        iniFile.GetValue("XactNet", "IP Address", ref field!, out value);

        if(field.Length == 0)
          return false;

        iniFile.GetValue("XactNet", "Port", ref field!, out value);

        if(field.Length == 0)
          return false;
      }
      else
      {
        var value = GetINIValue("xcentral.ini", "XactNet", "IP Address");
        if(String.IsNullOrEmpty(value))
          return false;

        value = GetINIValue("xcentral.ini", "XactNet", "Port");
        if(String.IsNullOrEmpty(value))
          return false;
      }
      return true;
    }

    private bool IsSetupComplete()
    {
      var setupResult = false;

      // Runs when setup is requested or the ini lacks values. Otherwise it returns false without
      // writing anything.
      if(_useSetup || !IsSetup())
      {
        _useSetup = false;
        string? addresses;
        GetFirstTimeValues(out addresses);
        var ips = new List<string>();
        var ports = new List<string>();
        GetAddresses(addresses, out ips, out ports);

        setupResult = ips.Count != 0 && ports.Count != 0;
      }

      return setupResult;
    }

    private string GetINIValue(string file, string section, string key)
    {
      CoreState.CoreTables.IniFile.Get(file, section, key, out var iniValue);

      return iniValue;
    }

    private bool SetINIValue(string file, string section, string key, string iniValue)
    {
      return CoreState.CoreTables.IniFile.AddOrUpdate(null, file, section, key, iniValue);
    }

    private static void GetFirstTimeValues(out string addr)
    {
      addr = string.Empty;
      var firstTimeIni = new FirstTimeIni();

      // If loading fails, addr stays empty, so GetAddresses falls back to the product defaults.
      if(firstTimeIni.Load(out _))
        addr = firstTimeIni.XactNetAddresses;
    }

    private void GetAddresses(string? addresses, out List<string> ips, out List<string> ports)
    {
      if(String.IsNullOrEmpty(addresses))
      {
        FirstTimeIni.GetIPsAndPorts(_coreState.InstanceProduct, out ips, out ports);
      }
      else
      {
        ips = new List<string>();
        ports = new List<string>();

        var addressArray = addresses.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);

        foreach(var s in addressArray)
        {
          var ipPort = s.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
          ips.Add(ipPort[0]);
          ports.Add(ipPort[1]);
        }
      }

      var ipString = String.Join(",", ips.ToArray());
      var portString = String.Join(",", ports.ToArray());

      var rcIp = SetINIValue("xcentral.ini", "XactNet", "IP Address", ipString);
      var rcPort = SetINIValue("xcentral.ini", "XactNet", "Port", portString);

      // Emptying the list after a failed write makes IsSetupComplete report the setup as not
      // complete.
      if(!rcIp)
        ips.Clear();

      if(!rcPort)
        ports.Clear();
    }

    private bool _useSetup;
    private readonly ICoreState _coreState;
    private readonly bool _isDataCol;
  }
}
