namespace Shared.Networking.Api
{
    // Request and reply bodies that IUserApi.ContentsPricingTaskUsers and IVelmeRoApi.GetLicenseAgreement name
    // and no version of the tree holds; no caller reads or sets a member of them, so they carry none.

    /// <summary>Search values sent to ContentsPricingTaskUsers.</summary>
    public class ContentsPricingTaskUsersRequest
    {
    }

    /// <summary>Reply of ContentsPricingTaskUsers.</summary>
    public class ContentsPricingTaskUsersResult
    {
    }

    /// <summary>Reply of GetLicenseAgreement.</summary>
    public class VelmeRoRegistrationResponse
    {
    }
}
