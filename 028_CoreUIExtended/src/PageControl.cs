/*
 * A base WinForms page that subclasses override to validate, load and save their data; the
 * defaults accept validation, ignore loaded data and report that nothing was saved or modified. It
 * also gives subclasses a one-shot focus request and static Changed comparers that let many field
 * comparisons feed a single modified flag.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Core.UI.WPF;
using System.Diagnostics.CodeAnalysis;
using Core.Sys;


namespace Core.UI.Extended
{
	public class PageControl : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Set by a subclass and consumed by SetControlFocus, which clears it after use.
		/// </summary>
		protected System.Windows.Forms.Control _controlToGetFocus;
		protected bool _modified;

		public PageControl()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// PageControl
			// 
			this.AutoScroll = true;
			this.Name = "PageControl";
			this.ResumeLayout(false);
		}

		public virtual bool ValidatePage() { return true; }

        public virtual void LoadSkData(Dictionary<string, object> data)
        {
        }
        public virtual bool SaveSkData(ref Dictionary<string, object> data)
        {
            return false;
        }
		/// <summary>
		/// Both SaveData defaults report no save and no modification, so a page that doesn't
		/// override them never triggers a save.
		/// </summary>
		public virtual bool SaveData( out bool modified ) { modified = false; return false; }
		public virtual bool SaveData( out bool modified, out bool promptUser ) { modified = false; promptUser = false; return false; }
		public void SetControlFocus()
		{
			if (_controlToGetFocus != null)
			{
				_controlToGetFocus.Focus();
				if (_controlToGetFocus is System.Windows.Forms.TextBox)
				{
					System.Windows.Forms.TextBox box = (System.Windows.Forms.TextBox)_controlToGetFocus;
					box.SelectAll();
				}
				else if( _controlToGetFocus is SmartField )
				{
					SmartField sf = (SmartField)_controlToGetFocus;
					sf.TextBox.SelectAll();
				}

				// Cleared so that a later call does nothing until a subclass asks for focus again.
				_controlToGetFocus = null;
			}
		}

        #region Changed Utilities

        /// <summary>
        /// Every Changed overload only sets modified to true or leaves it as it is, never clearing
        /// it, so one flag can gather changes across many comparisons.
        /// </summary>
        protected static bool Changed( bool val1, bool val2, ref bool modified )
        {
            if( val1 != val2 )
            {
                modified = true;
                return true;
            }
            else
            {
                return false;
            }
        }
        protected static bool Changed( XactDoc val1, XactDoc val2, ref bool modified )
        {
            bool result;

            // The same reference, or both null, counts as changed only if the document reports
            // XMLChanged; two nulls give false.
            if( val1 == val2 )
            {
                result = val1 != null && val1.XMLChanged;
                modified = ( result || modified );
                return result;
            }
            // Exactly one null counts as a change.
            if( val1 == null || val2 == null )
            {
                modified = true;
                return true;
            }

            result = !val1.Equals( val2 );

            modified = ( result || modified );

            return result;
        }
        protected static bool Changed( string val1, string val2, ref bool modified )
        {
            if( val1 != val2 )
            {
                modified = true;
                return true;
            }
            else
            {
                return false;
            }
        }
        protected static bool Changed( int val1, int val2, ref bool modified )
        {
            if( val1 != val2 )
            {
                modified = true;
                return true;
            }
            else
            {
                return false;
            }
        }
        protected static bool Changed( double val1, double val2, ref bool modified )
        {
            // Any nonzero result from CompareDoubles counts as a change.
            if( SysMath.CompareDoubles( val1, val2 ) != 0 )
            {
                modified = true;
                return true;
            }
            else
            {
                return false;
            }
        }

        #endregion
	}
}
