namespace ManagedScanDesktop.AuthService
{
    using System.Web.Services;
    using System.Web.Services.Protocols;

    /// <summary>
    /// Proxy of the licence web service. Callers set Url from config.xml's AuthenticationServiceUrl.
    /// </summary>
    [WebServiceBinding(Name = "ServiceSoap", Namespace = "http://tempuri.org/")]
    public class AuthService : SoapHttpClientProtocol
    {
        /// <summary>Answers "Initialized" when the service is up.</summary>
        [SoapDocumentMethod("http://tempuri.org/Initialize", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string Initialize()
        {
            object[] results = this.Invoke("Initialize", new object[0]);
            return (string)results[0];
        }

        /// <summary>Answers "0:" and the activation code, or two characters and a message.</summary>
        [SoapDocumentMethod("http://tempuri.org/GetCodeFromApp", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string GetCodeFromApp(string serial, int productCode, string schoolId, string appName, string schoolName, string contactName, string contactEmail)
        {
            object[] results = this.Invoke("GetCodeFromApp", new object[] { serial, productCode, schoolId, appName, schoolName, contactName, contactEmail });
            return (string)results[0];
        }
    }
}
