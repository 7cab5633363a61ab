/*
 * Derives from BaseMigrationModel and adds no members of its own.
 */
using Ixrerio.UI.ControlCenter;

namespace DataMigrationTool.Model
{
    public class QueuedProjectsModel : BaseMigrationModel
    {
       
    }
}
