/*
 * Stacks StepControl rows, keyed by ID, vertically. It serves both as the scrolling top-level list
 * and as the nested child list inside each StepControl. UpdateFromParts handles Add Step and
 * Update Step, forwarding updates to the named step, and Adjust then restacks the rows and resizes
 * a nested list to fit. The two-argument overload collects the path of touched controls and
 * scrolls the affected top-level step into view.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PatcherUI
{
    public class StepsControl : UserControl
    {
        /// <summary>
        /// Pixels that Adjust leaves above every step.
        /// </summary>
        private readonly int _topGap;
        private System.ComponentModel.IContainer components = null;

        public StepsControl(int topGap)
        {
            _topGap = topGap;
            InitializeComponent();
            this.Height = 0;
        }

        /// <summary>
        /// StepsByID finds the target of Update Step, while StepsInTabOrder keeps insertion order,
        /// which is the stacking order used by Adjust.
        /// </summary>
        readonly Dictionary<string, StepControl> StepsByID = new Dictionary<string, StepControl>();
        readonly List<StepControl> StepsInTabOrder = new List<StepControl>();

        StepControl GetStep(string id)
        {
            StepControl step;
            if (!StepsByID.TryGetValue(id, out step))
                return null;
            return step;
        }

        /// <summary>
        /// Only the top-level step at pathToUpdatedControl[1] is scrolled to, so a change deep in a
        /// nested list brings its whole top-level row into view.
        /// </summary>
        internal void MakeUpdatedControlVisible(List<Control> pathToUpdatedControl)
        {
            // don't scroll if we're not auto-scrolling (because we're nested, the scrolling is taken care of for us)
            if (!AutoScroll)
                return;

            // pathToUpdatedControl[0] == this
            if (pathToUpdatedControl.Count > 1)
                ScrollControlIntoView(pathToUpdatedControl[1]);
        }

        internal void UpdateFromParts(string[] parts, int start)
        {
            var pathToUpdatedControl = new List<Control>();
            UpdateFromParts(parts, start, pathToUpdatedControl);
            MakeUpdatedControlVisible(pathToUpdatedControl);
        }

        /// <summary>
        /// Needs parts[start+1] and parts[start+2] for Add Step and parts[start+1] for Update Step;
        /// shorter arrays throw IndexOutOfRangeException. An Update Step for an unknown ID changes
        /// nothing but still restacks.
        /// </summary>
        internal void UpdateFromParts(string[] parts, int start, List<Control> pathToUpdatedControl)
        {
            pathToUpdatedControl.Add(this);
            switch (parts[start])
            {
                case "Add Step":
                    {
                        // ID : Name
                        var newStep = AddStep(parts[start + 1], parts[start + 2]);
                        if (newStep != null)
                        {
                            pathToUpdatedControl.Add(newStep);
                            Adjust();
                        }
                    }
                    break;

                // ID : keyword
                case "Update Step":
                    {
                        var thisStep = GetStep(parts[start + 1]);
                        if (thisStep != null)
                        {
                            pathToUpdatedControl.Add(thisStep);
                            thisStep.UpdateFromParts(parts, start + 2, pathToUpdatedControl);
                        }
                        Adjust();
                    }
                    break;
            }
        }

        /// <summary>
        /// A duplicate ID makes StepsByID.Add throw ArgumentException. The new row takes the list's
        /// width and stretches with it.
        /// </summary>
        StepControl AddStep(string id, string name)
        {
            var newStep = new StepControl(name);
            newStep.TabIndex = StepsInTabOrder.Count;
            newStep.Width = this.Width;
            newStep.Anchor = AnchorStyles.Right | AnchorStyles.Top | AnchorStyles.Left;
            StepControl rslt = newStep;
            this.Controls.Add(rslt);
            StepsByID.Add(id, rslt);
            StepsInTabOrder.Add(rslt);

            return rslt;
        }

        void Adjust()
        {
            // Collapse the control around its contained controls and others as needed
            int currY = 0;
            // With a gap of 2, rows 20 and 45 high and no scrolling, the tops are 2 and 24 and
            // currY ends at 69. AutoScrollPosition.Y is zero or negative, so adding it places rows
            // relative to the scrolled view.
            foreach (var step in StepsInTabOrder)
            {
                currY += _topGap;
                int top = currY + AutoScrollPosition.Y;
                if (step.Top != top)
                    step.Top = top;
                currY += step.Height;
            }
            // If we're a contained StepsControl, expand so that our container
            // can tightly contain us.
            if ((Anchor & AnchorStyles.Bottom) == 0)
            {
                // A list anchored to the bottom keeps its size and scrolls instead.
                if (this.Height != currY)
                    this.Height = currY;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // StepsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Name = "StepsControl";
            this.Size = new System.Drawing.Size(103, 33);
            this.ResumeLayout(false);

        }
    }
}
