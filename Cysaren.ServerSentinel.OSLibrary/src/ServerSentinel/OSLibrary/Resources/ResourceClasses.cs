/*
 * Exposes localized texts and one image to the library. Each static class except the last wraps
 * its own ResourceManager over a named resource set in the same assembly. That manager is created
 * on the first property read and kept in a static field for later reads. Every property looks up
 * one key using the current UI culture at the moment of the read, so a change of UI culture
 * affects the next read without rebuilding the manager.
 */
using System.Drawing;
using System.Globalization;
using System.Resources;

namespace Cysaren.ServerSentinel.OSLibrary.Resources
{
    /// <summary>
    /// Texts of the restore-point action and its assistant.
    /// </summary>
    internal static class ActionCreateRestorePoint
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            // The manager is built on the first read and stored, and later reads reuse it. The
            // base name must match a resource set embedded in the assembly that defines this
            // class.
            get { return resourceMan ?? (resourceMan = new ResourceManager("Jam.ServerSentinel.OSLibrary.Resources.ActionCreateRestorePoint", typeof(ActionCreateRestorePoint).Assembly)); }
        }

        /// <summary>
        /// If no entry exists for the specific culture, ResourceManager falls back through the
        /// parent cultures to the neutral resources.
        /// </summary>
        internal static string Error_NotSupported { get { return ResourceManager.GetString("Error_NotSupported", CultureInfo.CurrentUICulture); } }

        internal static string Wizard_NotSupportedCaption { get { return ResourceManager.GetString("Wizard_NotSupportedCaption", CultureInfo.CurrentUICulture); } }

        internal static string Wizard_ErrorOccuredCaption { get { return ResourceManager.GetString("Wizard_ErrorOccuredCaption", CultureInfo.CurrentUICulture); } }
    }

    /// <summary>
    /// Images of the play-sound action.
    /// </summary>
    internal static class ActionPlayWav
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get { return resourceMan ?? (resourceMan = new ResourceManager("Jam.ServerSentinel.OSLibrary.Resources.ActionPlayWav", typeof(ActionPlayWav).Assembly)); }
        }

        /// <summary>
        /// GetObject returns an object. The cast requires the stored resource to be a Bitmap, and a
        /// null result passes through the cast as null.
        /// </summary>
        internal static Bitmap Type_IconSmall { get { return (Bitmap)ResourceManager.GetObject("Type_IconSmall", CultureInfo.CurrentUICulture); } }
    }

    /// <summary>
    /// Messages of enum conversions.
    /// </summary>
    internal static class Messages
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get { return resourceMan ?? (resourceMan = new ResourceManager("Jam.ServerSentinel.OSLibrary.Resources.Messages", typeof(Messages).Assembly)); }
        }

        /// <summary>
        /// Each read goes back to the manager rather than caching the text, so the text always
        /// follows the current UI culture.
        /// </summary>
        internal static string Enum_Code_Unexpected_A { get { return ResourceManager.GetString("Enum_Code_Unexpected_A", CultureInfo.CurrentUICulture); } }

        internal static string Preserve_Unknown_Enum_Value_A { get { return ResourceManager.GetString("Preserve_Unknown_Enum_Value_A", CultureInfo.CurrentUICulture); } }

        internal static string Provided_Value_Invalid_Parameter_A { get { return ResourceManager.GetString("Provided_Value_Invalid_Parameter_A", CultureInfo.CurrentUICulture); } }
    }

    /// <summary>
    /// Texts of the shutdown assistant.
    /// </summary>
    internal static class ShutdownAction
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            // Same lazy pattern as the other classes, with a separate static field, so each
            // resource set gets its own manager.
            get { return resourceMan ?? (resourceMan = new ResourceManager("Jam.ServerSentinel.OSLibrary.Resources.ShutdownAction", typeof(ShutdownAction).Assembly)); }
        }

        internal static string AssistanceStepShutdownActionTitle { get { return ResourceManager.GetString("AssistanceStepShutdownActionTitle", CultureInfo.CurrentUICulture); } }

        internal static string AssistanceStepActionShutdownSubTitle { get { return ResourceManager.GetString("AssistanceStepActionShutdownSubTitle", CultureInfo.CurrentUICulture); } }
    }

    /// <summary>
    /// Hidden texts of the write-event-log action.
    /// </summary>
    internal static class ActionWriteEventLog
    {
        /// <summary>
        /// Returns an empty string for any arguments and uses no resource manager.
        /// </summary>
        internal static string Ⴍ(object p0, int p1, int p2)
        {
            return string.Empty;
        }
    }
}
