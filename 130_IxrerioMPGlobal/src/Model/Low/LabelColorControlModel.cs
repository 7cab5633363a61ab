/*
 * Holds one label colour choice for a control, starting at None, and reports each assignment by
 * name through an internal event.
 */
using System;
using Core.Data;
using Core.Sys;

namespace Ixrerio.MP.Global.Model.Low {
public class LabelColorControlModel : IModel {
    public LabelColorControlModel() {
        InitializeProperties();
    }

    private void InitializeProperties() {
        this.ColorValue = LabelColor.ColorEnum.None;
    }

    public event System.EventHandler ValueChanged;

    internal event Action<String> PropertyChanged; 

    /// <summary>
    /// Copying the delegate first means a handler removed between the null check and the call
    /// cannot lead to a null call.
    /// </summary>
    protected virtual void OnValueChanged() {
        var handler = this.ValueChanged;
        if (handler != null) {
            handler(this, EventArgs.Empty);
        }
    }

    private void OnChange(string propertyName) {
        var handler = this.PropertyChanged;
        if (handler != null) {
            handler(propertyName);
        }
    }

    /// <summary>
    /// Raises the notice on every assignment, even an unchanged one. The assignment made during
    /// construction reaches no handler, because none can be attached yet.
    /// </summary>
    public LabelColor.ColorEnum ColorValue {
        get { return this._colorValue; }
        set {
            this._colorValue = value;
            this.OnChange("ColorValue");
        }
    }

    private LabelColor.ColorEnum _colorValue;
}
}
