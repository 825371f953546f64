namespace Cysaren.UI.Preferences
{
    /// <summary>
    /// Minimal platform-agnostic window state information.
    /// Mapped to real window states (such as System.Windows.Window.WindowState) 
    /// </summary>
    public enum AbstractWindowState
    {
        /// <summary>
        /// Maps to a normal window state. Default value.
        /// </summary>
        Normal,

        /// <summary>
        /// Maps to a minized window state.
        /// </summary>
        Minimized,

        /// <summary>
        /// Maps to a maximized window state.
        /// </summary>
        Maximized
    }
}
