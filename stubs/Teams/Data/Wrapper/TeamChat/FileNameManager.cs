// Stands in for Data.Wrapper.TeamChat.FileNameManager: the names Slack files get in OneDrive (characters OneDrive refuses replaced) and the shortening of names whose URL is too long.
using System;
using System.IO;
using System.Linq;
using Data.Wrapper.TeamChat.SPMT;
using Data.Wrapper.Teams;
using File = Util.SlackOfflineAPI.Objects.File;

namespace Data.Wrapper.TeamChat
{
    public class FileNameManager : TMSingleBase<FileNameManager>
    {
        private static readonly char[] invalidCharacters = { '"', '*', ':', '<', '>', '?', '/', '\\', '|', '#', '%' };

        private const int MinimumStemLength = 1;

        // Fills in a missing file type from the name's extension, as Slack reports it (lowercase, no dot).
        public void CaculateFileType(File file)
        {
            if (file == null || !string.IsNullOrEmpty(file.FileType))
            {
                return;
            }
            string extension = Path.GetExtension(file.Name ?? file.Title ?? string.Empty).TrimStart('.').ToLowerInvariant();
            file.FileType = extension.Length > 0 ? extension : "binary";
        }

        // The OneDrive name of a Slack file, also kept as its FormatName; Item2 says whether it differs from the Slack name.
        public (string, ChangedEx) GenerateFileNameEntity(File file, out bool isPreDefinedName, out bool isPostFile)
        {
            isPreDefinedName = string.IsNullOrEmpty(file.Name);
            isPostFile = file.IsPost();
            string name = isPreDefinedName ? (string.IsNullOrEmpty(file.Title) ? file.Id : file.Title) : file.Name;
            string escaped = EscapeName(name);
            file.FormatName = escaped;
            return (escaped, string.Equals(escaped, name, StringComparison.Ordinal) ? ChangedEx.None : ChangedEx.ChangedName);
        }

        // The last segment of fullUrl, cut so that the URL stays under TCConstant.MaxOneDriveUrlLength;
        // the extension and idSuffix (for example "(F1)") are kept at the end of the name.
        public string EscapeLongPath(string fullUrl, string idSuffix = "")
        {
            string url = (fullUrl ?? string.Empty).TrimEnd('/');
            string name = Uri.UnescapeDataString(url.Substring(url.LastIndexOf('/') + 1));
            string extension = Path.GetExtension(name);
            string stem = name.Substring(0, name.Length - extension.Length);
            string suffix = idSuffix ?? string.Empty;
            if (suffix.Length > 0 && stem.EndsWith(suffix, StringComparison.Ordinal))
            {
                stem = stem.Substring(0, stem.Length - suffix.Length);
            }
            int excess = url.Length - (TCConstant.MaxOneDriveUrlLength - 1);
            if (excess > 0)
            {
                stem = stem.Substring(0, Math.Min(stem.Length, Math.Max(MinimumStemLength, stem.Length - excess))).TrimEnd(' ', '.');
            }
            return EscapeName(stem + suffix + extension);
        }

        private static string EscapeName(string name)
        {
            string escaped = new string((name ?? string.Empty).Select(character => invalidCharacters.Contains(character) || char.IsControl(character) ? '_' : character).ToArray()).Trim().TrimEnd('.');
            return string.IsNullOrEmpty(escaped) ? "_" : escaped;
        }
    }
}
