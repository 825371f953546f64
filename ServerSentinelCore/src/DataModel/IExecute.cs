namespace Cysaren.DataModel
{
    /// <summary>
    /// The settings of a program a sensor or an action starts (see <see cref="ProcessStartInfoEx"/>).
    /// </summary>
    public interface IExecute
    {
        string Filename { get; set; }

        string Arguments { get; set; }

        string WorkingDirectory { get; set; }

        string AccountUsername { get; set; }

        string Password { get; set; }

        string AccountDomain { get; set; }

        bool LoadUserProfile { get; set; }

        bool WaitForExit { get; set; }
    }
}
