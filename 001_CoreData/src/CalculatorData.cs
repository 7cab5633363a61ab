/*
 * Describes the calculator's variable buttons: each VarButton holds a name, tooltip and ButtonType
 * fixed at construction, and VarButtons is a plain list of them.
 */
using System;
using System.Collections.Generic;
using Core.Sys.NoRes;

namespace Core.Data {
  public class CalculatorData {
    public class VarButton {
      public VarButton([NotNull] string name, string toolTip, ButtonType buttonType) {
        Name = name;
        ToolTip = toolTip;
        Type = buttonType;
      }

      [NotNull]
      public string Name { get; private set; }

      public string ToolTip { get; private set; }

      public ButtonType Type { get; private set; }
    }

    public enum ButtonType {
      /// <summary>
      /// Room is 0 and the other button types follow in order.
      /// </summary>
      Room = 0,
      Level,
      Roof,
      Floor,
      Stair,
    }

    public class VarButtons : List<VarButton>{}
  }
}
