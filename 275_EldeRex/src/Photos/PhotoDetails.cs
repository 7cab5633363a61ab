/*
 * Holds a photo's id, file name, thumbnail path and a checked flag that can be toggled. Equality
 * and hashing use only the id, so two instances with the same id match in sets whatever their
 * checked state.
 */
namespace EldeRex.Photos
{
	public class PhotoDetails
	{
		public int Id { get; }
		public string XssFilename { get; }
		public string ThumbnailPath { get; private set; }
		public bool Checked { get; set; }

		public PhotoDetails(int id, string xssFilename, string thumbnailPath)
		{
			Id = id;
			XssFilename = xssFilename;
			ThumbnailPath = thumbnailPath;
		}

		public void Toggle()
		{
			Checked = !Checked;
		}

		public override bool Equals(object obj)
		{
			if (obj == null || GetType() != obj.GetType())
			{
				return false;
			}
			return ((PhotoDetails)obj).Id == Id;
		}

		public override int GetHashCode() => Id.GetHashCode();
	}
}
