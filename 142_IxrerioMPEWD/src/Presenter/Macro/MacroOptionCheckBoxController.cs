/*
 * Extends CheckBoxController with a settable MacroOptionType tag. Both typed constructors chain
 * through the label-and-checked-state constructor and then assign Type, and the one taking a model
 * always starts unchecked.
 */
using Core.Sys;
using Core.Sys.ButtonControllers;
using System;

namespace Ixrerio.MP.EWD.Presenter.Macro {
  public class MacroOptionCheckBoxController : CheckBoxController {
    public MacroOptionCheckBoxController(string label, Action onCheckBoxChecked) : base(label, onCheckBoxChecked, null) { }
    public MacroOptionCheckBoxController(string label, bool isChecked) : base(label, isChecked, null) { }
    public MacroOptionCheckBoxController(string label, MacroOptionType type, IModel model) : this(label, false) {
      this.Type = type;
    }

    public MacroOptionCheckBoxController(string label, MacroOptionType type, bool isChecked) : this(label, isChecked) {
      this.Type = type;
    }

    public MacroOptionType Type { get; set; }
  }
}
