namespace Cysaren.DataModel.Sensors
{
    /// <summary>
    /// The result of validating the settings of a sensor or an action.
    /// The other spellings used by the libraries are aliases of the same values.
    /// </summary>
    public enum SettingsStatus
    {
        Valid = 0,
        Warning = 1,
        IncompleteWithoutInvalid = 2,
        Invalid = 3,

        OK = Valid,
        Ok = Valid,
        Okay = Valid,
        Normal = Valid,
        Hint = Warning,
        Error = Invalid,
    }
}
