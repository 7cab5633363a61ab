using System;

namespace Jalterel.Core.Project.CustomForms
{
    /// <summary>
    /// One answer option of a question; the Image, Signature and DateAnswer members are used only
    /// for answers of those types.
    /// </summary>
    public interface IFormAnswer
    {
        string Answer { get; set; }
        string Value { get; }
        string Expression { get; }
        int Id { get; set; }
        bool Other { get; }
        Editable Editable { get; }
        bool LoadEstPathIntoForm { get; set; }
        /// <summary>
        /// Use this when the Q&A is being used to hold binary data, such as an image.
        /// </summary>
        string Image { get; set; }
        /// <summary>
        /// Use this when the Q&A is being used to hold signatures.
        /// </summary>
        byte[] Signature { get; set; }
        /// <summary>
        /// Use this when the Q&A is being used date.
        /// </summary>
        DateTime? DateAnswer { get; set; }

        /// <summary>
        /// RawSelected is read-only and can differ from Selected, which is settable.
        /// </summary>
        bool IsNoSelection { get; set; }
        bool Selected { get; set; }
        bool RawSelected { get; }

    }
    
}
