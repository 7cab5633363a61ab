/*
 * Reads a whole text file from the app's Android assets, named by base name and extension joined
 * with a dot, such as "report" and "html" giving "report.html".
 */
using Shared.Interfaces;
using System.IO;
using Android.App;

namespace Ixdalor.Helpers
{
    public class FileReader : IFileReader
    {
        public string ReadFile(string fileName, string fileExtension)
        {
            string result;
            using (var streamReader = new StreamReader(Application.Context.Assets.Open($"{fileName}.{fileExtension}")))
            {
                result = streamReader.ReadToEnd();
            }
            return result;
        }
    }
}
