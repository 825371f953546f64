/*
 * Adds an attached Html property for WebBrowser: whenever the bound string changes, the change
 * handler loads it into the browser as page content.
 */
namespace Cysaren.UI.AttachedProperties
{
    using System.Windows;
    using System.Windows.Controls;

    public static class WebBrowserService
    {
        public const string cBlankHTML = " ";

        /// <summary>
        /// Only a change callback is registered and no default is given, so the value starts null
        /// and nothing loads until a non-empty string arrives.
        /// </summary>
        public static readonly DependencyProperty cHtmlProperty = DependencyProperty.RegisterAttached(
            "Html", typeof(string), typeof(WebBrowserService), new FrameworkPropertyMetadata(OnHtmlChanged));

        [AttachedPropertyBrowsableForType(typeof(WebBrowser))]
        public static string GetHtml(DependencyObject pWebBrowser)
        {
            return (string)pWebBrowser.GetValue(cHtmlProperty);
        }

        public static void SetHtml(DependencyObject pWebBrowser, string pValue)
        {
            pWebBrowser.SetValue(cHtmlProperty, pValue);
        }

        public static void OnHtmlChanged(DependencyObject pDependencyObject, DependencyPropertyChangedEventArgs pEvent)
        {
            WebBrowser webBrowser = pDependencyObject as WebBrowser;
            // Elements other than WebBrowser keep the value but display nothing.
            if (webBrowser != null)
            {
                string newValue = pEvent.NewValue as string;
                // Null or empty text is skipped, so clearing the binding leaves the last loaded
                // page on screen.
                if (string.IsNullOrEmpty(newValue) == false)
                {
                    webBrowser.NavigateToString(newValue);
                }
            }
        }
    }
}
