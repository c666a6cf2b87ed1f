namespace LorroTra.WebConfigWS {
  // The completion delegates and argument classes that the generated WebConfigClient raises
  // for its ...Async calls; each Result is the reply string of the call.
    
  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.18408")]
  public delegate void LoginCompletedEventHandler(object sender, LoginCompletedEventArgs e);
    
  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.18408")]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  public partial class LoginCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
    private object[] results;
    
    internal LoginCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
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
    
  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.18408")]
  public delegate void GetKioskListCompletedEventHandler(object sender, GetKioskListCompletedEventArgs e);
    
  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.18408")]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  public partial class GetKioskListCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
    private object[] results;
    
    internal GetKioskListCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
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
    
  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.18408")]
  public delegate void AddKioskCompletedEventHandler(object sender, AddKioskCompletedEventArgs e);
    
  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.18408")]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  public partial class AddKioskCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
    private object[] results;
    
    internal AddKioskCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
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
    
  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.18408")]
  public delegate void UpdateKioskCompletedEventHandler(object sender, UpdateKioskCompletedEventArgs e);
    
  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.18408")]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  public partial class UpdateKioskCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
    private object[] results;
    
    internal UpdateKioskCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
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
    
  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.18408")]
  public delegate void DeleteKioskCompletedEventHandler(object sender, DeleteKioskCompletedEventArgs e);
    
  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.18408")]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  public partial class DeleteKioskCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
    private object[] results;
    
    internal DeleteKioskCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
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
    
  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.18408")]
  public delegate void GetKioskListForUserCompletedEventHandler(object sender, GetKioskListForUserCompletedEventArgs e);
    
  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.18408")]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  public partial class GetKioskListForUserCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
    private object[] results;
    
    internal GetKioskListForUserCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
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
    
  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.18408")]
  public delegate void GetGroupListCompletedEventHandler(object sender, GetGroupListCompletedEventArgs e);
    
  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.18408")]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  public partial class GetGroupListCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
    private object[] results;
    
    internal GetGroupListCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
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
    
  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.18408")]
  public delegate void AddGroupCompletedEventHandler(object sender, AddGroupCompletedEventArgs e);
    
  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.18408")]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  public partial class AddGroupCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
    private object[] results;
    
    internal AddGroupCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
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
    
  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.18408")]
  public delegate void UpdateGroupCompletedEventHandler(object sender, UpdateGroupCompletedEventArgs e);
    
  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.18408")]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  public partial class UpdateGroupCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
    private object[] results;
    
    internal UpdateGroupCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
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
    
  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.18408")]
  public delegate void DeleteGroupCompletedEventHandler(object sender, DeleteGroupCompletedEventArgs e);
    
  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.18408")]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  public partial class DeleteGroupCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
    private object[] results;
    
    internal DeleteGroupCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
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
    
  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.18408")]
  public delegate void GetGroupDataCompletedEventHandler(object sender, GetGroupDataCompletedEventArgs e);
    
  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.18408")]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  public partial class GetGroupDataCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
    private object[] results;
    
    internal GetGroupDataCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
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
    
  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.18408")]
  public delegate void GetKiosksNotInGroupListCompletedEventHandler(object sender, GetKiosksNotInGroupListCompletedEventArgs e);
    
  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.18408")]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  public partial class GetKiosksNotInGroupListCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
    private object[] results;
    
    internal GetKiosksNotInGroupListCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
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
    
  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.18408")]
  public delegate void GetKiosksInGroupListCompletedEventHandler(object sender, GetKiosksInGroupListCompletedEventArgs e);
    
  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.18408")]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  public partial class GetKiosksInGroupListCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
    private object[] results;
    
    internal GetKiosksInGroupListCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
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
    
  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.18408")]
  public delegate void AddKioskInGroupCompletedEventHandler(object sender, AddKioskInGroupCompletedEventArgs e);
    
  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.18408")]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  public partial class AddKioskInGroupCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
    private object[] results;
    
    internal AddKioskInGroupCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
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
    
  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.18408")]
  public delegate void DeleteKioskInGroupCompletedEventHandler(object sender, DeleteKioskInGroupCompletedEventArgs e);
    
  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.18408")]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  public partial class DeleteKioskInGroupCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
    private object[] results;
    
    internal DeleteKioskInGroupCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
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
    
  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.18408")]
  public delegate void GetUserListCompletedEventHandler(object sender, GetUserListCompletedEventArgs e);
    
  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.18408")]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  public partial class GetUserListCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
    private object[] results;
    
    internal GetUserListCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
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
    
  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.18408")]
  public delegate void AddUserCompletedEventHandler(object sender, AddUserCompletedEventArgs e);
    
  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.18408")]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  public partial class AddUserCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
    private object[] results;
    
    internal AddUserCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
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
    
  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.18408")]
  public delegate void UpdateUserCompletedEventHandler(object sender, UpdateUserCompletedEventArgs e);
    
  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.18408")]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  public partial class UpdateUserCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
    private object[] results;
    
    internal UpdateUserCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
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
    
  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.18408")]
  public delegate void DeleteUserCompletedEventHandler(object sender, DeleteUserCompletedEventArgs e);
    
  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.18408")]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  public partial class DeleteUserCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
    private object[] results;
    
    internal DeleteUserCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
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
    
  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.18408")]
  public delegate void GetUserDataCompletedEventHandler(object sender, GetUserDataCompletedEventArgs e);
    
  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.18408")]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  public partial class GetUserDataCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
    private object[] results;
    
    internal GetUserDataCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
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
    
  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.18408")]
  public delegate void GetKiosksAndGroupsInUserListCompletedEventHandler(object sender, GetKiosksAndGroupsInUserListCompletedEventArgs e);
    
  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.18408")]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  public partial class GetKiosksAndGroupsInUserListCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
    private object[] results;
    
    internal GetKiosksAndGroupsInUserListCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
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
    
  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.18408")]
  public delegate void GetKiosksNotInUserListCompletedEventHandler(object sender, GetKiosksNotInUserListCompletedEventArgs e);
    
  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.18408")]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  public partial class GetKiosksNotInUserListCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
    private object[] results;
    
    internal GetKiosksNotInUserListCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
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
    
  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.18408")]
  public delegate void GetGroupsNotInUserListCompletedEventHandler(object sender, GetGroupsNotInUserListCompletedEventArgs e);
    
  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.18408")]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  public partial class GetGroupsNotInUserListCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
    private object[] results;
    
    internal GetGroupsNotInUserListCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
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
    
  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.18408")]
  public delegate void AddKioskInUserCompletedEventHandler(object sender, AddKioskInUserCompletedEventArgs e);
    
  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.18408")]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  public partial class AddKioskInUserCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
    private object[] results;
    
    internal AddKioskInUserCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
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
    
  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.18408")]
  public delegate void DeleteKioskInUserCompletedEventHandler(object sender, DeleteKioskInUserCompletedEventArgs e);
    
  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.18408")]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  public partial class DeleteKioskInUserCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
    private object[] results;
    
    internal DeleteKioskInUserCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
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
    
  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.18408")]
  public delegate void AddGroupInUserCompletedEventHandler(object sender, AddGroupInUserCompletedEventArgs e);
    
  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.18408")]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  public partial class AddGroupInUserCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
    private object[] results;
    
    internal AddGroupInUserCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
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
    
  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.18408")]
  public delegate void DeleteGroupInUserCompletedEventHandler(object sender, DeleteGroupInUserCompletedEventArgs e);
    
  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.18408")]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  public partial class DeleteGroupInUserCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
    private object[] results;
    
    internal DeleteGroupInUserCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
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
    
  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.18408")]
  public delegate void SendMessageForKiosksCompletedEventHandler(object sender, SendMessageForKiosksCompletedEventArgs e);
    
  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.18408")]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  public partial class SendMessageForKiosksCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
    private object[] results;
    
    internal SendMessageForKiosksCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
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
    
  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.18408")]
  public delegate void GetKioskMessageCompletedEventHandler(object sender, GetKioskMessageCompletedEventArgs e);
    
  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.18408")]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  public partial class GetKioskMessageCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
    private object[] results;
    
    internal GetKioskMessageCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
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
    
  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.18408")]
  public delegate void SendMessageForWebConfigCompletedEventHandler(object sender, SendMessageForWebConfigCompletedEventArgs e);
    
  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.18408")]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  public partial class SendMessageForWebConfigCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
    private object[] results;
    
    internal SendMessageForWebConfigCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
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
    
  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.18408")]
  public delegate void GetWebConfigMessageCompletedEventHandler(object sender, GetWebConfigMessageCompletedEventArgs e);
    
  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.18408")]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  public partial class GetWebConfigMessageCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
    private object[] results;
    
    internal GetWebConfigMessageCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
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
}
