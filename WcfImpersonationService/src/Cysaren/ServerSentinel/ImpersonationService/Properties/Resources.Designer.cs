namespace Cysaren.ServerSentinel.ImpersonationService.Properties {


/// <summary>
/// A strongly-typed resource class for looking up localized strings.
/// </summary>
[System.Diagnostics.DebuggerNonUserCode]
[System.CodeDom.Compiler.GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
internal sealed class Resources {

  private static System.Resources.ResourceManager resourceMan;
  private static System.Globalization.CultureInfo resourceCulture;

  internal Resources() {
  }

  /// <summary>
  /// Returns the cached ResourceManager instance used by this class.
  /// </summary>
  [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
  internal static System.Resources.ResourceManager ResourceManager {
    get {
      if (object.ReferenceEquals(resourceMan, null)) {
        var manager = new System.Resources.ResourceManager("Cysaren.ServerSentinel.ImpersonationService.Properties.Resources", typeof(Resources).Assembly);
        resourceMan = manager;
      }
      return resourceMan;
    }
  }

  /// <summary>
  /// Overrides the current thread's CurrentUICulture property for all
  /// resource lookups using this strongly typed resource class.
  /// </summary>
  [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
  internal static System.Globalization.CultureInfo Culture {
    get {
      return resourceCulture;
    }
    set {
      resourceCulture = value;
    }
  }


}
}
