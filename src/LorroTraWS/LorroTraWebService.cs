namespace LorroTra.LorroTraWS {
    using System;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    
    /// <summary>
    /// The client of the program's ping web service (AppLogger sends the start, close and
    /// configurator events to it). Its address is the application setting
    /// LorroTra_Core_LorroTraWS_LorroTraWebService.
    /// </summary>
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [WebServiceBinding(Name = "LorroTraWebServiceSoap", Namespace = "http://tempuri.org/")]
    public class LorroTraWebService : SoapHttpClientProtocol {
        
        public LorroTraWebService() {
            this.Url = global::LorroTra.Properties.Settings.Default.LorroTra_Core_LorroTraWS_LorroTraWebService;
        }
        
        [SoapDocumentMethod("http://tempuri.org/Ping", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void Ping(DateTime tstamp, string type, string eventType, string mac, string serialNumber, string token, string userName) {
            this.Invoke("Ping", new object[] { tstamp, type, eventType, mac, serialNumber, token, userName });
        }
        
        [SoapDocumentMethod("http://tempuri.org/Ping2", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void Ping2(string data) {
            this.Invoke("Ping2", new object[] { data });
        }
    }
}
