/*
 * A text token marked as a control token that also carries a ControlType. Its constructors set the
 * token type and can flag it as user-created, and Copy builds a fresh instance whose CopyValues
 * fills the TextToken state first and then the control type.
 */
using System;
using System.ComponentModel;
using Core.Sys;

namespace Core.Rpt.Data
{
	/// <summary>
	/// ControlToken
	/// </summary>
	public class ControlToken: TextToken
	{
		private ControlType _controlType;
		
		public ControlToken()
		{
			Type = TokenType.Control;
		}

		public ControlToken(bool userCreated)
		{
			Type = TokenType.Control;
			UserCreated = userCreated;
		}

		#region protected methods
		protected void CopyValues(ControlToken t)
		{
			base.CopyValues(t);
			t._controlType = _controlType;
		}
		#endregion
		#region Copy
		[NotNullAttribute]
		public override TokenBase Copy()
		{
			ControlToken t = new ControlToken();

			CopyValues(t);

			return t;
		}
		#endregion
		#region typeofcontrol
		[Browsable(false)]
		public ControlType TypeOfControl
		{
			get
			{
				return _controlType;
			}

			set
			{
				_controlType = value; 
			}
		}
		#endregion	
	}
}
