/*
 * Calls the mobile cloud service over SOAP. A caller gets a client from CreateInstance, and each
 * method hands its arguments to SoapHttpClientProtocol.Invoke. Invoke serializes them as one
 * wrapped, literal request to Url, blocks until the reply comes, and returns the deserialized
 * result as the first element of an array. The methods share no state beyond the inherited client
 * settings such as Url, so they can be called in any order. A failed call surfaces as the
 * exception Invoke throws, a WebException for a network failure or a SoapException for a SOAP
 * fault.
 */
namespace MobileService {
    using System.ComponentModel;
    using System.Web.Services;
    using System.Web.Services.Description;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    /// <summary>
    /// Client of the mobile cloud web service (ws/V1.svc): the SOAP proxy that Core.Busi.Mobile
    /// and Ixrerio.Busi's MobileCloudCommunication call, and that MobileService.cs's
    /// completed-event arguments belong to. The tree lacks the generated proxy; this one is
    /// written as wsdl.exe writes them (each call posts its arguments to Url and reads the
    /// result), with the calls and arguments its callers use and the service's default
    /// namespace. The service is not here: a call fails as an unreachable server does.
    /// </summary>
    [DesignerCategory("code")]
    [WebServiceBinding(Name="BasicHttpBinding_IV1", Namespace=V1.ServiceNamespace)]
    public partial class V1 : SoapHttpClientProtocol {

        /// <summary>
        /// This one namespace is the binding's namespace, the namespace of the request and response
        /// elements, and the prefix of every SOAP action, which appends "IV1/" and the method name.
        /// For example, GetCurrentTime is sent with this namespace followed by
        /// "IV1/GetCurrentTime". Changing it changes all of these together.
        /// </summary>
        public const string ServiceNamespace = "http://tempuri.org/";

        /// <summary>
        /// A client addressed to the service the current environment names
        /// (Core.Busi.Mobile.GetWebServiceUrl).
        /// </summary>
        public static V1 CreateInstance() {
            // Each call returns a new client. The object initializer sets Url after the
            // constructor, so the address is read at the moment the client is made, and a later
            // change of environment needs a new client.
            return new V1 { Url = Core.Busi.Mobile.GetWebServiceUrl() };
        }

