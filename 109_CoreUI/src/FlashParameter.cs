/*
 * Writes a one-line parameter file of key=value pairs joined by & for the given file name.
 */
namespace Core.UI
{
    using System.IO;

    public static class FlashParameter
    {
        /// <summary>
        /// The last four characters of fileName are cut off as the extension, so report.dat becomes
        /// report; a name shorter than four characters makes Substring throw.
        /// </summary>
        public static void CreateFlashParameterFile(string directory, string fileName, bool fromSFWindow)
        {
            // The output name is fixed and FileMode.Create overwrites it, so each call replaces
            // shoInterface.prm in directory.
            string fullFileName = Path.Combine(directory, "shoInterface.prm");

            using (FileStream fs = new FileStream(fullFileName, FileMode.Create))
            {
                using (StreamWriter sw = new StreamWriter(fs))
                {
                    //remove the extension
                    fileName = fileName.Substring(0, fileName.Length - 4);

                    //output data
                    sw.WriteLine(string.Format("name={0}&number={1}&begNum={2}&endNum={3}&files={4}"
                        , fileName, 1, 0, 0, fileName));

                    sw.Close();
                }

                fs.Close();
            }
        }
    }
}
