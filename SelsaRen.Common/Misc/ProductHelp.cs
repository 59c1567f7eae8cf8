using System;
using System.Diagnostics;

namespace SelsaRen.Common.Misc
{
    /// <summary>
    /// Opens the product's help pages in the browser.
    /// </summary>
    public static class ProductHelp
    {
        /// <summary>The address of the help's start page; topics are looked up beside it.</summary>
        public static string DefaultHelpUrl { get; set; }

        /// <summary>
        /// Opens <paramref name="url"/> when given, otherwise the page <paramref name="topic"/> beside
        /// <see cref="DefaultHelpUrl"/> (or the start page when the topic is empty).
        /// </summary>
        public static void ShowHelp(string topic, string url)
        {
            string target = url;
            if (string.IsNullOrEmpty(target))
            {
                target = DefaultHelpUrl;
                if (!string.IsNullOrEmpty(target) && !string.IsNullOrEmpty(topic))
                {
                    target = new Uri(new Uri(target), topic).ToString();
                }
            }
            if (string.IsNullOrEmpty(target))
            {
                return;
            }
            Process.Start(new ProcessStartInfo(target) { UseShellExecute = true });
        }
    }
}
