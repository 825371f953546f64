/*
 * Routes splash screen calls to one of two screens, chosen on every call by
 * ApplicationSettings.IsBrandingVersion: the branding screen or the general
 * Cysaren.Forms.SplashScreen. Only the branding screen has a progress bar and steps. Without
 * branding, the progress getters return -1, the setters and NextStep do nothing, and information
 * text goes to the general screen's status message.
 */
using Cysaren.ServerSentinel.Core.Configuration;

namespace Cysaren.ServerSentinel.GUI.HelperForms
{
    public static class SplashScreenHelper
    {
        /// <summary>Hidden-string table: zeroes (see README).</summary>
        internal static byte[] ႨႤ = new byte[309];

        public static int ProgressBarMaxValue
        {
            get 
            {
                if (ApplicationSettings.IsBrandingVersion)
                {
                    return BrandingSplashScreen.ProgressBarMaxValue;
                }

                // -1 is not a valid bar position, so a caller can tell from it that no progress
                // bar exists.
                return -1; 
            }
            set 
            {
                if (ApplicationSettings.IsBrandingVersion)
                {
                    BrandingSplashScreen.ProgressBarMaxValue = value;
                }
            }
        }

        public static int ProgressBarValue
        {
            get 
            {
                if (ApplicationSettings.IsBrandingVersion)
                {
                    return BrandingSplashScreen.ProgressBarValue;
                }

                return -1; 
            }
            set 
            {
                if (ApplicationSettings.IsBrandingVersion)
                {
                    BrandingSplashScreen.ProgressBarValue = value;
                }
            }
        }

        public static void ApplyInformation(string pInformation)
        {
            if (ApplicationSettings.IsBrandingVersion)
            {
                BrandingSplashScreen.Information = pInformation;
            }
            else
            {
                Cysaren.Forms.SplashScreen.StatusMessage = pInformation;
            }
        }

        public static void Show()
        {
            if (ApplicationSettings.IsBrandingVersion)
            {
                BrandingSplashScreen.Show();
            }
            else
            {
                Cysaren.Forms.SplashScreen.Show();
            }
        }

        /// <summary>
        /// The setting is read again here, so Close reaches the screen that Show opened only while
        /// IsBrandingVersion keeps its value between the two calls; any exception from either Close
        /// is discarded and the call returns normally.
        /// </summary>
        public static void Close(int pDelay)
        {
            try
            {
                if (ApplicationSettings.IsBrandingVersion)
                {
                    BrandingSplashScreen.Close(pDelay);
                }
                else
                {
                    Cysaren.Forms.SplashScreen.Close(pDelay);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Завершает текущий шаг загрузки в сплашскрине, перемещает прогрессбар.
        /// Использует метод BrandingSplashScreen.NextStep.
        /// </summary>
        public static void NextStep()
        {
            if (ApplicationSettings.IsBrandingVersion)
            {
                BrandingSplashScreen.NextStep();
            }
        }
    }
}
