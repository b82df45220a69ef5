using System;
using System.Collections.Generic;
using System.IO;

namespace TORRIVAN
{
    /// <summary>
    /// Each watched folder is given as object with properties and methods that provide functionality
    /// for auto deleted files and methods to start/stop watching the folder.
    /// </summary>
    public class WatchedFolder
    {
        private string path;
        private bool autoDelete;
        private FileSystemWatcher watcher;

        /// <summary>
        /// Excluded filetypes for TORRIVAN
        /// </summary>
        private static string[] ExcludedExtensions
        {
            get
            {
                // A new array is built on every access. Entries are lowercase and compared
                // without regard to case, so ".EXE" matches ".exe".
                return new string[] { ".asp", ".asx", ".bas", ".bat", ".cer", ".chm", ".cmd", ".com", ".cpl", ".crt", ".csh", ".exe", ".fxp", ".hlp", ".hta", ".inf", ".ins", ".isp", ".js", ".jse", ".ksh", ".lnk", ".mda", ".mdb", ".mdt", ".mdw", ".mde", ".mdz", ".msc", ".msi", ".msp", ".mst", ".ops", ".pif", ".prf", ".prg", ".reg", ".scf", ".scr", ".sct", ".shb", ".shs", ".tmp", ".vb", ".vbe", ".vbs", ".vsmacros", ".vss", ".vst", ".vsw", ".ws", ".wsc", ".wsf", ".wsh" };
            }
        }

        /// <summary>
        /// Maps a file name within the folder (no directory part) to the id of its outbox entry, so
        /// that delete and rename events can find the queued item again.
        /// </summary>
        private Dictionary<string, int> files = new Dictionary<string, int>();

        /// <summary>
        /// Init a new folder to watch.
        /// </summary>
        /// <param name="path"></param>
        public WatchedFolder(string path)
        {
            this.path = path;
            AutoDelete = false;
        }

        public string FolderPath
        {
            get
            {
                return path;
            }
        }
        
        /// <summary>
        /// If set to true, queued files are marked to be deleted automatically.
        /// </summary>
        public bool AutoDelete
        {
            get
            {
                return autoDelete;
            }
            set
            {
                autoDelete = value;
            }
        }

        /// <summary>
        /// Starts watching the folder.
        /// Rescans the folder before starting to watch it.
        /// </summary>
        public void StartWatching()
        {
            if (watcher == null)
            {
                try
                {
                    // The rescan runs before the watcher exists, so files already in the folder
                    // are queued first. A file that also raises a Created event later is skipped
                    // by the name check in watcher_Created.
                    RescanFolder();
                    watcher = new FileSystemWatcher(path);
                    // Only name changes are reported (create, delete, rename). Edits to a file's
                    // content raise no event and do not touch the queue.
                    watcher.NotifyFilter = NotifyFilters.FileName;

                    // 128 KB
                    watcher.InternalBufferSize = 131072;

                    // Events are raised on the form's UI thread, so the files dictionary and the
                    // transfer manager are only touched from that thread by this class.
                    watcher.SynchronizingObject = MainForm.Instance;
                    watcher.Created += new FileSystemEventHandler(watcher_Created);
                    watcher.Deleted += new FileSystemEventHandler(watcher_Deleted);
                    watcher.Renamed += new RenamedEventHandler(watcher_Renamed);
                    watcher.EnableRaisingEvents = true;
                }
                catch
                {
                    // Leaving the watcher null keeps Watching false, so a later StartWatching call
                    // tries again. Outbox changes already made by the rescan are kept.
                    watcher = null;
                }
            }
        }

        
        /// <summary>
        /// Stops watching the folder.
        /// </summary>
        public void StopWatching()
        {
            if (watcher != null)
            {
                watcher.EnableRaisingEvents = false;
                watcher.Dispose();
                watcher = null;
            }
        }

        /// <summary>
        /// Gets a value indicating if the folder is being watched.
        /// </summary>
        /// <returns></returns>
        public bool Watching
        {
            get
            {
                return watcher != null;
            }
        }


        public Dictionary<string, int> Files
        {
            get
            {
                return files;
            }
        }

