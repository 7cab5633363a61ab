namespace Ixrerio.MP.EWD.Presenter {
	/// <summary>
	/// System.IO.Stream to byte converter.
	/// </summary>
	/// <param name="bytes">Bytes to convert.</param>
	/// <returns>converted bytes.</returns>
	public delegate byte[] ByteConverterDelegate(byte[] bytes);
}
