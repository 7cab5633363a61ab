using System;

namespace Jalterel.Core.Project.SollaTro
{
   /// <summary>
   /// Represents a collection of information on the project
   /// </summary>
   public interface IProjectInfoDoc
   {
      /// <summary>
      /// Gets or sets the new Carriers Assignment ID Associated with the project
      /// </summary>
      string NewAssignmentID
      {
         // Three separate assignment ID fields are kept: the new one, the original one, and the
         // carrier's. Changing one never updates the others.
         get;
         set;
      }

      /// <summary>
      /// Gets or sets the original Carriers Assignment ID Associated with the project
      /// </summary>
      string OriginalAssignmentID
      {
         get;
         set;
      }

      /// <summary>
      /// Gets or sets the Carrier Assignment ID Associated with the project
      /// </summary>
      string CarrierAssignId
      {
         get;
         set;
      }

      /// <summary>
      /// Gets or sets the Ixrerio version that was used to save the project
      /// </summary>
      string Xm8Version
      {
         // Records the version that last saved the project, so it can change on every save.
         get;
         set;
      }

      /// <summary>
      /// Gets or sets the creation date of the project
      /// </summary>
      DateTime CreationDate
      {
         // DateTime cannot be null, so an unset creation date reads as DateTime.MinValue instead
         // of null.
         get;
         set;
      }

      /// <summary>
      /// Gets or sets the profile
      /// </summary>
      string Profile
      {
         get;
         set;
      }

      /// <summary>
      /// Gets or sets the claim number
      /// </summary>
      string ClaimNum
      {
         // Claim and policy numbers are strings, so leading zeros and letters are kept as entered.
         get;
         set;
      }

      /// <summary>
      /// Gets or sets the policy number
      /// </summary>
      string PolicyNum
      {
         get;
         set;
      }

      /// <summary>
      /// Gets or sets the insured name
      /// </summary>
      string InsuredName
      {
         // The insured contact and address fields are separate strings. A missing part is a null
         // or empty string, not an absent field.
         get;
         set;
      }

      /// <summary>
      /// Gets or sets the insured email
      /// </summary>
      string InsuredEmail
      {
         get;
         set;
      }

      /// <summary>
      /// Gets or sets the insured street address
      /// </summary>
      string InsuredStreet
      {
         get;
         set;
      }

      /// <summary>
      /// Gets or sets the insured city
      /// </summary>
      string InsuredCity
      {
         get;
         set;
      }

      /// <summary>
      /// Gets or sets the insured state
      /// </summary>
      string InsuredState
      {
         get;
         set;
      }

      /// <summary>
      /// Gets or sets the insured zip
      /// </summary>
      string InsuredZip
      {
         get;
         set;
      }

      /// <summary>
      /// Gets or sets the insured country
      /// </summary>
      string InsuredCountry
      {
         get;
         set;
      }

      /// <summary>
      /// Gets or sets the insured phone
      /// </summary>
      string InsuredPhone
      {
         get;
         set;
      }

      /// <summary>
      /// Gets or sets the date of loss
      /// </summary>
      DateTime DateOfLoss
      {
         // DateOfLoss is also a non-nullable DateTime, so "not known" has to be stored as some
         // date value.
         get;
         set;
      }

      /// <summary>
      /// Gets or sets the type of loss
      /// </summary>
      string TypeOfLoss
      {
         get;
         set;
      }

      /// <summary>
      /// Gets or sets the old claim rep.
      /// </summary>      
      string OldClaimRepName
      {
         // The "Old" claim rep fields are flat strings kept apart from ClaimRepDoc; they are not
         // linked to it.
         get;
         set;
      }

      /// <summary>
      /// Gets or sets the old claim rep phone.
      /// </summary>      
      string OldClaimRepPhone
      {
         get;
         set;
      }

      /// <summary>
      /// Gets or sets the old claim rep email.
      /// </summary>      
      string OldClaimRepEmail
      {
         get;
         set;
      }

      /// <summary>
      /// Gets or sets the email content
      /// </summary>
      string EmailContent
      {
         // Email text is stored with the project data, so it is saved along with the rest of the
         // document.
         get;
         set;
      }

      /// <summary>
      /// Gets or sets the carrier CC'd adjuster.
      /// </summary>
      bool CCAdjuster
      {
         // A flag for whether the carrier copied the adjuster; it is stored, not worked out from
         // other fields.
         get;
         set;
      }

      /// <summary>
      /// Gets the company header
      /// </summary>
      ICompanyHeaderDoc CompanyHeaderDoc
      {
         // The company header and claim rep are read-only child documents; callers change them in
         // place.
         get;
      }

      /// <summary>
      /// Gets the claim rep
      /// </summary>
      IClaimRepDoc ClaimRepDoc
      {
         get;
      }
   }
}
