namespace LorroTra.WebConfigWS {
  using System.ComponentModel;
  using System.Diagnostics;
  using System.Web.Services;
  using System;
  using System.Web.Services.Protocols;
  using System.Xml.Serialization;


  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.18408")]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.Web.Services.WebServiceBindingAttribute(Name="WebConfigClientSoap", Namespace="http://tempuri.org/")]
  public class WebConfigClient : System.Web.Services.Protocols.SoapHttpClientProtocol {
    private System.Threading.SendOrPostCallback LoginOperationCompleted;
    
    private System.Threading.SendOrPostCallback GetKioskListOperationCompleted;
    
    private System.Threading.SendOrPostCallback AddKioskOperationCompleted;
    
    private System.Threading.SendOrPostCallback UpdateKioskOperationCompleted;
    
    private System.Threading.SendOrPostCallback DeleteKioskOperationCompleted;
    
    private System.Threading.SendOrPostCallback GetKioskListForUserOperationCompleted;
    
    private System.Threading.SendOrPostCallback GetGroupListOperationCompleted;
    
    private System.Threading.SendOrPostCallback AddGroupOperationCompleted;
    
    private System.Threading.SendOrPostCallback UpdateGroupOperationCompleted;
    
    private System.Threading.SendOrPostCallback DeleteGroupOperationCompleted;
    
    private System.Threading.SendOrPostCallback GetGroupDataOperationCompleted;
    
    private System.Threading.SendOrPostCallback GetKiosksNotInGroupListOperationCompleted;
    
    private System.Threading.SendOrPostCallback GetKiosksInGroupListOperationCompleted;
    
    private System.Threading.SendOrPostCallback AddKioskInGroupOperationCompleted;
    
    private System.Threading.SendOrPostCallback DeleteKioskInGroupOperationCompleted;
    
    private System.Threading.SendOrPostCallback GetUserListOperationCompleted;
    
    private System.Threading.SendOrPostCallback AddUserOperationCompleted;
    
    private System.Threading.SendOrPostCallback UpdateUserOperationCompleted;
    
    private System.Threading.SendOrPostCallback DeleteUserOperationCompleted;
    
    private System.Threading.SendOrPostCallback GetUserDataOperationCompleted;
    
    private System.Threading.SendOrPostCallback GetKiosksAndGroupsInUserListOperationCompleted;
    
    private System.Threading.SendOrPostCallback GetKiosksNotInUserListOperationCompleted;
    
    private System.Threading.SendOrPostCallback GetGroupsNotInUserListOperationCompleted;
    
    private System.Threading.SendOrPostCallback AddKioskInUserOperationCompleted;
    
    private System.Threading.SendOrPostCallback DeleteKioskInUserOperationCompleted;
    
    private System.Threading.SendOrPostCallback AddGroupInUserOperationCompleted;
    
    private System.Threading.SendOrPostCallback DeleteGroupInUserOperationCompleted;
    
    private System.Threading.SendOrPostCallback SendMessageForKiosksOperationCompleted;
    
    private System.Threading.SendOrPostCallback GetKioskMessageOperationCompleted;
    
    private System.Threading.SendOrPostCallback SendMessageForWebConfigOperationCompleted;
    
    private System.Threading.SendOrPostCallback GetWebConfigMessageOperationCompleted;
    
    private bool useDefaultCredentialsSetExplicitly;
    
