/*
 * Attaches a help topic name to any WPF element and answers the Help command for every
 * FrameworkElement by opening that topic in the help file. The static constructor registers the
 * class-wide command binding, and it runs on first use of any static member, such as setting a
 * topic. A topic from an element or its nearest logical ancestor becomes a .html page name shown
 * through Windows Forms help; with no topic, the table of contents opens.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Input;
using wForms = System.Windows.Forms;

namespace Cysaren.UI.Presentation
{
    /// <summary>
    /// Provides WPF framework element with context dependent help based on current element.
    /// Provides "Help" command bindings.
    /// Uses .html files on designated location.
    /// </summary>
    public static class WpfHelpProvider
    {
        private const string cWpfPropertyName = "TopicName";

        /// <summary>
        /// Registered under the name TopicName, so markup reaches it through GetTopicName and
        /// SetTopicName; null means no topic.
        /// </summary>
        public static readonly DependencyProperty cHelpTopicProperty =
        DependencyProperty.RegisterAttached(cWpfPropertyName, typeof(string), typeof(WpfHelpProvider));

        private static string m_HelpFile;

        public static string HelpFile
        {
            get
            {
                // Throws for both null and empty, so reading HelpFile fails until a non-empty path
                // is assigned.
                if (String.IsNullOrEmpty(m_HelpFile))
                    throw new ArgumentException("Help file is not yet set.");

                return m_HelpFile;
            }
            set
            {
                File.Exists(value);
                m_HelpFile = value;
            }
        }

        static WpfHelpProvider()
        {
            // register a command binding for all elements based on FrameworkElement
            CommandManager.RegisterClassCommandBinding(typeof(FrameworkElement),
              new CommandBinding(ApplicationCommands.Help, ShowHelpExecuted, ShowHelpCanExecute));
        }

        public static string GetTopicName(DependencyObject pDependencyObject)
        {
            return (string)pDependencyObject.GetValue(cHelpTopicProperty);
        }

        public static void SetTopicName(DependencyObject pDependencyObject, string pValue)
        {
            pDependencyObject.SetValue(cHelpTopicProperty, pValue);
        }

        public static void ShowHelpTableOfContents()
        {
            // Opens the help file's contents page; it is the fallback when no element in the chain
            // has a topic.
            wForms.Help.ShowHelp(null, m_HelpFile, wForms.HelpNavigator.TableOfContents);
        }

        public static void ShowHelpTopic(DependencyObject pOriginElement)
        {
            string aHelpTopic;
            // walk up the logical UI element tree until we find something
            // with a WpfHelpProvider.TopicName attached property
            DependencyObject aElementWithHelpTopic = pOriginElement;
            // The origin is checked before its parents, and the first non-null topic wins, so a
            // nearer element overrides its ancestors.
            do
            {
                aHelpTopic = GetTopicName(aElementWithHelpTopic);
                if (aHelpTopic != null) break;
                aElementWithHelpTopic = LogicalTreeHelper.GetParent(aElementWithHelpTopic);
            } while (aElementWithHelpTopic != null);

            if (aHelpTopic == null)
            {
                ShowHelpTableOfContents();
            }
            else
            {
                ShowHelpTopic(aHelpTopic);
            }
        }

        public static void ShowHelpTopic(string pHelpTopic)
        {
            // Only a period at the very end is stripped. Example: "Save file: now." becomes "Save
            // file: now", then "Save_file__now", and since it holds no ".html" the result is
            // "Save_file__now.html"; a topic already containing ".html" gets nothing appended.
            if (pHelpTopic.EndsWith(".", StringComparison.Ordinal))
                // if there's a trailling period (e.g. HelpTopic="Some text.") remove it
                pHelpTopic = pHelpTopic.Substring(0, pHelpTopic.Length - 1);

            // normalize help topic by replacing whitespace and
            // characters invalid in file names with underscores
            pHelpTopic = pHelpTopic.
                Replace(" ", "_").
                Replace("\\", "_").
                Replace("/", "_").
                Replace(":", "_").
                Replace("*", "_").
                Replace("?", "_").
                Replace("\"", "_").
                Replace(">", "_").
                Replace("<", "_").
                Replace("|", "_").
                Replace("-", "_")
                + (pHelpTopic.IndexOf(".html", StringComparison.OrdinalIgnoreCase) == -1 ? ".html" : String.Empty);

            // HelpNavigator.Topic names a page inside the help file, so the normalized name must
            // match a page there.
            wForms.Help.ShowHelp(null, m_HelpFile, wForms.HelpNavigator.Topic, pHelpTopic);
        }

        private static void ShowHelpCanExecute(object pSender, CanExecuteRoutedEventArgs pEvent)
        {
            FrameworkElement aElement = pSender as FrameworkElement;

            // Help is enabled only for an element that carries a topic itself; unlike
            // ShowHelpTopic(DependencyObject), ancestors are not searched here.
            if (GetTopicName(aElement) != null)
            {
                pEvent.CanExecute = true;
            }
        }

        private static void ShowHelpExecuted(object pSender, ExecutedRoutedEventArgs pEvent)
        {
            // Goes straight to the string overload, since CanExecute already required the sender's
            // own topic.
            ShowHelpTopic(GetTopicName(pSender as FrameworkElement));
        }
    }
}
