/*
 * Declares two operations, each reporting success as a bool with an error message out-parameter.
 */
namespace IComSurrogates
{
    public interface IChronicle
    {
        bool Init(string userName, string password, string profileName, string networkDataPath, out string errorMsg);
        bool AddProject(string projectXML, out string projectCode, out string errorMsg);
    }
}