    /// <remarks/>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public WebConfigClient() {
      this.Url = global::LorroTra.Properties.Settings.Default.LorroTra_Core_WebConfigWS_WebConfigClient;
            if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
        this.UseDefaultCredentials = true;
        this.useDefaultCredentialsSetExplicitly = false;
      }
      else {
        this.useDefaultCredentialsSetExplicitly = true;
            }
    }
    
    public new string Url {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get {
        return base.Url;
                    }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      set {
        if ((((this.IsLocalFileSystemWebService(base.Url) == true) 
                    && (this.useDefaultCredentialsSetExplicitly == false)) 
                    && (this.IsLocalFileSystemWebService(value) == false))) {
          base.UseDefaultCredentials = false;
        }
        base.Url = value;
            }
        }
    
    public new bool UseDefaultCredentials {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get {
        return base.UseDefaultCredentials;
                    }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      set {
        base.UseDefaultCredentials = value;
        this.useDefaultCredentialsSetExplicitly = true;
      }
    }
    
    /// <remarks/>
    public event LoginCompletedEventHandler LoginCompleted;
    
    /// <remarks/>
    public event GetKioskListCompletedEventHandler GetKioskListCompleted;
    
    /// <remarks/>
    public event AddKioskCompletedEventHandler AddKioskCompleted;
    
    /// <remarks/>
    public event UpdateKioskCompletedEventHandler UpdateKioskCompleted;
    
    /// <remarks/>
    public event DeleteKioskCompletedEventHandler DeleteKioskCompleted;
    
    /// <remarks/>
    public event GetKioskListForUserCompletedEventHandler GetKioskListForUserCompleted;
    
    /// <remarks/>
    public event GetGroupListCompletedEventHandler GetGroupListCompleted;
    
    /// <remarks/>
    public event AddGroupCompletedEventHandler AddGroupCompleted;
    
    /// <remarks/>
    public event UpdateGroupCompletedEventHandler UpdateGroupCompleted;
    
    /// <remarks/>
    public event DeleteGroupCompletedEventHandler DeleteGroupCompleted;
    
    /// <remarks/>
    public event GetGroupDataCompletedEventHandler GetGroupDataCompleted;
    
    /// <remarks/>
    public event GetKiosksNotInGroupListCompletedEventHandler GetKiosksNotInGroupListCompleted;
    
    /// <remarks/>
    public event GetKiosksInGroupListCompletedEventHandler GetKiosksInGroupListCompleted;
    
    /// <remarks/>
    public event AddKioskInGroupCompletedEventHandler AddKioskInGroupCompleted;
    
    /// <remarks/>
    public event DeleteKioskInGroupCompletedEventHandler DeleteKioskInGroupCompleted;
    
    /// <remarks/>
    public event GetUserListCompletedEventHandler GetUserListCompleted;
    
    /// <remarks/>
    public event AddUserCompletedEventHandler AddUserCompleted;
    
    /// <remarks/>
    public event UpdateUserCompletedEventHandler UpdateUserCompleted;
    
    /// <remarks/>
    public event DeleteUserCompletedEventHandler DeleteUserCompleted;
    
    /// <remarks/>
    public event GetUserDataCompletedEventHandler GetUserDataCompleted;
    
    /// <remarks/>
    public event GetKiosksAndGroupsInUserListCompletedEventHandler GetKiosksAndGroupsInUserListCompleted;
    
    /// <remarks/>
    public event GetKiosksNotInUserListCompletedEventHandler GetKiosksNotInUserListCompleted;
    
    /// <remarks/>
    public event GetGroupsNotInUserListCompletedEventHandler GetGroupsNotInUserListCompleted;
    
    /// <remarks/>
    public event AddKioskInUserCompletedEventHandler AddKioskInUserCompleted;
    
    /// <remarks/>
    public event DeleteKioskInUserCompletedEventHandler DeleteKioskInUserCompleted;
    
    /// <remarks/>
    public event AddGroupInUserCompletedEventHandler AddGroupInUserCompleted;
    
    /// <remarks/>
    public event DeleteGroupInUserCompletedEventHandler DeleteGroupInUserCompleted;
    
    /// <remarks/>
    public event SendMessageForKiosksCompletedEventHandler SendMessageForKiosksCompleted;
    
    /// <remarks/>
    public event GetKioskMessageCompletedEventHandler GetKioskMessageCompleted;
    
    /// <remarks/>
    public event SendMessageForWebConfigCompletedEventHandler SendMessageForWebConfigCompleted;
    
    /// <remarks/>
    public event GetWebConfigMessageCompletedEventHandler GetWebConfigMessageCompleted;
    
    /// <remarks/>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/Login", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    public string Login(string sParam) {
            object[] results = this.Invoke("Login", new object[] {
                        sParam});
      return ((string)(results[0]));
        }
    
    /// <remarks/>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void LoginAsync(string sParam) {
      this.LoginAsync(sParam, null);
        }
    
    /// <remarks/>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void LoginAsync(string sParam, object userState) {
      if ((this.LoginOperationCompleted == null)) {
        this.LoginOperationCompleted = new System.Threading.SendOrPostCallback(this.OnLoginOperationCompleted);
      }
            this.InvokeAsync("Login", new object[] {
                        sParam}, this.LoginOperationCompleted, userState);
        }
    
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void OnLoginOperationCompleted(object arg) {
      if ((this.LoginCompleted != null)) {
        System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
        this.LoginCompleted(this, new LoginCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
    
    /// <remarks/>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetKioskList", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    public string GetKioskList(string sParam) {
            object[] results = this.Invoke("GetKioskList", new object[] {
                        sParam});
      return ((string)(results[0]));
        }
    
    /// <remarks/>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void GetKioskListAsync(string sParam) {
      this.GetKioskListAsync(sParam, null);
        }
    
    /// <remarks/>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void GetKioskListAsync(string sParam, object userState) {
      if ((this.GetKioskListOperationCompleted == null)) {
        this.GetKioskListOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetKioskListOperationCompleted);
      }
            this.InvokeAsync("GetKioskList", new object[] {
                        sParam}, this.GetKioskListOperationCompleted, userState);
        }
    
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void OnGetKioskListOperationCompleted(object arg) {
      if ((this.GetKioskListCompleted != null)) {
        System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
        this.GetKioskListCompleted(this, new GetKioskListCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
    
    /// <remarks/>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/AddKiosk", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    public string AddKiosk(string sParam) {
            object[] results = this.Invoke("AddKiosk", new object[] {
                        sParam});
      return ((string)(results[0]));
        }
    
    /// <remarks/>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void AddKioskAsync(string sParam) {
      this.AddKioskAsync(sParam, null);
        }
    
    /// <remarks/>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void AddKioskAsync(string sParam, object userState) {
      if ((this.AddKioskOperationCompleted == null)) {
        this.AddKioskOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAddKioskOperationCompleted);
      }
            this.InvokeAsync("AddKiosk", new object[] {
                        sParam}, this.AddKioskOperationCompleted, userState);
        }
    
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void OnAddKioskOperationCompleted(object arg) {
      if ((this.AddKioskCompleted != null)) {
        System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
        this.AddKioskCompleted(this, new AddKioskCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
    
    /// <remarks/>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/UpdateKiosk", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    public string UpdateKiosk(string sParam) {
            object[] results = this.Invoke("UpdateKiosk", new object[] {
                        sParam});
      return ((string)(results[0]));
        }
    
    /// <remarks/>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void UpdateKioskAsync(string sParam) {
      this.UpdateKioskAsync(sParam, null);
        }
    
    /// <remarks/>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void UpdateKioskAsync(string sParam, object userState) {
      if ((this.UpdateKioskOperationCompleted == null)) {
        this.UpdateKioskOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateKioskOperationCompleted);
      }
            this.InvokeAsync("UpdateKiosk", new object[] {
                        sParam}, this.UpdateKioskOperationCompleted, userState);
        }
    
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void OnUpdateKioskOperationCompleted(object arg) {
      if ((this.UpdateKioskCompleted != null)) {
        System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
        this.UpdateKioskCompleted(this, new UpdateKioskCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
    
    /// <remarks/>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/DeleteKiosk", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    public string DeleteKiosk(string sParam) {
            object[] results = this.Invoke("DeleteKiosk", new object[] {
                        sParam});
      return ((string)(results[0]));
        }
    
    /// <remarks/>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void DeleteKioskAsync(string sParam) {
      this.DeleteKioskAsync(sParam, null);
        }
    
    /// <remarks/>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void DeleteKioskAsync(string sParam, object userState) {
      if ((this.DeleteKioskOperationCompleted == null)) {
        this.DeleteKioskOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeleteKioskOperationCompleted);
      }
            this.InvokeAsync("DeleteKiosk", new object[] {
                        sParam}, this.DeleteKioskOperationCompleted, userState);
        }
    
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void OnDeleteKioskOperationCompleted(object arg) {
      if ((this.DeleteKioskCompleted != null)) {
        System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
        this.DeleteKioskCompleted(this, new DeleteKioskCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
    
    /// <remarks/>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetKioskListForUser", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    public string GetKioskListForUser(string sParam) {
            object[] results = this.Invoke("GetKioskListForUser", new object[] {
                        sParam});
      return ((string)(results[0]));
        }
    
    /// <remarks/>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void GetKioskListForUserAsync(string sParam) {
      this.GetKioskListForUserAsync(sParam, null);
        }
    
    /// <remarks/>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void GetKioskListForUserAsync(string sParam, object userState) {
      if ((this.GetKioskListForUserOperationCompleted == null)) {
        this.GetKioskListForUserOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetKioskListForUserOperationCompleted);
      }
            this.InvokeAsync("GetKioskListForUser", new object[] {
                        sParam}, this.GetKioskListForUserOperationCompleted, userState);
        }
    
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void OnGetKioskListForUserOperationCompleted(object arg) {
      if ((this.GetKioskListForUserCompleted != null)) {
        System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
        this.GetKioskListForUserCompleted(this, new GetKioskListForUserCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
    
    /// <remarks/>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetGroupList", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    public string GetGroupList(string sParam) {
            object[] results = this.Invoke("GetGroupList", new object[] {
                        sParam});
      return ((string)(results[0]));
        }
    
    /// <remarks/>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void GetGroupListAsync(string sParam) {
      this.GetGroupListAsync(sParam, null);
        }
    
    /// <remarks/>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void GetGroupListAsync(string sParam, object userState) {
      if ((this.GetGroupListOperationCompleted == null)) {
        this.GetGroupListOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetGroupListOperationCompleted);
      }
            this.InvokeAsync("GetGroupList", new object[] {
                        sParam}, this.GetGroupListOperationCompleted, userState);
        }
    
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void OnGetGroupListOperationCompleted(object arg) {
      if ((this.GetGroupListCompleted != null)) {
        System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
        this.GetGroupListCompleted(this, new GetGroupListCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
    
    /// <remarks/>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/AddGroup", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    public string AddGroup(string sParam) {
            object[] results = this.Invoke("AddGroup", new object[] {
                        sParam});
      return ((string)(results[0]));
        }
    
    /// <remarks/>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void AddGroupAsync(string sParam) {
      this.AddGroupAsync(sParam, null);
        }
    
    /// <remarks/>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void AddGroupAsync(string sParam, object userState) {
      if ((this.AddGroupOperationCompleted == null)) {
        this.AddGroupOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAddGroupOperationCompleted);
      }
            this.InvokeAsync("AddGroup", new object[] {
                        sParam}, this.AddGroupOperationCompleted, userState);
        }
    
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void OnAddGroupOperationCompleted(object arg) {
      if ((this.AddGroupCompleted != null)) {
        System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
        this.AddGroupCompleted(this, new AddGroupCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
    
    /// <remarks/>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/UpdateGroup", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    public string UpdateGroup(string sParam) {
            object[] results = this.Invoke("UpdateGroup", new object[] {
                        sParam});
      return ((string)(results[0]));
        }
    
    /// <remarks/>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void UpdateGroupAsync(string sParam) {
      this.UpdateGroupAsync(sParam, null);
        }
    
    /// <remarks/>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void UpdateGroupAsync(string sParam, object userState) {
      if ((this.UpdateGroupOperationCompleted == null)) {
        this.UpdateGroupOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateGroupOperationCompleted);
      }
            this.InvokeAsync("UpdateGroup", new object[] {
                        sParam}, this.UpdateGroupOperationCompleted, userState);
        }
    
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void OnUpdateGroupOperationCompleted(object arg) {
      if ((this.UpdateGroupCompleted != null)) {
        System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
        this.UpdateGroupCompleted(this, new UpdateGroupCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
    
    /// <remarks/>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/DeleteGroup", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    public string DeleteGroup(string sParam) {
            object[] results = this.Invoke("DeleteGroup", new object[] {
                        sParam});
      return ((string)(results[0]));
        }
    
    /// <remarks/>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void DeleteGroupAsync(string sParam) {
      this.DeleteGroupAsync(sParam, null);
        }
    
    /// <remarks/>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void DeleteGroupAsync(string sParam, object userState) {
      if ((this.DeleteGroupOperationCompleted == null)) {
        this.DeleteGroupOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeleteGroupOperationCompleted);
      }
            this.InvokeAsync("DeleteGroup", new object[] {
                        sParam}, this.DeleteGroupOperationCompleted, userState);
        }
    
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void OnDeleteGroupOperationCompleted(object arg) {
      if ((this.DeleteGroupCompleted != null)) {
        System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
        this.DeleteGroupCompleted(this, new DeleteGroupCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
    
    /// <remarks/>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetGroupData", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    public string GetGroupData(string sParam) {
            object[] results = this.Invoke("GetGroupData", new object[] {
                        sParam});
      return ((string)(results[0]));
        }
    
    /// <remarks/>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void GetGroupDataAsync(string sParam) {
      this.GetGroupDataAsync(sParam, null);
        }
    
    /// <remarks/>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void GetGroupDataAsync(string sParam, object userState) {
      if ((this.GetGroupDataOperationCompleted == null)) {
        this.GetGroupDataOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetGroupDataOperationCompleted);
      }
            this.InvokeAsync("GetGroupData", new object[] {
                        sParam}, this.GetGroupDataOperationCompleted, userState);
        }
    
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void OnGetGroupDataOperationCompleted(object arg) {
      if ((this.GetGroupDataCompleted != null)) {
        System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
        this.GetGroupDataCompleted(this, new GetGroupDataCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
    
    /// <remarks/>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetKiosksNotInGroupList", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    public string GetKiosksNotInGroupList(string sParam) {
            object[] results = this.Invoke("GetKiosksNotInGroupList", new object[] {
                        sParam});
      return ((string)(results[0]));
        }
    
    /// <remarks/>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void GetKiosksNotInGroupListAsync(string sParam) {
      this.GetKiosksNotInGroupListAsync(sParam, null);
        }
    
    /// <remarks/>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void GetKiosksNotInGroupListAsync(string sParam, object userState) {
      if ((this.GetKiosksNotInGroupListOperationCompleted == null)) {
        this.GetKiosksNotInGroupListOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetKiosksNotInGroupListOperationCompleted);
      }
            this.InvokeAsync("GetKiosksNotInGroupList", new object[] {
                        sParam}, this.GetKiosksNotInGroupListOperationCompleted, userState);
        }
    
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void OnGetKiosksNotInGroupListOperationCompleted(object arg) {
      if ((this.GetKiosksNotInGroupListCompleted != null)) {
        System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
        this.GetKiosksNotInGroupListCompleted(this, new GetKiosksNotInGroupListCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
    
    /// <remarks/>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetKiosksInGroupList", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    public string GetKiosksInGroupList(string sParam) {
            object[] results = this.Invoke("GetKiosksInGroupList", new object[] {
                        sParam});
      return ((string)(results[0]));
        }
    
    /// <remarks/>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void GetKiosksInGroupListAsync(string sParam) {
      this.GetKiosksInGroupListAsync(sParam, null);
        }
    
    /// <remarks/>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void GetKiosksInGroupListAsync(string sParam, object userState) {
      if ((this.GetKiosksInGroupListOperationCompleted == null)) {
        this.GetKiosksInGroupListOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetKiosksInGroupListOperationCompleted);
      }
            this.InvokeAsync("GetKiosksInGroupList", new object[] {
                        sParam}, this.GetKiosksInGroupListOperationCompleted, userState);
        }
    
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void OnGetKiosksInGroupListOperationCompleted(object arg) {
      if ((this.GetKiosksInGroupListCompleted != null)) {
        System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
        this.GetKiosksInGroupListCompleted(this, new GetKiosksInGroupListCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
    
    /// <remarks/>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/AddKioskInGroup", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    public string AddKioskInGroup(string sParam) {
            object[] results = this.Invoke("AddKioskInGroup", new object[] {
                        sParam});
      return ((string)(results[0]));
        }
    
    /// <remarks/>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void AddKioskInGroupAsync(string sParam) {
      this.AddKioskInGroupAsync(sParam, null);
        }
    
    /// <remarks/>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void AddKioskInGroupAsync(string sParam, object userState) {
      if ((this.AddKioskInGroupOperationCompleted == null)) {
        this.AddKioskInGroupOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAddKioskInGroupOperationCompleted);
      }
            this.InvokeAsync("AddKioskInGroup", new object[] {
                        sParam}, this.AddKioskInGroupOperationCompleted, userState);
        }
    
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void OnAddKioskInGroupOperationCompleted(object arg) {
      if ((this.AddKioskInGroupCompleted != null)) {
        System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
        this.AddKioskInGroupCompleted(this, new AddKioskInGroupCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
    
    /// <remarks/>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/DeleteKioskInGroup", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    public string DeleteKioskInGroup(string sParam) {
            object[] results = this.Invoke("DeleteKioskInGroup", new object[] {
                        sParam});
      return ((string)(results[0]));
        }
    
    /// <remarks/>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void DeleteKioskInGroupAsync(string sParam) {
      this.DeleteKioskInGroupAsync(sParam, null);
        }
    
    /// <remarks/>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void DeleteKioskInGroupAsync(string sParam, object userState) {
      if ((this.DeleteKioskInGroupOperationCompleted == null)) {
        this.DeleteKioskInGroupOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeleteKioskInGroupOperationCompleted);
      }
            this.InvokeAsync("DeleteKioskInGroup", new object[] {
                        sParam}, this.DeleteKioskInGroupOperationCompleted, userState);
        }
    
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void OnDeleteKioskInGroupOperationCompleted(object arg) {
      if ((this.DeleteKioskInGroupCompleted != null)) {
        System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
        this.DeleteKioskInGroupCompleted(this, new DeleteKioskInGroupCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
    
    /// <remarks/>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetUserList", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    public string GetUserList(string sParam) {
            object[] results = this.Invoke("GetUserList", new object[] {
                        sParam});
      return ((string)(results[0]));
        }
    
    /// <remarks/>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void GetUserListAsync(string sParam) {
      this.GetUserListAsync(sParam, null);
        }
    
    /// <remarks/>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void GetUserListAsync(string sParam, object userState) {
      if ((this.GetUserListOperationCompleted == null)) {
        this.GetUserListOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetUserListOperationCompleted);
      }
            this.InvokeAsync("GetUserList", new object[] {
                        sParam}, this.GetUserListOperationCompleted, userState);
        }
    
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void OnGetUserListOperationCompleted(object arg) {
      if ((this.GetUserListCompleted != null)) {
        System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
        this.GetUserListCompleted(this, new GetUserListCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
    
    /// <remarks/>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/AddUser", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    public string AddUser(string sParam) {
            object[] results = this.Invoke("AddUser", new object[] {
                        sParam});
      return ((string)(results[0]));
        }
    
    /// <remarks/>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void AddUserAsync(string sParam) {
      this.AddUserAsync(sParam, null);
        }
    
    /// <remarks/>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void AddUserAsync(string sParam, object userState) {
      if ((this.AddUserOperationCompleted == null)) {
        this.AddUserOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAddUserOperationCompleted);
      }
            this.InvokeAsync("AddUser", new object[] {
                        sParam}, this.AddUserOperationCompleted, userState);
        }
    
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void OnAddUserOperationCompleted(object arg) {
      if ((this.AddUserCompleted != null)) {
        System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
        this.AddUserCompleted(this, new AddUserCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
    
    /// <remarks/>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/UpdateUser", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    public string UpdateUser(string sParam) {
            object[] results = this.Invoke("UpdateUser", new object[] {
                        sParam});
      return ((string)(results[0]));
        }
    
    /// <remarks/>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void UpdateUserAsync(string sParam) {
      this.UpdateUserAsync(sParam, null);
        }
    
    /// <remarks/>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void UpdateUserAsync(string sParam, object userState) {
      if ((this.UpdateUserOperationCompleted == null)) {
        this.UpdateUserOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateUserOperationCompleted);
      }
            this.InvokeAsync("UpdateUser", new object[] {
                        sParam}, this.UpdateUserOperationCompleted, userState);
        }
    
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void OnUpdateUserOperationCompleted(object arg) {
      if ((this.UpdateUserCompleted != null)) {
        System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
        this.UpdateUserCompleted(this, new UpdateUserCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
    
    /// <remarks/>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/DeleteUser", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    public string DeleteUser(string sParam) {
            object[] results = this.Invoke("DeleteUser", new object[] {
                        sParam});
      return ((string)(results[0]));
        }
    
    /// <remarks/>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void DeleteUserAsync(string sParam) {
      this.DeleteUserAsync(sParam, null);
        }
    
    /// <remarks/>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void DeleteUserAsync(string sParam, object userState) {
      if ((this.DeleteUserOperationCompleted == null)) {
        this.DeleteUserOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeleteUserOperationCompleted);
      }
            this.InvokeAsync("DeleteUser", new object[] {
                        sParam}, this.DeleteUserOperationCompleted, userState);
        }
    
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void OnDeleteUserOperationCompleted(object arg) {
      if ((this.DeleteUserCompleted != null)) {
        System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
        this.DeleteUserCompleted(this, new DeleteUserCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
    
    /// <remarks/>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetUserData", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    public string GetUserData(string sParam) {
            object[] results = this.Invoke("GetUserData", new object[] {
                        sParam});
      return ((string)(results[0]));
        }
    
    /// <remarks/>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void GetUserDataAsync(string sParam) {
      this.GetUserDataAsync(sParam, null);
        }
    
    /// <remarks/>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void GetUserDataAsync(string sParam, object userState) {
      if ((this.GetUserDataOperationCompleted == null)) {
        this.GetUserDataOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetUserDataOperationCompleted);
      }
            this.InvokeAsync("GetUserData", new object[] {
                        sParam}, this.GetUserDataOperationCompleted, userState);
        }
    
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void OnGetUserDataOperationCompleted(object arg) {
      if ((this.GetUserDataCompleted != null)) {
        System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
        this.GetUserDataCompleted(this, new GetUserDataCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
    
    /// <remarks/>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetKiosksAndGroupsInUserList", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    public string GetKiosksAndGroupsInUserList(string sParam) {
            object[] results = this.Invoke("GetKiosksAndGroupsInUserList", new object[] {
                        sParam});
      return ((string)(results[0]));
        }
    
    /// <remarks/>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void GetKiosksAndGroupsInUserListAsync(string sParam) {
      this.GetKiosksAndGroupsInUserListAsync(sParam, null);
        }
    
    /// <remarks/>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void GetKiosksAndGroupsInUserListAsync(string sParam, object userState) {
      if ((this.GetKiosksAndGroupsInUserListOperationCompleted == null)) {
        this.GetKiosksAndGroupsInUserListOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetKiosksAndGroupsInUserListOperationCompleted);
      }
            this.InvokeAsync("GetKiosksAndGroupsInUserList", new object[] {
                        sParam}, this.GetKiosksAndGroupsInUserListOperationCompleted, userState);
        }
    
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void OnGetKiosksAndGroupsInUserListOperationCompleted(object arg) {
      if ((this.GetKiosksAndGroupsInUserListCompleted != null)) {
        System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
        this.GetKiosksAndGroupsInUserListCompleted(this, new GetKiosksAndGroupsInUserListCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
    
    /// <remarks/>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetKiosksNotInUserList", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    public string GetKiosksNotInUserList(string sParam) {
            object[] results = this.Invoke("GetKiosksNotInUserList", new object[] {
                        sParam});
      return ((string)(results[0]));
        }
    
    /// <remarks/>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void GetKiosksNotInUserListAsync(string sParam) {
      this.GetKiosksNotInUserListAsync(sParam, null);
        }
    
    /// <remarks/>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void GetKiosksNotInUserListAsync(string sParam, object userState) {
      if ((this.GetKiosksNotInUserListOperationCompleted == null)) {
        this.GetKiosksNotInUserListOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetKiosksNotInUserListOperationCompleted);
      }
            this.InvokeAsync("GetKiosksNotInUserList", new object[] {
                        sParam}, this.GetKiosksNotInUserListOperationCompleted, userState);
        }
    
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void OnGetKiosksNotInUserListOperationCompleted(object arg) {
      if ((this.GetKiosksNotInUserListCompleted != null)) {
        System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
        this.GetKiosksNotInUserListCompleted(this, new GetKiosksNotInUserListCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
    
    /// <remarks/>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetGroupsNotInUserList", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    public string GetGroupsNotInUserList(string sParam) {
            object[] results = this.Invoke("GetGroupsNotInUserList", new object[] {
                        sParam});
      return ((string)(results[0]));
        }
    
    /// <remarks/>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void GetGroupsNotInUserListAsync(string sParam) {
      this.GetGroupsNotInUserListAsync(sParam, null);
        }
    
    /// <remarks/>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void GetGroupsNotInUserListAsync(string sParam, object userState) {
      if ((this.GetGroupsNotInUserListOperationCompleted == null)) {
        this.GetGroupsNotInUserListOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetGroupsNotInUserListOperationCompleted);
      }
            this.InvokeAsync("GetGroupsNotInUserList", new object[] {
                        sParam}, this.GetGroupsNotInUserListOperationCompleted, userState);
        }
    
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void OnGetGroupsNotInUserListOperationCompleted(object arg) {
      if ((this.GetGroupsNotInUserListCompleted != null)) {
        System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
        this.GetGroupsNotInUserListCompleted(this, new GetGroupsNotInUserListCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
    
    /// <remarks/>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/AddKioskInUser", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    public string AddKioskInUser(string sParam) {
            object[] results = this.Invoke("AddKioskInUser", new object[] {
                        sParam});
      return ((string)(results[0]));
        }
    
    /// <remarks/>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void AddKioskInUserAsync(string sParam) {
      this.AddKioskInUserAsync(sParam, null);
        }
    
    /// <remarks/>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void AddKioskInUserAsync(string sParam, object userState) {
      if ((this.AddKioskInUserOperationCompleted == null)) {
        this.AddKioskInUserOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAddKioskInUserOperationCompleted);
      }
            this.InvokeAsync("AddKioskInUser", new object[] {
                        sParam}, this.AddKioskInUserOperationCompleted, userState);
        }
    
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void OnAddKioskInUserOperationCompleted(object arg) {
      if ((this.AddKioskInUserCompleted != null)) {
        System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
        this.AddKioskInUserCompleted(this, new AddKioskInUserCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
    
    /// <remarks/>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/DeleteKioskInUser", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    public string DeleteKioskInUser(string sParam) {
            object[] results = this.Invoke("DeleteKioskInUser", new object[] {
                        sParam});
      return ((string)(results[0]));
        }
    
    /// <remarks/>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void DeleteKioskInUserAsync(string sParam) {
      this.DeleteKioskInUserAsync(sParam, null);
        }
    
    /// <remarks/>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void DeleteKioskInUserAsync(string sParam, object userState) {
      if ((this.DeleteKioskInUserOperationCompleted == null)) {
        this.DeleteKioskInUserOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeleteKioskInUserOperationCompleted);
      }
            this.InvokeAsync("DeleteKioskInUser", new object[] {
                        sParam}, this.DeleteKioskInUserOperationCompleted, userState);
        }
    
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void OnDeleteKioskInUserOperationCompleted(object arg) {
      if ((this.DeleteKioskInUserCompleted != null)) {
        System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
        this.DeleteKioskInUserCompleted(this, new DeleteKioskInUserCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
    
    /// <remarks/>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/AddGroupInUser", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    public string AddGroupInUser(string sParam) {
            object[] results = this.Invoke("AddGroupInUser", new object[] {
                        sParam});
      return ((string)(results[0]));
        }
    
    /// <remarks/>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void AddGroupInUserAsync(string sParam) {
      this.AddGroupInUserAsync(sParam, null);
        }
    
    /// <remarks/>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void AddGroupInUserAsync(string sParam, object userState) {
      if ((this.AddGroupInUserOperationCompleted == null)) {
        this.AddGroupInUserOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAddGroupInUserOperationCompleted);
      }
            this.InvokeAsync("AddGroupInUser", new object[] {
                        sParam}, this.AddGroupInUserOperationCompleted, userState);
        }
    
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void OnAddGroupInUserOperationCompleted(object arg) {
      if ((this.AddGroupInUserCompleted != null)) {
        System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
        this.AddGroupInUserCompleted(this, new AddGroupInUserCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
    
    /// <remarks/>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/DeleteGroupInUser", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    public string DeleteGroupInUser(string sParam) {
            object[] results = this.Invoke("DeleteGroupInUser", new object[] {
                        sParam});
      return ((string)(results[0]));
        }
    
    /// <remarks/>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void DeleteGroupInUserAsync(string sParam) {
      this.DeleteGroupInUserAsync(sParam, null);
        }
    
    /// <remarks/>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void DeleteGroupInUserAsync(string sParam, object userState) {
      if ((this.DeleteGroupInUserOperationCompleted == null)) {
        this.DeleteGroupInUserOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeleteGroupInUserOperationCompleted);
      }
            this.InvokeAsync("DeleteGroupInUser", new object[] {
                        sParam}, this.DeleteGroupInUserOperationCompleted, userState);
        }
    
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void OnDeleteGroupInUserOperationCompleted(object arg) {
      if ((this.DeleteGroupInUserCompleted != null)) {
        System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
        this.DeleteGroupInUserCompleted(this, new DeleteGroupInUserCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
    
    /// <remarks/>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SendMessageForKiosks", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    public string SendMessageForKiosks(string sParam) {
            object[] results = this.Invoke("SendMessageForKiosks", new object[] {
                        sParam});
      return ((string)(results[0]));
        }
    
    /// <remarks/>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void SendMessageForKiosksAsync(string sParam) {
      this.SendMessageForKiosksAsync(sParam, null);
        }
    
    /// <remarks/>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void SendMessageForKiosksAsync(string sParam, object userState) {
      if ((this.SendMessageForKiosksOperationCompleted == null)) {
        this.SendMessageForKiosksOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSendMessageForKiosksOperationCompleted);
      }
            this.InvokeAsync("SendMessageForKiosks", new object[] {
                        sParam}, this.SendMessageForKiosksOperationCompleted, userState);
        }
    
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void OnSendMessageForKiosksOperationCompleted(object arg) {
      if ((this.SendMessageForKiosksCompleted != null)) {
        System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
        this.SendMessageForKiosksCompleted(this, new SendMessageForKiosksCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
    
    /// <remarks/>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetKioskMessage", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    public string GetKioskMessage(string sParam) {
            object[] results = this.Invoke("GetKioskMessage", new object[] {
                        sParam});
      return ((string)(results[0]));
        }
    
    /// <remarks/>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void GetKioskMessageAsync(string sParam) {
      this.GetKioskMessageAsync(sParam, null);
        }
    
    /// <remarks/>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void GetKioskMessageAsync(string sParam, object userState) {
      if ((this.GetKioskMessageOperationCompleted == null)) {
        this.GetKioskMessageOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetKioskMessageOperationCompleted);
      }
            this.InvokeAsync("GetKioskMessage", new object[] {
                        sParam}, this.GetKioskMessageOperationCompleted, userState);
        }
    
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void OnGetKioskMessageOperationCompleted(object arg) {
      if ((this.GetKioskMessageCompleted != null)) {
        System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
        this.GetKioskMessageCompleted(this, new GetKioskMessageCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
    
    /// <remarks/>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SendMessageForWebConfig", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    public string SendMessageForWebConfig(string sParam) {
            object[] results = this.Invoke("SendMessageForWebConfig", new object[] {
                        sParam});
      return ((string)(results[0]));
        }
    
    /// <remarks/>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void SendMessageForWebConfigAsync(string sParam) {
      this.SendMessageForWebConfigAsync(sParam, null);
        }
    
    /// <remarks/>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void SendMessageForWebConfigAsync(string sParam, object userState) {
      if ((this.SendMessageForWebConfigOperationCompleted == null)) {
        this.SendMessageForWebConfigOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSendMessageForWebConfigOperationCompleted);
      }
            this.InvokeAsync("SendMessageForWebConfig", new object[] {
                        sParam}, this.SendMessageForWebConfigOperationCompleted, userState);
        }
    
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void OnSendMessageForWebConfigOperationCompleted(object arg) {
      if ((this.SendMessageForWebConfigCompleted != null)) {
        System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
        this.SendMessageForWebConfigCompleted(this, new SendMessageForWebConfigCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
    
    /// <remarks/>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetWebConfigMessage", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    public string GetWebConfigMessage(string sParam) {
            object[] results = this.Invoke("GetWebConfigMessage", new object[] {
                        sParam});
      return ((string)(results[0]));
        }
    
    /// <remarks/>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void GetWebConfigMessageAsync(string sParam) {
      this.GetWebConfigMessageAsync(sParam, null);
        }
    
    /// <remarks/>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void GetWebConfigMessageAsync(string sParam, object userState) {
      if ((this.GetWebConfigMessageOperationCompleted == null)) {
        this.GetWebConfigMessageOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetWebConfigMessageOperationCompleted);
      }
            this.InvokeAsync("GetWebConfigMessage", new object[] {
                        sParam}, this.GetWebConfigMessageOperationCompleted, userState);
        }
    
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void OnGetWebConfigMessageOperationCompleted(object arg) {
      if ((this.GetWebConfigMessageCompleted != null)) {
        System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
        this.GetWebConfigMessageCompleted(this, new GetWebConfigMessageCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
    
    /// <remarks/>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public new void CancelAsync(object userState) {
      base.CancelAsync(userState);
        }
    
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private bool IsLocalFileSystemWebService(string url) {
      if (((url == null) 
                  || (url == string.Empty))) {
        return false;
      }
      System.Uri wsUri = new System.Uri(url);
      if (((wsUri.Port >= 1024) 
                  && (string.Compare(wsUri.Host, "localHost", System.StringComparison.OrdinalIgnoreCase) == 0))) {
        return true;
            }
            return false;
        }
    }
}
