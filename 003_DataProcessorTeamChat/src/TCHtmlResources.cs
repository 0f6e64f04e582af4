/*
 * Reads HTML templates embedded in the assembly as manifest resources; each property returns the
 * whole text of the resource whose name is the plug-in's Resources prefix plus the file name.
 */
using System.IO;

namespace Data.Processor.TeamChat
{
    /// <summary>
    /// The HTML templates embedded in the plug-in (src/Resources).
    /// </summary>
    internal static class TCHtmlResources
    {
        internal static string SlackPostFileTemplate_html
        {
            get
            {
                // The stream is opened and read again on every get; nothing is cached.
                return Read("SlackPostFileTemplate.html");
            }
        }

        private static string Read(string name)
        {
            // GetManifestResourceStream returns null for an unknown name, and the StreamReader
            // constructor then throws ArgumentNullException.
            using (Stream stream = typeof(TCHtmlResources).Assembly.GetManifestResourceStream("Data.Processor.TeamChat.Resources." + name))
            using (StreamReader reader = new StreamReader(stream))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
