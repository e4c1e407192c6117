using System;
using System.Web.Services;
using System.Diagnostics;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
using System.ComponentModel;


[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.17929")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Web.Services.WebServiceBindingAttribute(Name="IxneVioWebServiceSoap", Namespace="http://tempuri.org/")]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(IxneVioRespBase))]
public class IxneVioWebService : System.Web.Services.Protocols.SoapHttpClientProtocol {
    
    private System.Threading.SendOrPostCallback HelloWorldOperationCompleted;
    
    private System.Threading.SendOrPostCallback GetLatestLayoutInfoOperationCompleted;
    
    private System.Threading.SendOrPostCallback DownloadLayoutOperationCompleted;
    
    public event HelloWorldCompletedEventHandler HelloWorldCompleted;
    
    public event GetLatestLayoutInfoCompletedEventHandler GetLatestLayoutInfoCompleted;
    
    public event DownloadLayoutCompletedEventHandler DownloadLayoutCompleted;
    
    public IxneVioWebService() {
        this.Url = "http://localhost:11460/IxneVioCMS/IxneVioWebService.asmx";
    }
    
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/HelloWorld", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    public string HelloWorld() {
        object[] results = this.Invoke("HelloWorld", new object[0]);
        return ((string)(results[0]));
    }
    
    public System.IAsyncResult BeginHelloWorld(System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("HelloWorld", new object[0], callback, asyncState);
    }
    
    public string EndHelloWorld(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((string)(results[0]));
    }
    
    public void HelloWorldAsync() {
        this.HelloWorldAsync(null);
    }
    
    public void HelloWorldAsync(object userState) {
        if ((this.HelloWorldOperationCompleted == null)) {
            this.HelloWorldOperationCompleted = new System.Threading.SendOrPostCallback(this.OnHelloWorldOperationCompleted);
        }
        this.InvokeAsync("HelloWorld", new object[0], this.HelloWorldOperationCompleted, userState);
    }
    
    private void OnHelloWorldOperationCompleted(object arg) {
        if ((this.HelloWorldCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.HelloWorldCompleted(this, new HelloWorldCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetLatestLayoutInfo", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    public IxneVioGetLatestLayoutInfoResp GetLatestLayoutInfo(string strDestinationIP, string UserName, string Password) {
        object[] results = this.Invoke("GetLatestLayoutInfo", new object[] {
                    strDestinationIP,
                    UserName,
                    Password});
        return ((IxneVioGetLatestLayoutInfoResp)(results[0]));
    }
    
    public System.IAsyncResult BeginGetLatestLayoutInfo(string strDestinationIP, string UserName, string Password, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("GetLatestLayoutInfo", new object[] {
                    strDestinationIP,
                    UserName,
                    Password}, callback, asyncState);
    }
    
    public IxneVioGetLatestLayoutInfoResp EndGetLatestLayoutInfo(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((IxneVioGetLatestLayoutInfoResp)(results[0]));
    }
    
    public void GetLatestLayoutInfoAsync(string strDestinationIP, string UserName, string Password) {
        this.GetLatestLayoutInfoAsync(strDestinationIP, UserName, Password, null);
    }
    
    public void GetLatestLayoutInfoAsync(string strDestinationIP, string UserName, string Password, object userState) {
        if ((this.GetLatestLayoutInfoOperationCompleted == null)) {
            this.GetLatestLayoutInfoOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetLatestLayoutInfoOperationCompleted);
        }
        this.InvokeAsync("GetLatestLayoutInfo", new object[] {
                    strDestinationIP,
                    UserName,
                    Password}, this.GetLatestLayoutInfoOperationCompleted, userState);
    }
    
    private void OnGetLatestLayoutInfoOperationCompleted(object arg) {
        if ((this.GetLatestLayoutInfoCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.GetLatestLayoutInfoCompleted(this, new GetLatestLayoutInfoCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/DownloadLayout", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    public string DownloadLayout(string strDestinationIP, string UserName, string Password, string strXMLData) {
        object[] results = this.Invoke("DownloadLayout", new object[] {
                    strDestinationIP,
                    UserName,
                    Password,
                    strXMLData});
        return ((string)(results[0]));
    }
    
    public System.IAsyncResult BeginDownloadLayout(string strDestinationIP, string UserName, string Password, string strXMLData, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("DownloadLayout", new object[] {
                    strDestinationIP,
                    UserName,
                    Password,
                    strXMLData}, callback, asyncState);
    }
    
    public string EndDownloadLayout(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((string)(results[0]));
    }
    
    public void DownloadLayoutAsync(string strDestinationIP, string UserName, string Password, string strXMLData) {
        this.DownloadLayoutAsync(strDestinationIP, UserName, Password, strXMLData, null);
    }
    
    public void DownloadLayoutAsync(string strDestinationIP, string UserName, string Password, string strXMLData, object userState) {
        if ((this.DownloadLayoutOperationCompleted == null)) {
            this.DownloadLayoutOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDownloadLayoutOperationCompleted);
        }
        this.InvokeAsync("DownloadLayout", new object[] {
                    strDestinationIP,
                    UserName,
                    Password,
                    strXMLData}, this.DownloadLayoutOperationCompleted, userState);
    }
    
    private void OnDownloadLayoutOperationCompleted(object arg) {
        if ((this.DownloadLayoutCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.DownloadLayoutCompleted(this, new DownloadLayoutCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    public new void CancelAsync(object userState) {
        base.CancelAsync(userState);
    }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.17929")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(IxneVioGetLatestLayoutInfoResp))]
public abstract class IxneVioRespBase {
    
    private bool isSuccesfulResponseField;
    
    private string messageField;
    
    public bool IsSuccesfulResponse {
        get {
            return this.isSuccesfulResponseField;
        }
        set {
            this.isSuccesfulResponseField = value;
        }
    }
    
    public string Message {
        get {
            return this.messageField;
        }
        set {
            this.messageField = value;
        }
    }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.17929")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
public class IxneVioGetLatestLayoutInfoResp : IxneVioRespBase {
    
    private string layoutNameField;
    
    private string layoutDescriptionField;
    
    private string layoutPathField;
    
    private string uploadTimeField;
    
    public string LayoutName {
        get {
            return this.layoutNameField;
        }
        set {
            this.layoutNameField = value;
        }
    }
    
    public string LayoutDescription {
        get {
            return this.layoutDescriptionField;
        }
        set {
            this.layoutDescriptionField = value;
        }
    }
    
    public string LayoutPath {
        get {
            return this.layoutPathField;
        }
        set {
            this.layoutPathField = value;
        }
    }
    
    public string UploadTime {
        get {
            return this.uploadTimeField;
        }
        set {
            this.uploadTimeField = value;
        }
    }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.17929")]
public delegate void HelloWorldCompletedEventHandler(object sender, HelloWorldCompletedEventArgs e);

[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.17929")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class HelloWorldCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
    
    private object[] results;
    
    internal HelloWorldCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
            base(exception, cancelled, userState) {
        this.results = results;
    }
    
    public string Result {
        get {
            this.RaiseExceptionIfNecessary();
            return ((string)(this.results[0]));
        }
    }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.17929")]
public delegate void GetLatestLayoutInfoCompletedEventHandler(object sender, GetLatestLayoutInfoCompletedEventArgs e);

[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.17929")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class GetLatestLayoutInfoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
    
    private object[] results;
    
    internal GetLatestLayoutInfoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
            base(exception, cancelled, userState) {
        this.results = results;
    }
    
    public IxneVioGetLatestLayoutInfoResp Result {
        get {
            this.RaiseExceptionIfNecessary();
            return ((IxneVioGetLatestLayoutInfoResp)(this.results[0]));
        }
    }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.17929")]
public delegate void DownloadLayoutCompletedEventHandler(object sender, DownloadLayoutCompletedEventArgs e);

[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.17929")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class DownloadLayoutCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
    
    private object[] results;
    
    internal DownloadLayoutCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
            base(exception, cancelled, userState) {
        this.results = results;
    }
    
    public string Result {
        get {
            this.RaiseExceptionIfNecessary();
            return ((string)(this.results[0]));
        }
    }
}
