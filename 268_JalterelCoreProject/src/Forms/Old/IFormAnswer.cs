using System;

namespace Jalterel.Core.Project.Forms.Old
{
    /// <summary>
    /// Answer in the older form model. Only some members apply to a given question type, as the
    /// group markers show. Image is write-only.
    /// </summary>
    public interface IFormAnswer
    {
        /// <summary>
        /// Get the editability settings of the answers. 
        /// </summary>
        Editable Editable { get; }

        /// <summary>
        /// Get and set the answer value.
        /// </summary>
        string Answer { get; set; }

        /// <summary>
        /// Get whether the the value of the expression is used in this answer.
        /// </summary>
        bool LoadEstPathIntoForm { get; }

        /// <summary>
        /// Get the expression to be used in this answer.
        /// </summary>
        string Expression { get; }

        /// <summary>
        /// Get and set the ID of this form answer. 
        /// </summary>
        int Id { get; set; }
        /// <summary>
        /// Set the byte path of any image to be added to the answer.
        /// </summary>
        string Image { set; }
        /// <summary>
        /// Get and set whether an answer is selected. 
        /// </summary>
        bool Selected { get; set; }
        /// <summary>
        /// Get whether the answer is other.
        /// </summary>
        bool Other { get; }
        // MULTIPLE CHOICE
        bool IsNoSelection { get; set; }    

        // SIGNATURE
        /// <summary>
        /// Get and set the signature data to add to the form
        /// </summary>
        byte[] Signature { get; set; }

        // DATE
        /// <summary>
        /// Get and set the date for this form
        /// </summary>
        DateTime? DateAnswer { get; set; }
    }
}
