using System;
using System.Diagnostics;
using System.Windows.Controls;
using System.Windows.Documents;
using Garrotro.Adf.MiniHtmlParser;

namespace Garrotro.Adf.StartupMaster
{
    /// <summary>
    /// Replaces a TextBlock's text by the inlines of parsed HTML: b/strong, i/em, u, a (opens its href), br,
    /// and a line break after each p; other tags keep only their text.
    /// </summary>
    public class HtmlUpdater
    {
        private readonly TextBlock textBlock;

        public HtmlUpdater(TextBlock textBlock)
        {
            this.textBlock = textBlock;
        }

        public void Update(HtmlTagTree tree)
        {
            textBlock.Inlines.Clear();
            AddChildren(textBlock.Inlines, tree);
        }

        private static void AddChildren(InlineCollection inlines, HtmlTagTree node)
        {
            foreach (HtmlTagTree child in node.Children)
            {
                if (child.Name == null)
                {
                    inlines.Add(new Run(child.Text));
                    continue;
                }
                Span span;
                switch (child.Name)
                {
                    case "br": inlines.Add(new LineBreak()); continue;
                    case "b": case "strong": span = new Bold(); break;
                    case "i": case "em": span = new Italic(); break;
                    case "u": span = new Underline(); break;
                    case "a":
                        Hyperlink link = new Hyperlink();
                        string href;
                        if (child.Attributes.TryGetValue("href", out href))
                        {
                            link.NavigateUri = new Uri(href, UriKind.RelativeOrAbsolute);
                            link.RequestNavigate += (sender, e) => Process.Start(e.Uri.ToString());
                        }
                        span = link;
                        break;
                    default: span = new Span(); break;
                }
                AddChildren(span.Inlines, child);
                inlines.Add(span);
                if (child.Name == "p")
                    inlines.Add(new LineBreak());
            }
        }
    }
}
