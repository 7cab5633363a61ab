namespace Core.Sys.Windows
{
	/// <summary> The mail attachment. </summary>
	public class MailAttach
	{
		public int position;
		public string path;
		public string name;
	}
}
