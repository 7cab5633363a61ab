namespace Sketch.CoreInterface
{
	/// <summary>
	/// IGroup provides the basic information about an entity in the grouping 
	/// component of a CORE document. The majority of groups will represent 
	/// view objects but it is possible to have a non-view entity reference an
	/// object as well with the UnknownSubObjectType.
	/// </summary>
	public interface IGroup
	{
		/// <summary>
		/// GroupID uniquely identifies this group within the document
		/// </summary>
		int GroupID { get;}

		/// <summary>
		/// ParentGroupID identifies this group's parent in the document, 
		/// -1 if the group is at level 0.
		/// </summary>
		int ParentGroupID { get;}
	}


}
