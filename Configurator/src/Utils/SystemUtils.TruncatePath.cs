using System.IO;

namespace Configurator.Utils
{
    public static partial class SystemUtils
    {
        private const string PathEllipsis = "...";

        /// <summary>
        /// Shortens a path to at most maxLength characters for display: the folders after the
        /// root give way to "...", keeping the longest tail of whole folder names, e.g.
        /// "C:\...\Configurations\main.apc".
        /// </summary>
        public static string TruncatePath(string path, int maxLength)
        {
            if (string.IsNullOrEmpty(path) || path.Length <= maxLength)
                return path;
            string root = Path.GetPathRoot(path) ?? string.Empty;
            for (int i = root.Length; i < path.Length; i++)
            {
                if ((path[i] == '\\' || path[i] == '/') && root.Length + PathEllipsis.Length + path.Length - i <= maxLength)
                    return root + PathEllipsis + path.Substring(i);
            }
            // Even the file name is too long: its end is kept.
            return PathEllipsis + path.Substring(path.Length - (maxLength - PathEllipsis.Length));
        }
    }
}
