/*
 * Adapts two delegates to SharpZipLib's INameTransform, so callers can rename archive file and
 * directory entries with lambdas.
 */
using System;
using ICSharpCode.SharpZipLib.Core;

namespace Configurator.Utils
{
    class CustomZipNameTransform : INameTransform
    {
        private readonly Func<string, string> _transformFile;
        private readonly Func<string, string> _transformDirectory;

        /// <summary>
        /// Both delegates are required; the interface methods call them without null checks.
        /// </summary>
        public CustomZipNameTransform(Func<string, string> transformFile, Func<string, string> transformDirectory)
        {
            if (transformFile == null)
                throw new ArgumentNullException("transformFile");
            if (transformDirectory == null)
                throw new ArgumentNullException("transformDirectory");

            _transformFile = transformFile;
            _transformDirectory = transformDirectory;
        }

        /// <summary>
        /// Implemented explicitly, so these methods are reachable only through INameTransform.
        /// </summary>
        string INameTransform.TransformFile(string name)
        {
            return _transformFile(name);
        }

        string INameTransform.TransformDirectory(string name)
        {
            return _transformDirectory(name);
        }
    }
}
