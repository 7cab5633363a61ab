/*
 * Pairs the text shown for a progress step with whether that step lets the user cancel.
 */
using System;
using Core.Sys;

namespace Core.MP.Model.UI
{
  public class ProgressAction
  {
    public string Action = String.Empty;
    public AllowCancelEnum AllowCancel = AllowCancelEnum.No;

    public ProgressAction(string action, AllowCancelEnum allowCancel)
    {
      Action = action;
      AllowCancel = allowCancel;
    }
  }
}
