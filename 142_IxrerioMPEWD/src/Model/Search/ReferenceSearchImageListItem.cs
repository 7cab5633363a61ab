using Core.Sys;

namespace Ixrerio.MP.EWD.Model.Search
{
	/// <summary>
	/// Defines a model for an item in the reference search image list.
	/// </summary>
	public class ReferenceSearchImageListItem
	{
		/// <summary>
		/// Gets or sets the image.
		/// </summary>
		/// <value>
		/// The image.
		/// </value>
		public byte[] Image { get; private set; }

		/// <summary>
		/// Gets the reference data.
		/// </summary>
		public ReferenceDataWrapper ReferenceData { get; private set; }

		/// <summary>
		/// Gets the description.
		/// </summary>
		public string Description { get; private set; }

		/// <summary>
		/// referenceName keeps the raw suffixed name for opening the image; description is the
		/// translated display text.
		/// </summary>
		public ReferenceSearchImageListItem(byte[] image, string referenceName, string description, bool isContents)
		{
			Image = image;
			ReferenceData = new ReferenceDataWrapper(referenceName, isContents);
			Description = description;
		}
	}

	/// <summary>
	/// Defines the reference item data.
	/// </summary>
	public class ReferenceDataWrapper
	{
		/// <summary>
		/// Gets the reference name.
		/// </summary>
		public string ReferenceName { get; private set; }

		/// <summary>
		/// Gets a value indicating whether this <see cref="ReferenceDataWrapper"/> is contents.
		/// </summary>
		/// <value>
		///   <c>true</c> if contents; otherwise, <c>false</c>.
		/// </value>
		public bool IsContents { get; private set; }

		/// <summary>
		/// Initializes a new instance of the <see cref="ReferenceDataWrapper"/> class.
		/// </summary>
		public ReferenceDataWrapper(string referenceName, bool isContents)
		{
			ReferenceName = referenceName;
			IsContents = isContents;
		}
	}
}
