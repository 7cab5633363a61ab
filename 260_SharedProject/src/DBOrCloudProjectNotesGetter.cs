/*
 * Returns the project notes from a wrapped getter, and asks the cloud project API only when that
 * getter yields null. The estimate key supplies the project ID for the cloud call.
 */
using System.Threading.Tasks;
using Shared.Networking.Api;
using Ixrerio.Interface.ITables;

namespace Shared.Project
{
    public class DBOrCloudProjectNotesGetter : IProjectNotesGetter
    {
        private IProjectNotesGetter _dbProjectNotesGetter;
        private EstimatePrimaryKey _estKey;

        public DBOrCloudProjectNotesGetter(IProjectNotesGetter dbProjectNotesGetter, EstimatePrimaryKey estKey)
        {
            _dbProjectNotesGetter = dbProjectNotesGetter;
            _estKey = estKey;
        }

        public async Task<string> GetProjectNotes()
        {
            string dbNotes = await _dbProjectNotesGetter.GetProjectNotes();
            
            // An empty string from the wrapped getter counts as an answer, so the cloud is not
            // called.
            return dbNotes ?? await GetProjectNotesFromCloud(_estKey);
        }

        private static async Task<string> GetProjectNotesFromCloud(EstimatePrimaryKey estKey)
        {
            string projectNotes = await NetworkApi.Resolve<IProjectApi>().Execute(async
                api => await api.GetProjectNotes(estKey?.ProjectID));

            return projectNotes;
        }
    }
}
