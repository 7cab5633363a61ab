/*
 * Two item kinds, Clean and Replace, numbered 0 and 1 by default.
 */
namespace Shared.Project.ItemEntry.ObjectRecognition
{
	public enum ObjectRecognitionItemType
	{
		Clean,
		Replace
	}
}
