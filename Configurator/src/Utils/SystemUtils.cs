using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.Core;
using ICSharpCode.SharpZipLib.Zip;

namespace Configurator.Utils
{
    /// <summary>
    /// File and archive operations of the configuration: the .apc and .apb archives, copying with
    /// progress and the deletion of temporary folders.
    /// </summary>
    public static partial class SystemUtils
    {
        private const int BufferSize = 81920;

        /// <summary>
        /// A folder holding this file could not be deleted; the recovery scan passes it over.
        /// </summary>
        public const string DeletionMarkFile = ".delete";

        /// <summary>
        /// The cursor shown while design elements are dragged onto the elements basket.
        /// </summary>
        public static Cursor DragMoveCursor
        {
            get { return Cursors.Hand; }
        }

        /// <summary>
        /// Extracts the whole archive into the folder, reporting progress from 0 to 1 by the bytes
        /// written.
        /// </summary>
        public static void ExtractFromArchive(string archivePath, string destinationFolder, Action<double> progress)
        {
            using (var zip = new ZipFile(archivePath))
            {
                long total = zip.Cast<ZipEntry>().Sum(e => e.Size);
                long done = 0;
                foreach (ZipEntry entry in zip)
                {
                    string path = Path.Combine(destinationFolder, entry.Name);
                    if (entry.IsDirectory)
                    {
                        Directory.CreateDirectory(path);
                        continue;
                    }
                    Directory.CreateDirectory(Path.GetDirectoryName(path));
                    using (Stream input = zip.GetInputStream(entry))
                    using (Stream output = File.Create(path))
                        Copy(input, output, count =>
                        {
                            done += count;
                            if (progress != null && total > 0)
                                progress((double)done / total);
                        });
                }
            }
        }

        /// <summary>
        /// Packs the files into a new archive, naming each entry by its path relative to baseFolder.
        /// </summary>
        public static void CreateArchive(string archivePath, FileSystemInfo[] files, CompressionLevel level,
            string baseFolder, ProgressCallback progressCallback)
        {
            string root = Path.GetFullPath(baseFolder).TrimEnd('\\', '/');
            CreateArchive(archivePath, files, level, new RelativeNameTransform(root), progressCallback);
        }

        /// <summary>
        /// Packs the files (the files of a folder with its subfolders) into a new archive, the
        /// entry names given by nameTransform; a name met twice is stored once. Progress goes to the
        /// callback from 0 to 1. On failure the archive is removed, and the error goes to the
        /// callback, or is thrown when there is none.
        /// </summary>
        public static void CreateArchive(string archivePath, FileSystemInfo[] files, CompressionLevel level,
            INameTransform nameTransform, ProgressCallback progressCallback)
        {
            try
            {
                List<FileInfo> fileList = files.SelectMany(f => f is DirectoryInfo
                    ? ((DirectoryInfo)f).GetFiles("*", SearchOption.AllDirectories)
                    : new[] { (FileInfo)f }).ToList();
                long total = fileList.Sum(f => f.Length);
                long done = 0;
                var names = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

                using (var zip = new ZipOutputStream(File.Create(archivePath)))
                {
                    zip.SetLevel(GetDeflaterLevel(level));
                    foreach (FileInfo file in fileList)
                    {
                        string name = ZipEntry.CleanName(nameTransform.TransformFile(file.FullName));
                        if (!names.Add(name))
                            continue;
                        zip.PutNextEntry(new ZipEntry(name) { DateTime = file.LastWriteTime, Size = file.Length });
                        using (Stream input = file.OpenRead())
                            Copy(input, zip, count =>
                            {
                                done += count;
                                progressCallback.SafeSendProgress((double)done / total);
                            });
                        zip.CloseEntry();
                    }
                }
                progressCallback.SafeSendResult(archivePath);
            }
            catch (Exception ex)
            {
                if (File.Exists(archivePath))
                    File.Delete(archivePath);
                if (progressCallback == null)
                    throw;
                progressCallback.SendError(ex);
            }
        }

        /// <summary>
        /// Copies a file, reporting the bytes copied and the total.
        /// </summary>
        public static void CopyFile(string source, string destination, bool overwrite, Action<long, long> progress)
        {
            using (Stream input = new FileStream(source, FileMode.Open, FileAccess.Read))
            using (Stream output = new FileStream(destination, overwrite ? FileMode.Create : FileMode.CreateNew, FileAccess.Write))
            {
                long total = input.Length;
                long done = 0;
                Copy(input, output, count =>
                {
                    done += count;
                    if (progress != null)
                        progress(done, total);
                });
            }
        }

        /// <summary>
        /// Deletes the folder with its contents. When that fails and markForDeletion is set, the
        /// folder is marked with DeletionMarkFile. Returns whether the folder is gone.
        /// </summary>
        public static bool TryDeleteFolder(string folder, bool markForDeletion)
        {
            try
            {
                Directory.Delete(folder, true);
                return true;
            }
            catch (Exception ex)
            {
                Log.LogError(Log.Level.Warn, "Cannot delete folder " + folder, ex);
                if (markForDeletion)
                {
                    try
                    {
                        File.Create(Path.Combine(folder, DeletionMarkFile)).Close();
                    }
                    catch (Exception markEx)
                    {
                        Log.LogError(Log.Level.Warn, "Cannot mark folder for deletion " + folder, markEx);
                    }
                }
                return false;
            }
        }

        private static int GetDeflaterLevel(CompressionLevel level)
        {
            switch (level)
            {
                case CompressionLevel.NoCompression: return 0;
                case CompressionLevel.Fastest: return 1;
                case CompressionLevel.Maximum: return 9;
                default: return 6;
            }
        }

        private static void Copy(Stream input, Stream output, Action<int> copied)
        {
            var buffer = new byte[BufferSize];
            int count;
            while ((count = input.Read(buffer, 0, buffer.Length)) > 0)
            {
                output.Write(buffer, 0, count);
                copied(count);
            }
        }

        /// <summary>
        /// Names an entry by the file's path under the root folder.
        /// </summary>
        private class RelativeNameTransform : INameTransform
        {
            private readonly string _root;

            public RelativeNameTransform(string root)
            {
                _root = root;
            }

            public string TransformFile(string name)
            {
                return name.StartsWith(_root, StringComparison.OrdinalIgnoreCase) ? name.Substring(_root.Length) : name;
            }

            public string TransformDirectory(string name)
            {
                return TransformFile(name);
            }
        }
    }
}
