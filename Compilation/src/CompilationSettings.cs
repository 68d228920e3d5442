/*
 * Holds fixed settings: the ".bin" extension for compiled output and a fixed folder that
 * destExecProjectFilePath joins to a config file name with a backslash.
 */
using Common;



namespace Compilation
{
    public class CompilationSettings
    {
        static readonly string m_BinaryExtention = ".bin";
        public static string    BinaryExtention  { get { return  m_BinaryExtention;} }

        static string destExecProjectFileFolder = "dev:\\Program Files\\aplbrs";

        public static string destExecProjectFilePath(string configFileName)
        {
            return destExecProjectFileFolder + "\\" + configFileName;
        }
    }
}
