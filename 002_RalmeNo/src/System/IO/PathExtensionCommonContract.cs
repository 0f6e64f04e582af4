using System;

namespace System.IO
{
    /// <summary>
    /// Helpers that build and check paths under a base path, adding the rule that only the first
    /// part may be rooted.
    /// </summary>
    public static class PathExtensionCommonContract
    {
        #region Method

        /// <summary>
        /// Combines several strings into path.
        /// </summary>
        /// <param name="paths">The parts of path. paths[0] is the base path. paths[1-n] must not be root paths.</param>
        /// <returns>Path combines from paths.</returns>
        public static string Combine(params string[] paths)
        {
            // A null or empty array fails as an argument-null error, so an empty Combine() call
            // never returns an empty path.
            if (paths == null || paths.Length == 0)
            {
                throw new ArgumentNullException("paths");
            }
            for (int i = 0; i < paths.Length; i++)
            {
                if (paths[i] == null)
                {
                    throw new ArgumentNullException("paths");
                }
                // Index 0 may be rooted; any later rooted part would make Path.Combine discard
                // everything before it, so it is rejected here instead.
                if (i != 0 && Path.IsPathRooted(paths[i]))
                {
                    throw new ArgumentException("Remains paths must not be root path:" + paths[i]);
                }
            }
            return Path.Combine(paths);
        }

        /// <summary>
        /// Checks a sub-path meant to go under a base: it must be non-null, not rooted, not
        /// start with a dot, and hold no ".." part.
        /// </summary>
        public static void ValidUnBasePath(string path)
        {
            if (path == null)
            {
                throw new ArgumentNullException("path");
            }
            if (Path.IsPathRooted(path))
            {
                throw new ArgumentException("Remains paths must not be root path:" + path);
            }
            // Any leading dot is refused, so ".." and "." as well as names like ".hidden" fail, and
            // so does a ".." part further on, as in "a/../../x".
            if (path.StartsWith(".") || Array.IndexOf(path.Split(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar), "..") >= 0)
            {
                throw new ArgumentException("Remains paths must not be safe:" + path);
            }
        }

        #endregion //Method
    }
}
