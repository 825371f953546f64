namespace Cysaren.DataModel.Editors
{
    /// <summary>
    /// Handles a change of the validity of settings.
    /// </summary>
    public delegate void SettingsChangedEventHandler(object pSender, SettingsChangedEventArgs pArgs);
}
