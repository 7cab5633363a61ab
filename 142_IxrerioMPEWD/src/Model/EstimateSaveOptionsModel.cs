using Core.MP.Model;
using Core.Sys;

namespace Ixrerio.MP.EWD.Model
{
    /// <summary>
    /// Save options chosen by the user; nothing is saved here.
    /// </summary>
    public class EstimateSaveOptionsModel : IModel
    {
        public bool UpdateDateTimeChecked { get; set; }

        public bool SaveWithoutSendChecked { get; set; }
    }
}
