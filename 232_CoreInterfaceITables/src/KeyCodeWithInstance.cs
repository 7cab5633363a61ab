/*
 * Pairs an instance number with the CD key text read for that instance.
 */
namespace Core.Interface.ITables
{
	public class KeyCodeWithInstance
	{
		public int Instance { get; set; }
		public string KeyCode { get; set; }
	}
}
