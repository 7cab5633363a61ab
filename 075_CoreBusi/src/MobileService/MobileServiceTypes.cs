namespace MobileService {
    // The data of the mobile cloud web service (ws/V1.svc) that V1 sends and MobileService.cs's
    // completed-event arguments hand back. The tree lacks the generated data classes; these hold the
    // members that Core.Busi.Mobile and Ixrerio.Busi's MobileCloudCommunication read and pass.

    /// <summary>
    /// The common result of the service's calls: whether the call succeeded and the server's message.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class Response {
        public bool Status { get; set; }
        public string Message { get; set; }
        /// <summary>
        /// Set when the server knows the device under a new phone number.
        /// </summary>
        public string NewPhoneNumber { get; set; }
    }

    /// <summary>
    /// The result of GetLicenseQtyUsed.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class LicenseResponse : Response {
    }

    /// <summary>
    /// The result of GetAssociatedDevices: the company and its users' devices.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class UsersResponse : Response {
        public string CompanyName { get; set; }
        public User[] Users { get; set; }
    }

    /// <summary>
    /// One user's device in a UsersResponse.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class User {
        public string Name { get; set; }
        public string PhoneId { get; set; }
    }

    /// <summary>
    /// The result of Register: the id the service gave the device.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class RegisterResponse : Response {
        public string DeviceId { get; set; }
    }

    /// <summary>
    /// The result of GetProjects: the projects sent to the devices.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class ProjectsResponse : Response {
        public Project[] Projects { get; set; }
    }

    /// <summary>
    /// One project on a device.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class Project {
        public string Assignment { get; set; }
        public string ClaimNumber { get; set; }
        public string ProjectCode { get; set; }
        public string ClientName { get; set; }
        public string ProfileCode { get; set; }
        public string ProfileName { get; set; }
        public string ProjectGuid { get; set; }
        public MobileEstimateStatusEnum Status { get; set; }
        public string DeviceId { get; set; }
    }

    /// <summary>
    /// A project's state on the service; the tree names none of its values.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public enum MobileEstimateStatusEnum {
    }

    /// <summary>
    /// The product a call is made for; Core.Busi.Mobile sends AltaBexiOS.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public enum XSUtilsProductType {
        AltaBexiOS,
    }
}
