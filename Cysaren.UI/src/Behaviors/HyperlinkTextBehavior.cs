/*
 * Turns the plain string in Text into TextBlock inlines in which web addresses and existing local
 * or network paths become clickable hyperlinks. A text change and the control becoming visible
 * both lead to SearchHyperLinks, and the shared m_LinksBuilt flag delays a rebuild until the
 * control is visible. SearchHyperLinks splits the text around URL matches and hands each plain
 * segment to FindPathMatches, which links the paths inside it, and clicks on both kinds of link go
 * to Hyperlink_RequestNavigate.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Interactivity;
using System.Windows.Navigation;

namespace Cysaren.UI.Behaviors {
    public class HyperlinkTextBehavior : Behavior<TextBlock> {
        private readonly Regex m_UrlRegex = new Regex(@"((([A-Za-z]{3,9}:(?:\/\/)?)(?:[\-;:&=\+\$,\w]+@)?[A-Za-z0-9\.\-]+|(?:www\.|[\-;:&=\+\$,\w]+@)[A-Za-z0-9\.\-]+)((?:\/[\+~%\/\.\w\-_]*)?\??(?:[\-\+=&;%@\.\w_]*)#?(?:[\.\!\/\\\w]*))?)");

        private readonly Regex m_PathRegex = new Regex(@"(?:[a-zA-Z]\:|\\\\[\w\.]+\\[\w.$]+)\\(?:[\w]+\\)*([\w.])*");

        public static readonly DependencyProperty cTextProperty =
            DependencyProperty.Register("Text", typeof(string), typeof(HyperlinkTextBehavior), new PropertyMetadata(null, OnTextChanged));

        /// <summary>
        /// True once the inlines match the current Text, and cleared on every text change so that a
        /// hidden control is rebuilt when it is next shown.
        /// </summary>
        private bool m_LinksBuilt;

        /// <summary>
        /// Builds at once when the control is on screen; otherwise it only resets the flag and
        /// leaves the work to AssociatedObject_IsVisibleChanged.
        /// </summary>
        private static void OnTextChanged(DependencyObject pSender, DependencyPropertyChangedEventArgs pEvent) {
            HyperlinkTextBehavior behavior = (HyperlinkTextBehavior)pSender;
            behavior.m_LinksBuilt = false;
            if (behavior.AssociatedObject != null && behavior.AssociatedObject.IsVisible) {
                behavior.SearchHyperLinks();
                behavior.m_LinksBuilt = true;
            }
        }

        protected override void OnAttached() {
            base.OnAttached();
            AssociatedObject.IsVisibleChanged += AssociatedObject_IsVisibleChanged;
        }

        private void AssociatedObject_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e) {
            // Only becoming visible with a stale build triggers a rebuild, so hiding and showing
            // the control again keeps the existing inlines.
            if ((bool)e.NewValue && !m_LinksBuilt) {
                SearchHyperLinks();

                m_LinksBuilt = true;
            }
        }

        protected override void OnDetaching() {
            base.OnDetaching();

            AssociatedObject.IsVisibleChanged -= AssociatedObject_IsVisibleChanged;
        }

        public string Text {
            get { return (string)GetValue(cTextProperty); }
            set { SetValue(cTextProperty, value); }
        }

        private void AssociatedObjectLoaded(object pSender, RoutedEventArgs pEvent) {
            SearchHyperLinks();
        }

        private void SearchHyperLinks() {
            if (Text != null) {
                int textPos = 0;
                AssociatedObject.Inlines.Clear();

                MatchCollection matches = m_UrlRegex.Matches(Text);
                if (matches.Count > 0) {
                    foreach (Match findWord in matches) {
                        string linkText = findWord.Value;

                        // Skip if file attachment
                        if (!linkText.Contains("file://")) {
                            // Text between the last emitted position and this match.
                            // FindPathMatches adds it itself when it holds a path match, so it is
                            // added here only otherwise.
                            string subLine = Text.Substring(textPos, findWord.Index - textPos);
                            if (!FindPathMatches(subLine))
                                AssociatedObject.Inlines.Add(subLine);
                            // textPos stops at the match start, so a match that is not linked
                            // below (it contains @, fails to parse or has another scheme) is
                            // emitted as plain text together with the next segment.
                            textPos = findWord.Index;

                            string httpText = string.Empty;
                            if (!linkText.Contains("@")) {
                                if (!linkText.Contains("http:") && !linkText.Contains("https:"))
                                    httpText = "http://";

                                string httpLinkText = httpText + linkText;
                                try {
                                    Uri webUri = new Uri(httpLinkText);
                                    if (IsWebScheme(webUri)) {
                                        Hyperlink hyperlink = new Hyperlink {
                                                                                NavigateUri = webUri
                                                                            };
                                        hyperlink.Inlines.Add(linkText);

                                        hyperlink.RequestNavigate += Hyperlink_RequestNavigate;
                                        AssociatedObject.Inlines.Add(hyperlink);

                                        textPos = findWord.Index + findWord.Length;
                                    }
                                } catch (UriFormatException) {
                                }
                            }
                        }
                    }
                }

                // Equivalent to Substring(textPos). It is the tail after the last linked URL, or
                // the whole Text when nothing was linked, and it is still scanned for paths.
                string lastLine = Text.Substring(Text.Length - (Text.Length - textPos));
                if (!FindPathMatches(lastLine))
                    AssociatedObject.Inlines.Add(lastLine);
            }
        }

        private static bool IsWebScheme(Uri pUri) {
            return pUri.Scheme == Uri.UriSchemeHttp
                   || pUri.Scheme == Uri.UriSchemeHttps
                   || pUri.Scheme == Uri.UriSchemeFtp;
        }

        /// <summary>
        /// Returns true whenever the path pattern matches anywhere in pText, and in that case it
        /// has already added pText as inlines. Only matches that name an existing directory or file
        /// become links, and the others stay inside the plain text.
        /// </summary>
        private bool FindPathMatches(string pText) {
            MatchCollection matches = m_PathRegex.Matches(pText);
            if (matches.Count > 0) {
                int textPos = 0;
                foreach (Match findWord in matches) {
                    string linkText = findWord.Value;

                    if (Directory.Exists(linkText) || File.Exists(linkText)) {
                        string subLine = pText.Substring(textPos, findWord.Index - textPos);
                        AssociatedObject.Inlines.Add(subLine);

                        Hyperlink hyperlink = new Hyperlink {
                                                                NavigateUri = new Uri("file://" + linkText)
                                                            };
                        hyperlink.Inlines.Add(linkText);

                        hyperlink.RequestNavigate += Hyperlink_RequestNavigate;
                        AssociatedObject.Inlines.Add(hyperlink);

                        textPos = findWord.Index + findWord.Length;
                    }
                }

                // When none of the matches exists on disk, textPos is still 0 and the whole
                // segment is added here.
                string lastLine = pText.Substring(pText.Length - (pText.Length - textPos));
                AssociatedObject.Inlines.Add(lastLine);

                return true;
            }

            return false;
        }

        private void Hyperlink_RequestNavigate(object pSender, RequestNavigateEventArgs pEvent) {
            // Passes the link's URI string to Process.Start, for web and file links alike.
            Process.Start(pEvent.Uri.ToString());
        }
    }
}
