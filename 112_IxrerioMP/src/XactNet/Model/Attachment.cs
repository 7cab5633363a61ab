/*
 * Holds a message attachment's file name and preformatted size text for display in attachment
 * lists.
 */
namespace Ixrerio.MP.XactNet.Model
{
    public class Attachment
    {
        #region Properties (2)

        public string FileName
        {
            get;
            set;
        }
        public string Size
        {
            get;
            set;
        }

        #endregion Properties    
    }
}