        private void watcher_Created(object sender, FileSystemEventArgs e)
        {
            // Skip if file is excluded
            if (IsExcludedFile(e.FullPath)) return;

            // Skip if file already exists
            if (files.ContainsKey(e.Name)) return;

            // Add the file in the outbox
            int fileId = TransferManager.Instance.GetNextFileId();
            FileInformation fileInfo = new FileInformation(fileId);
            fileInfo.DocumentName = Path.GetFileNameWithoutExtension(e.FullPath);
            fileInfo.LocalPath = e.FullPath;
            fileInfo.AutoDelete = AutoDelete;
            fileInfo.Application = "TORRIVAN";
            TransferManager.Instance.AddToOutbox(fileInfo);

            // Remeber file
            files.Add(e.Name, fileId);
        }

        private void watcher_Deleted(object sender, FileSystemEventArgs e)
        {
            int fileId;
            if (files.TryGetValue(e.Name, out fileId))
            {
                TransferManager.Instance.RemoveFromOutbox(fileId);
                files.Remove(e.Name);
            }
        }

        private void watcher_Renamed(object sender, RenamedEventArgs e)
        {
            int fileId;
            // Only renames of a known name are handled. A file renamed from an excluded name to an
            // allowed one is not queued by this event.
            if (files.TryGetValue(e.OldName, out fileId))
            {
                // Renaming to an excluded name, such as giving it a hidden attribute or a listed
                // extension, drops the entry as if the file had been deleted.
                if (IsExcludedFile(e.FullPath))
                {
                    TransferManager.Instance.RemoveFromOutbox(fileId);
                    files.Remove(e.OldName);
                }
                else
                {
                    FileInformation fileInfo = TransferManager.Instance.FindFileInOutbox(fileId);
                    if (fileInfo != null)
                    {
                        fileInfo.DocumentName = Path.GetFileNameWithoutExtension(e.FullPath);
                        fileInfo.LocalPath = e.FullPath;
                    }
                    // The entry keeps its file id, so the outbox item is updated in place rather
                    // than queued again.
                    files.Remove(e.OldName);
                    files.Add(e.Name, fileId);
                }
            }
        }

        private void RescanFolder()
        {
            // Get all files
            string[] currentFiles = Directory.GetFiles(path);
            List<string> removed = new List<string>();
            List<string> added = new List<string>();

            // Remove all existing files
            removed.AddRange(files.Keys);
            foreach (string currentFile in currentFiles)
            {
                string filename = Path.GetFileName(currentFile);
                if (files.ContainsKey(filename))
                {
                    // File currently exists, do nothing
                    removed.Remove(filename);
                }
                else
                {
                    // File doesnt exist add it
                    added.Add(filename);
                }
            }

           
            // Remove files that doesnt exist anymore
            foreach (string deletedFile in removed)
            {
                int fileId;
                if (files.TryGetValue(deletedFile, out fileId))
                {
                    TransferManager.Instance.RemoveFromOutbox(fileId);
                    files.Remove(deletedFile);
                }
            }

            // Add new files
            foreach (string addedFile in added)
            {
                string filePath = Path.Combine(path, addedFile);
                // Excluded files are skipped without being recorded, so they are checked again on
                // the next rescan.
                if (!IsExcludedFile(filePath))
                {
                    int fileId = TransferManager.Instance.GetNextFileId();
                    FileInformation fileInfo = new FileInformation(fileId);
                    fileInfo.DocumentName = Path.GetFileNameWithoutExtension(filePath);
                    fileInfo.LocalPath = filePath;
                    fileInfo.AutoDelete = AutoDelete;
                    fileInfo.Application = "TORRIVAN";
                    TransferManager.Instance.AddToOutbox(fileInfo);
                    files.Add(addedFile, fileId);
                }
            }
        }

        /// <summary>
        /// Returns true if the file should be excluded according to business rules.
        /// 
        /// All system and hidden files are excluded, as well as some known executable file extensions.
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        private static bool IsExcludedFile(string path)
        {
            FileAttributes attributes;
            try
            {
                attributes = File.GetAttributes(path);
                // Skip if file is system or hidden
                if ((attributes & (FileAttributes.System | FileAttributes.Hidden)) != 0) return true;
            }
            catch
            {
                // Any failure to read the attributes, such as a file already gone or access
                // denied, counts as excluded, so such a file is never queued.
                return true;
            }

            // Check extension
            string extension = Path.GetExtension(path);
            if (!String.IsNullOrEmpty(extension))
            {
                foreach (string e in ExcludedExtensions)
                {
                    if (String.Equals(extension, e, StringComparison.OrdinalIgnoreCase)) return true;
                }
            }
            return false;
        }



    }
}
