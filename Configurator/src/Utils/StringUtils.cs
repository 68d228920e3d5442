namespace Configurator.Utils
{
    public static class StringUtils
    {
        private const string Elipses = "...";

        /// <summary>
        /// Shortens the text to maxLength characters, its end replaced by "...".
        /// </summary>
        public static string LimitWithElipses(string text, int maxLength)
        {
            if (text == null || text.Length <= maxLength)
                return text;
            return text.Substring(0, maxLength - Elipses.Length) + Elipses;
        }
    }
}
