using System.Linq;

namespace Core.Sys.Zip
{
    /// <summary>
    /// Contract for a document stored in an archive, loaded from and saved to an in-memory byte
    /// array.
    /// </summary>
    public interface IDbDoc
    {
        /// <summary>
        /// Internal filename for storing in a Zip file
		///	 Needed for storing the Document in a Zip when all you have of 
		///	 the IDbDoc is a null object.  ie:  When you try to save an object called Claim.UIS
		///  you can do new Claim().InternalFilename to get the right name to store it as.
        /// </summary>
        string InternalFilename { get; }
		
        /// <summary>
        /// The zip header for this file if it is stored in a zip
        /// Used while the object is in memory to keep track of the files it was loaded from.
        /// </summary>
        Zip.ZipCentralHeader OriginalZipHeader { get; set;}

        /// <summary>
        /// Load the object from the bytes passed in.  Mostly this will be a zip file in memory.
        /// </summary>
        /// <param name="bytes"></param>
        /// <returns>True / False worked</returns>
        bool LoadZip(byte[] bytes);

        /// <summary>
        /// Save the object as a byte array.  Mostly this will be a zip file in memory.
        /// </summary>
        /// <param name="bytes"></param>
        /// <returns>True / False worked</returns>
        bool SaveZip(out byte[] bytes);
    }
}