        /// <summary>
        /// Sends an empty argument array and returns the server's time as unparsed text. A nil
        /// element in the reply arrives as null, as the IsNullable return allows.
        /// </summary>
        [SoapDocumentMethod(ServiceNamespace + "IV1/GetCurrentTime", RequestNamespace=ServiceNamespace, ResponseNamespace=ServiceNamespace, Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: XmlElement(IsNullable=true)]
        public string GetCurrentTime() {
            object[] results = this.Invoke("GetCurrentTime", new object[] {});
            return ((string)(results[0]));
        }

        /// <summary>
        /// The bool parameters marked XmlIgnore follow the XmlSerializer "Specified" convention for
        /// the value just before them. They are not sent themselves, and when one is false its
        /// paired value (here qty or productType) is left out of the request, so callers must pass
        /// true to send it.
        /// </summary>
        [SoapDocumentMethod(ServiceNamespace + "IV1/SetLicenseQty", RequestNamespace=ServiceNamespace, ResponseNamespace=ServiceNamespace, Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: XmlElement(IsNullable=true)]
        public Response SetLicenseQty(string authenticationName, int qty, [XmlIgnore] bool qtySpecified, string keyCode, XSUtilsProductType productType, [XmlIgnore] bool productTypeSpecified) {
            // The array must list the arguments in the method's own parameter order, flags
            // included, because Invoke matches them to the parameters by position.
            object[] results = this.Invoke("SetLicenseQty", new object[] { authenticationName, qty, qtySpecified, keyCode, productType, productTypeSpecified });
            return ((Response)(results[0]));
        }

        [SoapDocumentMethod(ServiceNamespace + "IV1/GetLicenseQtyUsed", RequestNamespace=ServiceNamespace, ResponseNamespace=ServiceNamespace, Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: XmlElement(IsNullable=true)]
        public LicenseResponse GetLicenseQtyUsed(string authenticationName, string keyCode, XSUtilsProductType productType, [XmlIgnore] bool productTypeSpecified) {
            object[] results = this.Invoke("GetLicenseQtyUsed", new object[] { authenticationName, keyCode, productType, productTypeSpecified });
            // The cast expects the reply to deserialize as a LicenseResponse; results[0] is null
            // when the server returns a nil element.
            return ((LicenseResponse)(results[0]));
        }

        [SoapDocumentMethod(ServiceNamespace + "IV1/SetSuiteIds", RequestNamespace=ServiceNamespace, ResponseNamespace=ServiceNamespace, Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: XmlElement(IsNullable=true)]
        public Response SetSuiteIds(string authenticationName, int[] suiteIds, string keyCode, XSUtilsProductType productType, [XmlIgnore] bool productTypeSpecified) {
            object[] results = this.Invoke("SetSuiteIds", new object[] { authenticationName, suiteIds, keyCode, productType, productTypeSpecified });
            return ((Response)(results[0]));
        }

        [SoapDocumentMethod(ServiceNamespace + "IV1/GetAssociatedDevices", RequestNamespace=ServiceNamespace, ResponseNamespace=ServiceNamespace, Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: XmlElement(IsNullable=true)]
        public UsersResponse GetAssociatedDevices(string authenticationName, string xnAddress) {
            object[] results = this.Invoke("GetAssociatedDevices", new object[] { authenticationName, xnAddress });
            return ((UsersResponse)(results[0]));
        }

        [SoapDocumentMethod(ServiceNamespace + "IV1/Register", RequestNamespace=ServiceNamespace, ResponseNamespace=ServiceNamespace, Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: XmlElement(IsNullable=true)]
        public RegisterResponse Register(string authenticationName, string email, string name, string password, string keyCode, string xnAddress, byte[] userData, string fromCompany, int licenseCount, [XmlIgnore] bool licenseCountSpecified, XSUtilsProductType productType, [XmlIgnore] bool productTypeSpecified, bool isQA, [XmlIgnore] bool isQASpecified) {
            // Register carries three flagged values: licenseCount, productType and isQA. userData
            // is written as base64, as XmlSerializer does for byte arrays.
            object[] results = this.Invoke("Register", new object[] { authenticationName, email, name, password, keyCode, xnAddress, userData, fromCompany, licenseCount, licenseCountSpecified, productType, productTypeSpecified, isQA, isQASpecified });
            return ((RegisterResponse)(results[0]));
        }

        [SoapDocumentMethod(ServiceNamespace + "IV1/UnRegister", RequestNamespace=ServiceNamespace, ResponseNamespace=ServiceNamespace, Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: XmlElement(IsNullable=true)]
        public Response UnRegister(string authenticationName, string email, string xnAddress, XSUtilsProductType productType, [XmlIgnore] bool productTypeSpecified, string keyCode) {
            object[] results = this.Invoke("UnRegister", new object[] { authenticationName, email, xnAddress, productType, productTypeSpecified, keyCode });
            return ((Response)(results[0]));
        }

        [SoapDocumentMethod(ServiceNamespace + "IV1/SetProjectStatus", RequestNamespace=ServiceNamespace, ResponseNamespace=ServiceNamespace, Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: XmlElement(IsNullable=true)]
        public Response SetProjectStatus(string authenticationName, string phoneId, string projectCode, string profileCode, string xnAddress, MobileEstimateStatusEnum status, [XmlIgnore] bool statusSpecified, XSUtilsProductType productType, [XmlIgnore] bool productTypeSpecified) {
            object[] results = this.Invoke("SetProjectStatus", new object[] { authenticationName, phoneId, projectCode, profileCode, xnAddress, status, statusSpecified, productType, productTypeSpecified });
            return ((Response)(results[0]));
        }

        [SoapDocumentMethod(ServiceNamespace + "IV1/GetProjects", RequestNamespace=ServiceNamespace, ResponseNamespace=ServiceNamespace, Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: XmlElement(IsNullable=true)]
        public ProjectsResponse GetProjects(string authenticationName, string[] phoneIds, string xnAddress, XSUtilsProductType productType, [XmlIgnore] bool productTypeSpecified) {
            // phoneIds lists the devices whose projects are wanted, and the other arguments are
            // sent as they are for the single-project calls.
            object[] results = this.Invoke("GetProjects", new object[] { authenticationName, phoneIds, xnAddress, productType, productTypeSpecified });
            return ((ProjectsResponse)(results[0]));
        }

        [SoapDocumentMethod(ServiceNamespace + "IV1/DeleteProject", RequestNamespace=ServiceNamespace, ResponseNamespace=ServiceNamespace, Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: XmlElement(IsNullable=true)]
        public Response DeleteProject(string authenticationName, string phoneId, string projectCode, string profileCode, string xnAddress, XSUtilsProductType productType, [XmlIgnore] bool productTypeSpecified) {
            object[] results = this.Invoke("DeleteProject", new object[] { authenticationName, phoneId, projectCode, profileCode, xnAddress, productType, productTypeSpecified });
            return ((Response)(results[0]));
        }
    }
}
