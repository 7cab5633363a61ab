using System.Diagnostics;
using System.Web.Services;
using System.ComponentModel;
using System;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
using System.Xml.Schema;


/// <comment/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.1432")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Web.Services.WebServiceBindingAttribute(Name="ECSWSGatewaySoapBinding", Namespace="http://ws.pf.ccs.framework.solvelio")]
public class ECSWSGatewayService : System.Web.Services.Protocols.SoapHttpClientProtocol {
    private System.Threading.SendOrPostCallback executeOperationCompleted;
    
    /// <remarks/>
    public ECSWSGatewayService() {
        this.Url = "https://localhost:9443/ccs/services/ECSWSGateway";
    }
    
    public event executeCompletedEventHandler executeCompleted;
    
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("execute", RequestNamespace="http://ws.pf.ccs.framework.solvelio", ResponseNamespace="http://ws.pf.ccs.framework.solvelio", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlElementAttribute("executeReturn", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)]
    public string execute([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)] string xmlin) {
        object[] results = this.Invoke("execute", new object[] {
                    xmlin});
        return ((string)(results[0]));
    }
    
    /// <remarks/>
    public System.IAsyncResult Beginexecute(string xmlin, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("execute", new object[] {
                    xmlin}, callback, asyncState);
    }
    
    /// <remarks/>
    public string Endexecute(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((string)(results[0]));
    }
    
    /// <remarks/>
    public void executeAsync(string xmlin) {
        this.executeAsync(xmlin, null);
    }
    
    /// <remarks/>
    public void executeAsync(string xmlin, object userState) {
        if ((this.executeOperationCompleted == null)) {
            this.executeOperationCompleted = new System.Threading.SendOrPostCallback(this.OnexecuteOperationCompleted);
        }
        this.InvokeAsync("execute", new object[] {
                    xmlin}, this.executeOperationCompleted, userState);
    }
    
    private void OnexecuteOperationCompleted(object arg) {
        if ((this.executeCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.executeCompleted(this, new executeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    /// <remarks/>
    public new void CancelAsync(object userState) {
        base.CancelAsync(userState);
    }
}

/// <comment/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.1432")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class executeCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
    
    private object[] results;
    
    internal executeCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
            base(exception, cancelled, userState) {
        this.results = results;
    }
    
    /// <remarks/>
    public string Result {
        get {
            this.RaiseExceptionIfNecessary();
            return ((string)(this.results[0]));
        }
    }
}
