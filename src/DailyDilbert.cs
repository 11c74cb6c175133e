/*
 * Calls a remote SOAP web service over HTTP to fetch either an image as raw bytes or a path
 * string. Each operation is offered as a blocking call and as a Begin/End asynchronous pair. The
 * class inherits the SOAP client machinery, and its constructor fixes the endpoint address. Each
 * method passes its operation name and an empty argument array to Invoke or BeginInvoke, then
 * casts the first element of the results. Every Begin call must be matched by the End method of
 * the same operation, given the returned IAsyncResult, to get the result or any fault.
 */
namespace PeldaTro.Client {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.Web.Services.Protocols;
    using System.Web.Services;
    using System.ComponentModel;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="DailyDilbertSoap", Namespace="http://tempuri.org/")]
    public class DailyDilbert : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        public DailyDilbert() {
            this.Url = "http://www.esynaps.com/webservices/DailyDilbert.asmx";
        }
        
        /// <summary>
        /// Document/literal wrapped style: the empty request and the reply are each enclosed in an
        /// element named after the operation. The base64Binary return mapping below turns the reply
        /// text into the byte array.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/DailyDilbertImage", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] DailyDilbertImage() {
            object[] results = this.Invoke("DailyDilbertImage", new object[0]);
            return ((byte[])(results[0]));
        }
        
        public System.IAsyncResult BeginDailyDilbertImage(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("DailyDilbertImage", new object[0], callback, asyncState);
        }
        
        /// <summary>
        /// The cast expects a handle from BeginDailyDilbertImage, since a handle from the path
        /// operation would carry a string and the cast would throw.
        /// </summary>
        public byte[] EndDailyDilbertImage(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((byte[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/DailyDilbertImagePath", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string DailyDilbertImagePath() {
            object[] results = this.Invoke("DailyDilbertImagePath", new object[0]);
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BeginDailyDilbertImagePath(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("DailyDilbertImagePath", new object[0], callback, asyncState);
        }
        
        public string EndDailyDilbertImagePath(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
    }
}
