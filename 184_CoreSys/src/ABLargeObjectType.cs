namespace Core.Sys
{
	/// <summary>
	/// ABLargeObject Type
	/// </summary>
	public enum ABLargeObjectType
	{
		/// <summary>
		/// ABOT_IMAGE_COMPRESSED 
		/// </summary>
		ImageToCompress = 0,
		/// <summary>
		/// ABOT_IMAGE 
		/// </summary>
		ImageNotToCompress
	}
}
