/*
 * Keeps a set of WinForms controls centred as a row or column inside a parent control. Every
 * constructor funnels into Init, which stores the direction and buffer, registers the given
 * controls and hooks the parent's Resize and VisibleChanged events. Each registered control's
 * VisibleChanged event is hooked as well. Any of these events re-runs the layout, which sums the
 * visible controls' widths or heights plus a fixed gap, then places them in list order starting
 * from half the leftover space.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Core.UI
{
    public class CenterBehaviour
    {
        // Spacing of the centered controls
        private const int _spacing = 4;

        private CenterType _type;
        private List<Control> _toCenter = new List<Control>();
        private Control _parent;
        /// <summary>
        /// Extra amount whose half is subtracted from the starting offset, shifting the group
        /// toward the left or top; 0 unless a constructor passes one.
        /// </summary>
        private int _buffer;

        public CenterBehaviour(Control parent)
        {
            Init(CenterType.Horizontal, parent, 0, null);
        }

        public CenterBehaviour(CenterType type, Control parent)
        {
            Init(type, parent, 0, null);
        }

        public CenterBehaviour(Control parent, params Control[] toCenter)
        {
            Init(CenterType.Horizontal, parent, 0, toCenter);
        }

        public CenterBehaviour(CenterType type, Control parent, params Control[] toCenter)
        {
            Init(type, parent, 0, toCenter);
        }

        public CenterBehaviour(Control parent, int buffer, params Control[] toCenter)
        {
            Init(CenterType.Horizontal, parent, buffer, toCenter);
        }

        public CenterBehaviour(CenterType type, Control parent, int buffer, params Control[] toCenter)
        {
            Init(type, parent, buffer, toCenter);
        }

        public void AddControl(Control toCenter)
        {
            _toCenter.Add(toCenter);
            // Hiding or showing the control later re-runs the whole layout.
            toCenter.VisibleChanged += Resize;

            // Note: some controls cannot be resized or centered properly if their Dock style is set to none
            //       as a workaround, we set Dock to none only for controls with Dock different from Fill
            if (toCenter.Dock != DockStyle.Fill) toCenter.Dock = DockStyle.None;
            // Centring runs right away, so a control added after construction is placed without
            // waiting for a resize.
            Resize(_parent, EventArgs.Empty);
        }

        public void RemoveControl(Control toCenter)
        {
            _toCenter.Remove(toCenter);
            // The remaining controls are not re-centred here; they move at the next parent resize
            // or visibility change.
            toCenter.VisibleChanged -= Resize;
        }

        private void Init(CenterType type, Control parent, int buffer, Control[] toCenter)
        {
            _type = type;
            _parent = parent;
            _buffer = buffer;

            if (toCenter != null)
            {
                foreach (Control ctrl in toCenter)
                {
                    AddControl(ctrl);
                }
            }

            // Hooked after the initial controls are added; each AddControl call has already
            // centred once.
            _parent.Resize += Resize;
            _parent.VisibleChanged += Resize;
        }

        private void Resize(object sender, System.EventArgs e)
        {
            if (_type == CenterType.Horizontal) CenterHorizontal();
            else CenterVertical();
        }

        private void CenterHorizontal()
        {
            int size = 0;
            Control ctrl;

            for (int i = 0; i < _toCenter.Count; i++)
            {
                ctrl = _toCenter[i];
                if (ctrl.Visible)
                {
                    // The gap is added before every visible control except the one at index 0, and
                    // both loops use the same rule, so the summed size and the placement agree.
                    if (i != 0) size += _spacing;
                    size += ctrl.Width;
                }
            }

            int width = _parent.ClientRectangle.Width;

            // Example: parent client width 200, visible widths 50 and 30, buffer 10 give size 84
            // and left = 100 - 42 - 5 = 53, so the controls land at 53 and 53 + 50 + 4 = 107.
            // Integer division truncates each half.
            int left = width / 2 - size / 2 - _buffer / 2;
            for (int i = 0; i < _toCenter.Count; i++)
            {
                ctrl = _toCenter[i];
                if (ctrl.Visible)
                {
                    if (i != 0) left += _spacing;
                    ctrl.Left = left;
                    left += ctrl.Width;
                }
            }
        }

        private void CenterVertical()
        {
            int size = 0;
            Control ctrl;

            for (int i = 0; i < _toCenter.Count; i++)
            {
                ctrl = _toCenter[i];
                if (ctrl.Visible)
                {
                    if (i != 0) size += _spacing;
                    size += ctrl.Height;
                }
            }

            // Unlike the horizontal case, the parent's Height is raised to the stacked size when
            // its client area is shorter.
            if (_parent.ClientRectangle.Height < size) _parent.Height = size;

            int height = _parent.ClientRectangle.Height;
            
            // Encontra a posicao inicial
            int top = height / 2 - size / 2 - _buffer / 2;

            for (int i = 0; i < _toCenter.Count; i++)
            {
                ctrl = _toCenter[i];
                if (ctrl.Visible)
                {
                    if (i != 0) top += _spacing;
                    ctrl.Top = top;
                    top += ctrl.Height;
                }
            }
        }
    }
}
