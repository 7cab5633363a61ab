using System.ComponentModel;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.Global.Model
{
	/// <summary>
	/// One user of the project filter dialog's user list, with its check box. Two entries stand for no stored user:
	/// "ALL" (every user) and the current-user placeholder.
	/// </summary>
	public class ProjFilterUserItem : INotifyPropertyChanged
	{
		private bool _isChecked;
		private string _user;

		public event PropertyChangedEventHandler PropertyChanged;

		public bool IsChecked
		{
			get { return _isChecked; }
			set
			{
				if (_isChecked == value)
					return;
				_isChecked = value;
				PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("IsChecked"));
			}
		}

		public string User
		{
			get { return _user; }
			set
			{
				_user = value;
				PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("User"));
			}
		}

		public bool IsAllUsers { get { return User == RS.ALL.ToUpper(); } }

		public bool IsCurrentUser { get { return User == RS.PTD_CURR.ToUpper(); } }

		public override string ToString()
		{
			return User;
		}
	}
}
