#pragma warning disable 1591

using System.Xml.Serialization;
using System;
using System.Diagnostics;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.ComponentModel;


/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.1432")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(TransformMapTransform))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(TransformPassthruTransform))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(ECSParameter))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(HttpConnectionParameter))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(FTPConnectionParameter))]
public partial class EastToWestConnectorService : System.Web.Services.Protocols.SoapHttpClientProtocol {
    
    private System.Threading.SendOrPostCallback executeOperationCompleted;            

    private System.Threading.SendOrPostCallback validateOperationCompleted;

    /// <remarks/>
    public EastToWestConnectorService(string url) {
        this.Url = url;
        if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
            this.UseDefaultCredentials = true;
            this.useDefaultCredentialsSetExplicitly = false;
        }
        else {
            this.useDefaultCredentialsSetExplicitly = true;
        }
    }
    
    public new string Url {
        get {
            return base.Url;
        }
        set {
            if ((((this.IsLocalFileSystemWebService(base.Url) == true) 
                        && (this.useDefaultCredentialsSetExplicitly == false)) 
                        && (this.IsLocalFileSystemWebService(value) == false))) {
                base.UseDefaultCredentials = false;
            }
            base.Url = value;
        }
    }                        
    
    /// <remarks/>
    public event executeCompletedEventHandler executeCompleted;
    
    /// <remarks/>
    public event validateCompletedEventHandler validateCompleted;

    /// <remarks/>
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.services.example/appwebservices/E2W/EastToWestConnectorService/execute" +
        "", RequestNamespace="http://www.services.example/appwebservices/E2W/EastToWestConnectorService", ResponseNamespace="http://www.services.example/appwebservices/E2W/EastToWestConnectorService", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
    public ConnectionResult execute([System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.services.example/appwebservices/E2W/EastToWestConnectorService")] ECSParameter parameter) {
        object[] results = this.Invoke("execute", new object[] {
                    parameter});
        return ((ConnectionResult)(results[0]));
    }
    
    /// <remarks/>
    public System.IAsyncResult Beginexecute(ECSParameter parameter, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("execute", new object[] {
                    parameter}, callback, asyncState);
    }
    
    /// <remarks/>
    public ConnectionResult Endexecute(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((ConnectionResult)(results[0]));
    }
    
    /// <remarks/>
    public void executeAsync(ECSParameter parameter) {
        this.executeAsync(parameter, null);
    }
    
    /// <remarks/>
    public void executeAsync(ECSParameter parameter, object userState) {
        if ((this.executeOperationCompleted == null)) {
            this.executeOperationCompleted = new System.Threading.SendOrPostCallback(this.OnexecuteOperationCompleted);
        }
        this.InvokeAsync("execute", new object[] {
                    parameter}, this.executeOperationCompleted, userState);
    }
    
    private void OnexecuteOperationCompleted(object arg) {
        if ((this.executeCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.executeCompleted(this, new executeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    /// <remarks/>
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.services.example/appwebservices/E2W/EastToWestConnectorService/validate" +
        "", RequestNamespace="http://www.services.example/appwebservices/E2W/EastToWestConnectorService", ResponseNamespace="http://www.services.example/appwebservices/E2W/EastToWestConnectorService", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
    public ValidationResult validate(string connector, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string username, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string password, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] TransformationDefinition transform) {
        object[] results = this.Invoke("validate", new object[] {
                    connector,
                    username,
                    password,
                    transform});
        return ((ValidationResult)(results[0]));
    }
    
    /// <remarks/>
    public System.IAsyncResult Beginvalidate(string connector, string username, string password, TransformationDefinition transform, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("validate", new object[] {
                    connector,
                    username,
                    password,
                    transform}, callback, asyncState);
    }
    
    /// <remarks/>
    public ValidationResult Endvalidate(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((ValidationResult)(results[0]));
    }
    
    /// <remarks/>
    public void validateAsync(string connector, string username, string password, TransformationDefinition transform) {
        this.validateAsync(connector, username, password, transform, null);
    }
    
    /// <remarks/>
    public void validateAsync(string connector, string username, string password, TransformationDefinition transform, object userState) {
        if ((this.validateOperationCompleted == null)) {
            this.validateOperationCompleted = new System.Threading.SendOrPostCallback(this.OnvalidateOperationCompleted);
        }
        this.InvokeAsync("validate", new object[] {
                    connector,
                    username,
                    password,
                    transform}, this.validateOperationCompleted, userState);
    }
    
    private void OnvalidateOperationCompleted(object arg) {
        if ((this.validateCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.validateCompleted(this, new validateCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.1432")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(TransformMapTransform))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(TransformPassthruTransform))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(ECSParameter))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(HttpConnectionParameter))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(FTPConnectionParameter))]
public partial class TransformationDefinition {
    
    /// <remarks/>
    public int Id;
    
    /// <remarks/>
    public string InputFormat;
    
    /// <remarks/>
    public string OutputFormat;
    
    /// <remarks/>
    public string Name;
    
    /// <remarks/>
    public string Description;
    
    /// <remarks/>
    public Config config;
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.1432")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(TransformMapTransform))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(TransformPassthruTransform))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(ECSParameter))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(HttpConnectionParameter))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(FTPConnectionParameter))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(TransformationDefinition))]
public partial class Config {
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("TransformMap", typeof(TransformMapTransform))]
    [System.Xml.Serialization.XmlElementAttribute("TransformPassthru", typeof(TransformPassthruTransform))]
    [System.Xml.Serialization.XmlElementAttribute("ECSParameter", typeof(ECSParameter))]
    public object[] @abstract;
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.1432")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(TransformMapTransform))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(TransformPassthruTransform))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(HttpConnectionParameter))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(FTPConnectionParameter))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(TransformationDefinition))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(Config))]
public partial class ECSParameter {
    
    /// <remarks/>
    public string claimNumber;
    
    /// <remarks/>
    public int policyId;
    
    /// <remarks/>
    public string format;

    /// <remarks/>
    public ConfigurationParameter[] configurationParameters;
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.1432")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(TransformMapTransform))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(TransformPassthruTransform))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(HttpConnectionParameter))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(FTPConnectionParameter))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(TransformationDefinition))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(Config))]
public partial class ConfigurationParameter {

    /// <remarks/>
    public string parameterName;

    /// <remarks/>
    public string parameterValue;
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.1432")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(ECSParameter))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(HttpConnectionParameter))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(FTPConnectionParameter))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(TransformationDefinition))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(Config))]
public partial class TransformMapTransform {
    
    /// <remarks/>
    public byte[] mapRules;
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.1432")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(TransformMapTransform))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(ECSParameter))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(HttpConnectionParameter))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(FTPConnectionParameter))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(TransformationDefinition))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(Config))]
public partial class TransformPassthruTransform {
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.1432")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(TransformMapTransform))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(TransformPassthruTransform))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(ECSParameter))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(HttpConnectionParameter))]
public partial class FTPConnectionParameter {
    
    /// <remarks/>
    public string fieldName;
    
    /// <remarks/>
    public string value;
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.1432")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(TransformMapTransform))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(TransformPassthruTransform))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(ECSParameter))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(FTPConnectionParameter))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(TransformationDefinition))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(Config))]
public partial class HttpConnectionParameter {
    
    /// <remarks/>
    public string headerKey;
    
    /// <remarks/>
    public string headerValue;
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.1432")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(TransformMapTransform))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(TransformPassthruTransform))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(ECSParameter))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(FTPConnectionParameter))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(HttpConnectionParameter))]
public partial class ConnectionResult {
    
    /// <remarks/>
    public int httpStatus;
    
    /// <remarks/>
    public int connectorCode;
    
    /// <remarks/>
    public string connectorMessage;
    
    /// <remarks/>
    public byte[] data;
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.1432")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(TransformMapTransform))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(TransformPassthruTransform))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(ECSParameter))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(FTPConnectionParameter))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(HttpConnectionParameter))]
public partial class ValidationResult {
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.1432")]
public delegate void executeCompletedEventHandler(object sender, executeCompletedEventArgs e);

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.1432")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public partial class executeCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
    
    private object[] results;
    
    internal executeCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
            base(exception, cancelled, userState) {
        this.results = results;
    }
    
    /// <remarks/>
    public ConnectionResult Result {
        get {
            this.RaiseExceptionIfNecessary();
            return ((ConnectionResult)(this.results[0]));
        }
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.1432")]
public delegate void validateCompletedEventHandler(object sender, validateCompletedEventArgs e);

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.1432")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public partial class validateCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
    
    private object[] results;
    
    internal validateCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
            base(exception, cancelled, userState) {
        this.results = results;
    }
    
    /// <remarks/>
    public ValidationResult Result {
        get {
            this.RaiseExceptionIfNecessary();
            return ((ValidationResult)(this.results[0]));
        }
    }
}

#pragma warning restore 1591
