// Stand-in for the outside library "Common": command-line argument quoting used by Compilation and Configurator.
namespace Common
{
    public static class CommandLine
    {
        /// <summary>Puts a command-line argument in double quotes; an argument already quoted stays as it is.</summary>
        public static string Enquote(string value)
        {
            if (value == null)
                return "\"\"";
            if (value.Length >= 2 && value[0] == '"' && value[value.Length - 1] == '"')
                return value;
            return "\"" + value + "\"";
        }

        /// <summary>Removes the double quotes that surround an argument.</summary>
        public static string TrimQuotes(string value)
        {
            return value == null ? null : value.Trim().Trim('"');
        }
    }
}
