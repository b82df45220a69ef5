/*
 * Runs a queue of chunked document uploads and downloads against the repository web services. It
 * also keeps an outbox of files waiting to be sent, records where checked-out documents were
 * saved, and builds the grid rows and editing forms shown for outbox and transfer entries. Uploads
 * are added by AddDocument or CheckInFile, and downloads by DownloadFiles, as TransferedFile
 * entries in one shared list. ProcessQueuedTransfers then starts queued entries up to
 * Connection.Options.MaxTransfers. Each started entry moves through asynchronous service calls
 * whose completion handlers recover it from UserState, go through ContinueProcessing between
 * chunks, and end in FinishTransfer or CancelFile, which both start further queued entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TORRIVAN.RepositoryControllerService;
using System.IO;
using TORRIVAN.DocumentManagerService;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using TORRIVAN.DocumentFinderService;
using System.Diagnostics;
using SyvaZo.TelneTia.DataObjects;
using FieldTypes = TORRIVAN.DocumentFinderService.FieldTypes;
using TORRIVAN.DocumentSchemaManagerService;

namespace TORRIVAN
{
    public class TransferManager
    {
        /// <summary>
        /// Size in bytes of the buffer each running transfer gets. An upload sends at most this
        /// many bytes per request, and a download asks for at most this many bytes per request.
        /// </summary>
        private static readonly int ChunkSize = 65536;

        /// <summary>
        /// The instance is created on first access. The constructor is private, so this property is
        /// the only way to obtain one.
        /// </summary>
        public static TransferManager Instance
        {
            get
            {
                // Use lazy initialization.
                if (instance == null)
                {
                    instance = new TransferManager();
                }
                return instance;
            }
        }

        /// <summary>
        /// Payload of DocumentAdded, raised by manager_AddDocumentCompleted. MetadataVersionId is
        /// the server's result for the new document, and FolderId is the entry's target folder.
        /// </summary>
        public class DocumentAddedEventArgs : EventArgs
        {
            private int metadataVersionId;
            private int folderId;

            public int MetadataVersionId
            {
                get { return metadataVersionId; }
                set { metadataVersionId = value; }
            }

            public int FolderId
            {
                get { return folderId; }
                set { folderId = value; }
            }

            public DocumentAddedEventArgs(int metadataVersionId, int folderId)
            {
                this.metadataVersionId = metadataVersionId;
                this.folderId = folderId;
            }
        }

        /// <summary>
        /// Payload of DocumentCheckedIn, raised at the end of the check-in chain. MetadataVersionId
        /// is the value returned by CheckIn, which manager_CheckInCompleted stores on the
        /// FileInformation.
        /// </summary>
        public class DocumentCheckedInEventArgs : EventArgs
        {
            private int documentId;
            private int metadataVersionId;

            public int DocumentId
            {
                get { return documentId; }
                set { documentId = value; }
            }

            public int MetadataVersionId
            {
                get { return metadataVersionId; }
                set { metadataVersionId = value; }
            }

            public DocumentCheckedInEventArgs(int documentId, int metadataVersionId)
            {
                this.documentId = documentId;
                this.metadataVersionId = metadataVersionId;
            }
        }

        private static TransferManager instance;
        /// <summary>
        /// True only while ShutdownTransfers runs. It lets ContinueProcessing, FinishTransfer and
        /// CancelFile close waitForm once no entry is left Pausing.
        /// </summary>
        private bool shuttingDown;
        /// <summary>
        /// Modal dialog shown by ShutdownTransfers. It is created only when some entry is still
        /// Pausing, and it is closed only while shuttingDown is set.
        /// </summary>
        private WaitForm waitForm;
        /// <summary>
        /// Set while the "cannot be read" message box is open. MessageBox.Show is modal and keeps
        /// pumping messages, so another failure handled meanwhile shows no second box.
        /// </summary>
        private bool suppressAccessMessage;
        private bool suppressOpenMessage;
        private bool suppressUploadMessage;
        /// <summary>
        /// Source of FileInformation ids. SaveConfig persists it, LoadConfig restores it and Clear
        /// resets it to 1.
        /// </summary>
        private int nextFileId = 1;
        /// <summary>
        /// Files waiting to be sent. AddToOutbox appends here, and CancelFile moves an upload back
        /// here after its third failed attempt.
        /// </summary>
        private List<FileInformation> outbox = new List<FileInformation>();
        /// <summary>
        /// Every upload and download in any state. Finished, cancelled and failed entries stay here
        /// until ClearCompleted removes them.
        /// </summary>
        private List<TransferedFile> transferedFiles = new List<TransferedFile>();
        /// <summary>
        /// Maps DocumentId to the local path of a download made with CheckOut set. A later checkout
        /// of the same document overwrites the earlier path.
        /// </summary>
        private Dictionary<int, string> checkedOutFiles = new Dictionary<int, string>();
        private List<WatchedFolder> watchedFolders = new List<WatchedFolder>();

        private TransferManager()
        {
        }

        /// <summary>
        /// Returns the current value and then increments it, so the first call after construction
        /// or Clear returns 1.
        /// </summary>
        public int GetNextFileId()
        {
            return nextFileId++;
        }

        /// <summary>
        /// Only Active entries count. Pausing ones, whose last request is still in flight, do not.
        /// </summary>
        public bool IsTransfering
        {
            get { return transferedFiles.Exists(file => { if (file.State == TransferState.Active) return true; else return false; }); }
        }

        public bool HasPausedTransfers
        {
            get { return transferedFiles.Exists(file => { if (file.State == TransferState.Pausing || file.State == TransferState.Paused) return true; else return false; }); }
        }

        /// <summary>
        /// Percentage across all uploads that are not cancelled or failed. Each file adds 1024 to
        /// the total, and those 1024 are only credited once the entry is Completed. This keeps a
        /// file whose bytes are all sent, but whose final add or check-in calls are still running,
        /// below 100. Example: one 3072-byte file fully sent gives 3072 * 100 / 4096 = 75; once
        /// Completed it gives 4096 / 4096 = 100. The result is -1 when nothing has been counted,
        /// including when there are no uploads.
        /// </summary>
        public int SendingProgress
        {
            get
            {
                double total = 0;
                double done = 0;

                foreach (TransferedFile file in transferedFiles)
                {
                    if (file.Sending && file.State != TransferState.Cancelled && file.State != TransferState.Failed)
                    {
                        total += file.TotalSize + 1024;
                        done += file.TransferedSize;

                        if (file.State == TransferState.Completed) // add progress for last part of upload
                            done += 1024;
                    }
                }

                if (done == 0)
                    return -1;
                else
                    return (int)(done * 100 / total);
            }
        }

        public event EventHandler<DocumentAddedEventArgs> DocumentAdded;

        /// <summary>
        /// The event is raised only when it has subscribers.
        /// </summary>
        private void OnDocumentAdded(object sender, DocumentAddedEventArgs e)
        {
            if (DocumentAdded != null)
                DocumentAdded(sender, e);
        }

        public event EventHandler<DocumentCheckedInEventArgs> DocumentCheckedIn;

        private void OnDocumentCheckedIn(object sender, DocumentCheckedInEventArgs e)
        {
            if (DocumentCheckedIn != null)
                DocumentCheckedIn(sender, e);
        }

        /// <summary>
        /// Wraps the outbox entry in a new upload. Failed and RetryCount are reset so a previously
        /// failed entry again gets three attempts. The size is measured now, so SendingProgress
        /// counts the file before its upload starts.
        /// </summary>
        public void AddDocument(FileInformation info)
        {
            TransferedFile file = new TransferedFile();
            file.FileInformation = info;
            file.Sending = true;

            info.Failed = false;
            info.RetryCount = 0;

            UpdateFileSize(file);

            transferedFiles.Add(file);

            ProcessQueuedTransfers();
        }

        /// <summary>
        /// Measures TempPath when set, otherwise LocalPath. When neither is set, as for a check-in
        /// without a new local file, TotalSize is left unchanged.
        /// </summary>
        private void UpdateFileSize(TransferedFile file)
        {
            string path;

            if (file.FileInformation.TempPath == null)
                path = file.FileInformation.LocalPath;
            else
                path = file.FileInformation.TempPath;

            if (path != null)
            {
                FileInfo fi = new FileInfo(path);
                file.TotalSize = fi.Length;
            }
        }

        /// <summary>
        /// Starts an upload that ProcessQueuedTransfers has just made Active. With no LocalPath
        /// there is no content to send, so the final CheckIn or AddDocumentWithDCC call is made at
        /// once with Guid.Empty. Otherwise an upload token sized to the file is requested, and
        /// controller_CreateUploadTokenCompleted continues the flow. The entry is passed as
        /// userState so every completion handler can recover it.
        /// </summary>
        private void BeginUpload(TransferedFile file)
        {
            if (file.FileInformation.LocalPath == null)
            {
                // this is a checkin of a file without new local path

                FileInformation info = file.FileInformation;
                DocumentManager manager = new DocumentManager();

                Connection.AuthenticateService(manager);

                if (file.CheckIn)
                {
                    manager.CheckInCompleted += new CheckInCompletedEventHandler(manager_CheckInCompleted);
                    manager.CheckInAsync(
                        Guid.Empty, // There is no temp file. Use shared temp file (Guid.Empty) instead.
                        false, // There is no need to move and create temp path for new file
                        null,
                        info.DocumentName,
                        info.MetadataVersionId,
                        info.EmailNotify,
                        file);
                }
                else
                {
                    // Snapshot id of the target folder, taken from MainForm and passed along with
                    // the add call.
                    Guid folderSnapshotId = MainForm.Instance.GetFolderSnapshotId(info.FolderId);

                    manager.AddDocumentWithDCCCompleted += new AddDocumentWithDCCCompletedEventHandler(manager_AddDocumentCompleted);
                    manager.AddDocumentWithDCCAsync(
                        info.DCC,
						info.FolderId,
						info.DocumentSchemaId,
						info.DocumentName,
						info.Metadata,
						Guid.Empty, // There is no temp file. Use shared temp file (Guid.Empty) instead.
						null,
                        folderSnapshotId,
						info.EmailNotify,
                        info.DocumentTitle,
                        info.DocumentDate,
                        info.OldDCC,
						file);
                }
                
                // Stops here because the service call above already finishes the transfer without
                // any token or chunks.
                return;
            }

            // TempPath defaults to LocalPath, so reading, AutoDelete and cancel cleanup all work
            // on TempPath. While the two paths are equal, CancelFile's delete branch never removes
            // the user's own file.
            if (file.FileInformation.TempPath == null)
                file.FileInformation.TempPath = file.FileInformation.LocalPath;

            // Measured again here because this may be a retry, and the file may have changed since
            // it was queued.
            FileInfo fi = new FileInfo(file.FileInformation.TempPath);
            file.TotalSize = fi.Length;

            RepositoryController controller = new RepositoryController();
            Connection.AuthenticateService(controller);
            controller.CreateUploadTokenCompleted += new CreateUploadTokenCompletedEventHandler(controller_CreateUploadTokenCompleted);
            controller.CreateUploadTokenAsync(file.TotalSize, file);
        }

        /// <summary>
        /// Continues an upload once its token has been issued. A service error goes to CancelFile
        /// as a failure, which may queue the upload again. Next the source is opened for reading
        /// and the buffer is allocated, and ContinueProcessing either sends the first chunk or
        /// parks the entry if it was paused meanwhile.
        /// </summary>
        void controller_CreateUploadTokenCompleted(object sender, CreateUploadTokenCompletedEventArgs e)
        {
            TransferedFile file = (TransferedFile)e.UserState;

            if (e.Error != null)
            {
                CancelFile(file, true);
                return;
            }

            // A cancel may arrive while the token request is in flight; the file is then not opened.
            if (file.State == TransferState.Cancelled || file.State == TransferState.Failed)
                return;

            // The token identifies this upload in every chunk request and in the final add or
            // check-in call.
            file.Token = e.Result;

            try
            {
                // Fails when the file is missing or locked by another application.
                file.Stream = File.OpenRead(file.FileInformation.TempPath);
            }
            catch (System.Exception)
            {
                if (!suppressAccessMessage)
                {
                    suppressAccessMessage = true;
                    MessageBox.Show(
                        MainForm.Instance,
                        string.Format("The document '{0}' cannot be read. Make sure it's not opened for editing and try sending it again.", file.FileInformation.DocumentName),
                        "Error",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                    suppressAccessMessage = false;
                }

                // Set to 2 so CancelFile's increment reaches 3, which is not below 3. The entry
                // therefore goes straight back to the outbox with Failed set instead of being
                // retried.
                file.FileInformation.RetryCount = 2;
                CancelFile(file, true);
                return;
            }

            // The buffer is allocated only after the stream has opened, so a failed open leaves no
            // buffer behind.
            file.Buffer = new byte[ChunkSize];

            ContinueProcessing(file);
        }

        /// <summary>
        /// Performs one step of a transfer loop. For an upload it reads the next slice of the
        /// stream and either sends it or, at end of stream, makes the final CheckIn or
        /// AddDocumentWithDCC call with the token. For a download it asks for the next slice
        /// starting at TransferedSize. Each request's completion handler calls ContinueProcessing,
        /// which calls this method again while the entry stays Active.
        /// </summary>
        private void ProcessChunk(TransferedFile file)
        {
            if (file.Sending)
            {
                // An empty file reads 0 on the first call and goes straight to the final call.
                int read = file.Stream.Read(file.Buffer, 0, file.Buffer.Length);

                if (read > 0) // chunk of size available 
                {
                    byte[] buff;

                    // A full read sends the shared buffer as it is. A short read is copied into an
                    // array of exactly that length so only real bytes are sent. Example: a
                    // 70000-byte file sends 65536 bytes from the buffer, then a copied array of
                    // 4464 bytes.
                    if (read == file.Buffer.Length)
                    {
                        buff = file.Buffer;
                    }
                    else
                    {
                        buff = new byte[read];
                        Array.Copy(file.Buffer, buff, read);
                    }

                    // Records the size of the slice in flight.
                    // controller_UploadFileDataChunkCompleted adds it to TransferedSize only after
                    // the server accepts it.
                    file.ChunkSize = read;

                    // A SpeedSize of zero marks the start of a new rate window, so its start time
                    // is stamped before the first bytes are counted.
                    if (file.SpeedSize == 0)
                        file.SpeedDate = DateTime.Now;

                    file.SpeedSize += read;

                    RepositoryController controller = new RepositoryController();
                    Connection.AuthenticateService(controller);
                    controller.UploadFileDataChunkCompleted += new UploadFileDataChunkCompletedEventHandler(controller_UploadFileDataChunkCompleted);
                    controller.UploadFileDataChunkAsync(file.Token, buff, file);
                }
                else
                {
                    // End of stream: every chunk has been accepted, and the server now builds the
                    // document from the token.
                    FileInformation info = file.FileInformation;
                    DocumentManager manager = new DocumentManager();
                    Connection.AuthenticateService(manager);

                    if (file.CheckIn)
                    {
                        RepositoryController controller = new RepositoryController();
                        Connection.AuthenticateService(controller);

                        manager.CheckInCompleted += new CheckInCompletedEventHandler(manager_CheckInCompleted);
                        manager.CheckInAsync(
                            file.Token,
                            false, // there is no need to move(we already have temp path)
                            Path.GetFileName(info.LocalPath),
                            info.DocumentName,
                            info.MetadataVersionId,
                            info.EmailNotify,
                            file);
                    }
                    else
                    {
                        // Same add call as the no-local-file path in BeginUpload, but with the
                        // real token and file name.
                        Guid folderSnapshotId = MainForm.Instance.GetFolderSnapshotId(info.FolderId);

                        manager.AddDocumentWithDCCCompleted += new AddDocumentWithDCCCompletedEventHandler(manager_AddDocumentCompleted);
                        manager.AddDocumentWithDCCAsync(
                            info.DCC,
							info.FolderId,
							info.DocumentSchemaId,
							info.DocumentName,
							info.Metadata,
							file.Token,
							Path.GetFileName(info.LocalPath),
                            folderSnapshotId,
							info.EmailNotify,
                            info.DocumentTitle,
                            info.DocumentDate,
                            info.OldDCC,
							file);
                    }
                }
            }
            else
            {
                // Remaining bytes, capped at the buffer length. Example: TotalSize 70000 and
                // TransferedSize 65536 ask for 4464 bytes.
                file.ChunkSize = (int)Math.Min(file.TotalSize - file.TransferedSize, file.Buffer.Length);
                RepositoryController controller = new RepositoryController();
                Connection.AuthenticateService(controller);
                controller.GetFileDataChunkCompleted += new GetFileDataChunkCompletedEventHandler(controller_GetFileDataChunkCompleted);

                // chunkSize is passed here to prevent the chunk buffer from being resized inside the webmethod
                // due to imprecise array copying by chunked xml web requests.
                controller.GetFileDataChunkAsync(file.Token, file.Buffer, file.TransferedSize, file.ChunkSize, file);
            }
        }

        /// <summary>
        /// First step after a successful CheckIn. The chain runs CheckIn, then UpdateTitleAndDate,
        /// then SetMetadata when Metadata is set, then MoveLinks when MoveLinks is set, and ends in
        /// FinishTransfer and DocumentCheckedIn. An error at any step goes to CancelFile as a
        /// failure. That can queue the whole upload again, from token through check-in.
        /// </summary>
        void manager_CheckInCompleted(object sender, CheckInCompletedEventArgs e)
        {
            TransferedFile file = (TransferedFile)e.UserState;
            FileInformation info = file.FileInformation;

            if (e.Error != null)
            {
                CancelFile(file, true);
                return;
            }

            // The new metadata version id from CheckIn is stored here because the later steps and
            // the DocumentCheckedIn event all use it.
            info.MetadataVersionId = e.Result;

            DocumentManager manager = new DocumentManager();
            Connection.AuthenticateService(manager);
            manager.UpdateTitleAndDateCompleted += new UpdateTitleAndDateCompletedEventHandler(manager_UpdateTitleAndDateCompleted);

            manager.UpdateTitleAndDateAsync(e.Result, info.DocumentTitle, info.DocumentDate, info.OldDCC, file);
        }

        /// <summary>
        /// Chooses the next step of the check-in chain: SetMetadata when there is metadata, else
        /// MoveLinks when requested, else finish at once.
        /// </summary>
        void manager_UpdateTitleAndDateCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            TransferedFile file = (TransferedFile)e.UserState;
            FileInformation info = file.FileInformation;

            if (e.Error != null)
            {
                CancelFile(file, true);
                return;
            }

            DocumentManager manager = new DocumentManager();
            Connection.AuthenticateService(manager);

            if (info.Metadata != null)
            {
                manager.SetMetadataCompleted += new SetMetadataCompletedEventHandler(manager_SetMetadataCompleted);
                manager.SetMetadataAsync(
                    info.MetadataVersionId,
                    info.DocumentSchemaId,
                    info.DocumentName,
                    info.Metadata,
                    true,
                    file);
            }
            else if (info.MoveLinks)
            {
                manager.MoveLinksCompleted += new MoveLinksCompletedEventHandler(manager_MoveLinksCompleted);
                manager.MoveLinksAsync(
                    info.MetadataVersionId,
                    info.MoveLinksAllVersions,
                    file);
            }
            else
            {
                FinishTransfer(file);

                OnDocumentCheckedIn(this, new DocumentCheckedInEventArgs(info.DocumentId, info.MetadataVersionId));
            }            
        }

        /// <summary>
        /// SetMetadata is done. MoveLinks still runs after it when requested.
        /// </summary>
        void manager_SetMetadataCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            TransferedFile file = (TransferedFile)e.UserState;
            FileInformation info = file.FileInformation;

            if (e.Error != null)
            {
                CancelFile(file, true);
                return;
            }

            if (info.MoveLinks)
            {
                DocumentManager manager = new DocumentManager();
                Connection.AuthenticateService(manager);
                manager.MoveLinksCompleted += new MoveLinksCompletedEventHandler(manager_MoveLinksCompleted);
                manager.MoveLinksAsync(
                    info.MetadataVersionId,
                    info.MoveLinksAllVersions,
                    file);
            }
            else
            {
                FinishTransfer(file);

                OnDocumentCheckedIn(this, new DocumentCheckedInEventArgs(info.DocumentId, info.MetadataVersionId));
            }
        }

        /// <summary>
        /// Last step of the check-in chain. It is reached either from UpdateTitleAndDate or from
        /// SetMetadata.
        /// </summary>
        void manager_MoveLinksCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            TransferedFile file = (TransferedFile)e.UserState;
            FileInformation info = file.FileInformation;

            if (e.Error != null)
            {
                CancelFile(file, true);
                return;
            }

            FinishTransfer(file);

            OnDocumentCheckedIn(this, new DocumentCheckedInEventArgs(info.DocumentId, info.MetadataVersionId));
        }

        /// <summary>
        /// Shared completion for uploads and downloads. It marks the entry Completed, closes its
        /// stream and drops its buffer and metadata, so a finished entry keeps only what the
        /// transfer grid shows. It then cleans up local files and checks for shutdown. Last, it
        /// starts queued transfers, because this entry no longer holds a slot.
        /// </summary>
        private void FinishTransfer(TransferedFile file)
        {
            file.BytesPerSecond = 0;
            file.State = TransferState.Completed;
            file.CompletedDate = DateTime.Now;

            if (file.Stream != null)
                file.Stream.Close();

            file.Buffer = null;
            // Because Metadata is cleared here, GetTransferedDocuments shows no metadata columns
            // for completed entries.
            file.FileInformation.Metadata = null;
            file.FileInformation.HasMetadata = false;

            // Entries without LocalPath had no local file. A sent file with AutoDelete has its
            // TempPath removed, and a download has its '.part' file renamed to the final path. A
            // failed removal is ignored; a failed rename leaves the '.part' file and the download
            // Failed.
            if (file.FileInformation.LocalPath != null)
            {
                if (file.Sending && file.FileInformation.AutoDelete)
                {
                    try
                    {
                        File.Delete(file.FileInformation.TempPath);
                    }
                    catch { }
                }
                else if (!file.Sending && file.FileInformation.TempPath != file.FileInformation.LocalPath)
                {
                    try
                    {
                        // If a file already exists at LocalPath by now, File.Move throws and the
                        // download ends Failed.
                        File.Move(file.FileInformation.TempPath, file.FileInformation.LocalPath);
                    }
                    catch
                    {
                        file.State = TransferState.Failed;
                    }
                }
            }

            // A file paused at shutdown may end here instead of in ContinueProcessing.
            if (shuttingDown && CanShutdown)
                waitForm.Close();

            // A slot is now free, so a queued transfer can start.
            ProcessQueuedTransfers();
        }

        /// <summary>
        /// Handles one received download slice. It writes ChunkSize bytes to the '.part' stream,
        /// advances TransferedSize and updates the rate. When all bytes are in it finishes the
        /// transfer, otherwise it asks for the next slice through ContinueProcessing.
        /// </summary>
        private void controller_GetFileDataChunkCompleted(object sender, GetFileDataChunkCompletedEventArgs e)
        {
            TransferedFile file = (TransferedFile)e.UserState;

            if (e.Error != null)
            {
                CancelFile(file, true);
                return;
            }

            // A cancel during the request has already closed the stream, so the data is dropped.
            if (file.State == TransferState.Cancelled || file.State == TransferState.Failed)
                return;

            // Only ChunkSize bytes are written, matching the slice that was requested, whatever
            // the returned buffer's length.
            file.Stream.Write(e.buffer, 0, file.ChunkSize);
            file.TransferedSize += file.ChunkSize;

            if (file.SpeedSize == 0)
                file.SpeedDate = DateTime.Now;

            file.SpeedSize += file.ChunkSize;

            double total;
            // The rate is measured over a window of at least one second, after which the window
            // restarts. Before the first full window, a provisional rate is taken from the partial
            // one; the total > 0 test skips this if no time has passed or the clock went backwards.
            // Example: 196608 bytes in 1.5 s gives 131072 bytes per second.
            if ((total = (DateTime.Now - file.SpeedDate).TotalSeconds) >= 1)
            {
                file.BytesPerSecond = (int)(file.SpeedSize / (DateTime.Now - file.SpeedDate).TotalSeconds);
                file.SpeedSize = 0;
            }
            else if (file.BytesPerSecond == 0 && total > 0)
                file.BytesPerSecond = (int)(file.SpeedSize / (DateTime.Now - file.SpeedDate).TotalSeconds);

            // Exact equality ends the loop. A zero-byte document asks for 0 bytes once and then
            // finishes here with 0 == 0.
            if (file.TransferedSize == file.TotalSize)
            {
                FinishTransfer(file);

                // Opened only if FinishTransfer left the entry Completed, which means the '.part'
                // rename succeeded.
                if (file.OpenAfterDownload && file.State == TransferState.Completed)
                {
                    try
                    {
                        Process.Start(file.FileInformation.LocalPath);
                    }
                    catch
                    {
                        // Same pattern as suppressAccessMessage: while this warning is open, other
                        // failures to open a file show no further box.
                        if (!suppressOpenMessage)
                        {
                            suppressOpenMessage = true;
                            DontShowMessageBox.Show(
                                MainForm.Instance, 
                                "OpenAfterDownload", 
                                string.Format("The document '{0}' was successfully downloaded but it couldn't be opened. Make sure you have installed an application which supports this file type.", file.FileInformation.DocumentName),
                                "Warning",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
                            suppressOpenMessage = false;
                        }
                    }
                }
            }
            else
                ContinueProcessing(file);
        }

        /// <summary>
        /// Handles one accepted upload slice. TransferedSize is advanced only now that the server
        /// has confirmed it. The rate is computed the same way as for downloads, except that
        /// SpeedSize already counted this slice when it was sent. There is no state check here,
        /// because ContinueProcessing stops any entry that is no longer Active.
        /// </summary>
        private void controller_UploadFileDataChunkCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            TransferedFile file = (TransferedFile)e.UserState;

            if (e.Error != null)
            {
                CancelFile(file, true);
                return;
            }

            file.TransferedSize += file.ChunkSize;

            double total;
            if ((total = (DateTime.Now - file.SpeedDate).TotalSeconds) >= 1)
            {
                file.BytesPerSecond = (int)(file.SpeedSize / (DateTime.Now - file.SpeedDate).TotalSeconds);
                file.SpeedSize = 0;
            }
            else if (file.BytesPerSecond == 0 && total > 0)
                file.BytesPerSecond = (int)(file.SpeedSize / (DateTime.Now - file.SpeedDate).TotalSeconds);

            ContinueProcessing(file);
        }

        /// <summary>
        /// Runs between chunks, when no request of this entry is in flight. Pausing becomes Paused
        /// and the loop stops, and Active sends the next chunk. Any other state, such as Cancelled,
        /// Failed or Completed, ends the loop without further action.
        /// </summary>
        private void ContinueProcessing(TransferedFile file)
        {
            if (file.State == TransferState.Pausing)
            {
                file.State = TransferState.Paused;

                // The last entry to reach Paused during shutdown closes the wait dialog.
                if (shuttingDown && CanShutdown)
                {
                    waitForm.Close();
                }
            }
            else if (file.State == TransferState.Active)
                ProcessChunk(file);
        }

        /// <summary>
        /// Completion of AddDocumentWithDCC, the final call for a new document. On success the
        /// transfer finishes and DocumentAdded carries the server's new id.
        /// </summary>
        void manager_AddDocumentCompleted(object sender, AddDocumentWithDCCCompletedEventArgs e)
        {
            TransferedFile file = (TransferedFile)e.UserState;

            if (e.Error != null)
            {
                CancelFile(file, true);
                return;
            }

            FinishTransfer(file);

            OnDocumentAdded(this, new DocumentAddedEventArgs(e.Result, file.FileInformation.FolderId));
        }

        /// <summary>
        /// Appends without checking for an entry with the same FileId.
        /// </summary>
        public void AddToOutbox(FileInformation info)
        {
            outbox.Add(info);
        }

        /// <summary>
        /// Builds one grid row per outbox entry. The row's MetadataVersionId holds the local
        /// FileId. Each value goes to DataColumns[column.ColumnIndex], so every ColumnIndex must be
        /// below fields.Length. System columns come from FileInformation, and other columns come
        /// from Metadata matched on MetadataFieldId.
        /// </summary>
        public DocumentData[] GetOutboxDocuments(TORRIVAN.DocumentFinderService.FieldDefinition[] fields)
        {
            List<TORRIVAN.DocumentFinderService.DocumentData> documents = new List<TORRIVAN.DocumentFinderService.DocumentData>();

            foreach (FileInformation info in outbox)
            {
                TORRIVAN.DocumentFinderService.DocumentData data = new TORRIVAN.DocumentFinderService.DocumentData();
                data.MetadataVersionId = info.FileId;
                data.DocumentSchemaId = info.DocumentSchemaId;
                data.DataColumns = new object[fields.Length];

                TORRIVAN.DocumentManagerService.FieldWithValue field;

                foreach (TORRIVAN.DocumentFinderService.FieldDefinition column in fields)
                {
                    object o = null;

                    if (column.IsSystem)
                    {
                        switch ((SyvaZo.TelneTia.DataObjects.SystemFieldType)column.SystemFieldId)
                        {
                            case SystemFieldType.GoingTo:
                                o = info.ServerLocation;
                                break;

                            case SystemFieldType.ComingFrom:
                                // An entry with no local path shows the fixed text "Offline
                                // Document".
                                if (info.LocalPath == null)
                                    o = "Offline Document";
                                else
                                    o = Path.GetDirectoryName(info.LocalPath);
                                break;

                            case SystemFieldType.Type:
                                o = info.TypeName;
                                break;

                            case SystemFieldType.FileType:
                                // Path.GetExtension gives null for a null path and "" for a name
                                // without an extension, and both show "unknown". Example:
                                // "plan.DWG" shows "DWG".
                                string extension = Path.GetExtension(info.LocalPath);
                                if (string.IsNullOrEmpty(extension))
                                    o = "unknown";
                                else
                                    o = extension.TrimStart('.');
                                break;

                            case SystemFieldType.DocumentName:
                                o = info.DocumentName;
                                break;

                            case SystemFieldType.TransferStatus:
                                // A failed entry shows the failed status. Any other is ready to
                                // send only when both metadata and a location are set.
                                if (info.Failed)
                                    o = (int)(TransferStatus.Failed);
                                else
                                    o = (int)((info.HasMetadata && info.HasLocation) ? TransferStatus.ReadyToSend : TransferStatus.InformationRequired);
                                break;
                            // Other system fields stay null in the outbox grid.
                            default:
                                break;
                        }
                    }
                    else
                    {
                        if (info.Metadata != null)
                        {
                            // A dropdown value makes ValueFromField call the schema service once
                            // per cell.
                            field = Array.Find(info.Metadata, f => f.FieldId == column.MetadataFieldId);

                            if (field != null)
                                o = ValueFromField(column, field);
                        }
                    }

                    data.DataColumns[column.ColumnIndex] = o;
                }

                documents.Add(data);
            }

            return documents.ToArray();
        }

        /// <summary>
        /// Returns the first entry with this FileId, or null when there is none.
        /// </summary>
        public FileInformation FindFileInOutbox(int fileId)
        {
            foreach (FileInformation info in outbox)
            {
                if (info.FileId == fileId)
                    return info;
            }

            return null;
        }

        /// <summary>
        /// Uses the schema the file already has.
        /// </summary>
        public ColumnsWithValues GetFileDetails(FileInformation info)
        {
            return GetFileDetailsForSchema(info, info.DocumentSchemaId);
        }

        /// <summary>
        /// Builds the single-document editing form for a schema. The columns are the schema's
        /// system fields, then Title and Date, then DCC when allowed, then the schema's non-system
        /// fields. ColumnIndex is renumbered to match that order, and one row is filled from the
        /// file's Metadata and FileInformation. Schema id 0 gives no columns and an empty row. Each
        /// call makes a synchronous schema service call, plus one per dropdown value.
        /// </summary>
        public ColumnsWithValues GetFileDetailsForSchema(FileInformation info, int documentSchemaId)
        {
            ColumnsWithValues columns = new ColumnsWithValues();

            if (documentSchemaId != 0)
            {
                DocumentSchemaManager schemaManager = new DocumentSchemaManager();
                Connection.AuthenticateService(schemaManager);
                TORRIVAN.DocumentSchemaManagerService.FieldDefinition[] fields = schemaManager.GetDocumentDetailsFields(documentSchemaId);

                List<TORRIVAN.DocumentFinderService.FieldDefinition> columnList = new List<TORRIVAN.DocumentFinderService.FieldDefinition>();

                foreach (TORRIVAN.DocumentSchemaManagerService.FieldDefinition field in fields)
                {
                    if (field.IsSystem)
                    {
                        columnList.Add(StructureConverter.ConvertFieldDefinition(field));
                    }
                }

                TORRIVAN.DocumentFinderService.FieldDefinition titleColumn = new TORRIVAN.DocumentFinderService.FieldDefinition();
                titleColumn.AllowEdit = true;
                titleColumn.DisplayFormat = new TORRIVAN.DocumentFinderService.DisplayFormat();
                titleColumn.HeaderText = SystemFieldsInfo.GetHeaderName((int)SystemFieldType.DocumentTitle);
                titleColumn.IsSystem = true;
                titleColumn.NotRequiredInSchemas = new int[0];
                // Listing only documentSchemaId makes the title required in this schema.
                titleColumn.RequiredInSchemas = new int[] { documentSchemaId };
                titleColumn.SystemFieldId = (int)SystemFieldType.DocumentTitle;
                titleColumn.Type = FieldTypes.Text;

                columnList.Add(titleColumn);

                TORRIVAN.DocumentFinderService.FieldDefinition dateColumn = new TORRIVAN.DocumentFinderService.FieldDefinition();
                dateColumn.AllowEdit = true;
                dateColumn.DisplayFormat = new TORRIVAN.DocumentFinderService.DisplayFormat();
                // Dates in this column are shown as month/day/year.
                dateColumn.DisplayFormat.DateOrNegativeFormat = "MM/dd/yyyy";
                dateColumn.HeaderText = SystemFieldsInfo.GetHeaderName((int)SystemFieldType.DocumentDate);
                dateColumn.IsSystem = true;
                dateColumn.NotRequiredInSchemas = new int[0];
                dateColumn.RequiredInSchemas = new int[] { documentSchemaId };
                dateColumn.SystemFieldId = (int)SystemFieldType.DocumentDate;
                dateColumn.Type = FieldTypes.Date;
                
                columnList.Add(dateColumn);

                // The DCC column is shown only with copy permission, is optional in this schema and
                // takes at most 12 characters.
                if (Connection.CheckAccess(Common.Operations.copy_documents))
                {
                    TORRIVAN.DocumentFinderService.FieldDefinition dccColumn = new TORRIVAN.DocumentFinderService.FieldDefinition();
                    dccColumn.AllowEdit = true;
                    dccColumn.DisplayFormat = new TORRIVAN.DocumentFinderService.DisplayFormat();
                    dccColumn.MaxCharCount = 12;
                    dccColumn.HeaderText = SystemFieldsInfo.GetHeaderName((int)SystemFieldType.OLDDCC);
                    dccColumn.IsSystem = true;
                    dccColumn.NotRequiredInSchemas = new int[] { documentSchemaId };
                    dccColumn.RequiredInSchemas = new int[0];
                    dccColumn.SystemFieldId = (int)SystemFieldType.OLDDCC;
                    dccColumn.Type = FieldTypes.Text;

                    columnList.Add(dccColumn);
                }

                foreach (TORRIVAN.DocumentSchemaManagerService.FieldDefinition field in fields)
                {
                    if (!field.IsSystem)
                    {
                        columnList.Add(StructureConverter.ConvertFieldDefinition(field));
                    }
                }

                // ColumnIndex is rewritten to each column's position in this list, so DataColumns
                // and every lookup by ColumnIndex below refer to the same slots.
                for (int i = 0; i < columnList.Count; i++)
                {
                    columnList[i].ColumnIndex = i;
                }

                columns.Columns = columnList.ToArray();
            }
            else
            {
                columns.Columns = new TORRIVAN.DocumentFinderService.FieldDefinition[0];
            }
            
            columns.DocumentValues = new DocumentData[1];
            columns.DocumentValues[0] = new DocumentData();
            columns.DocumentValues[0].MetadataVersionId = info.FileId;
            columns.DocumentValues[0].DocumentSchemaId = documentSchemaId;
            columns.DocumentValues[0].DataColumns = new object[columns.Columns.Length];

            if (info.Metadata != null)
            {
                foreach (TORRIVAN.DocumentManagerService.FieldWithValue fwv in info.Metadata)
                {
                    // Metadata entries with no matching column are left out of the row.
                    TORRIVAN.DocumentFinderService.FieldDefinition column = Array.Find(columns.Columns, f => f.MetadataFieldId == fwv.FieldId);
                    if (column != null)
                    {
                        columns.DocumentValues[0].DataColumns[column.ColumnIndex] = ValueFromField(column, fwv);
                    }
                }
            }
            
            TORRIVAN.DocumentFinderService.FieldDefinition c;

            // These system values are written after the metadata values, so they take precedence
            // in any slot both touch.
            c = Array.Find(columns.Columns, f => f.IsSystem && f.SystemFieldId == (int)SystemFieldType.DocumentName);
            if (c != null)
            {
                columns.DocumentValues[0].DataColumns[c.ColumnIndex] = info.DocumentName;
            }


            c = Array.Find(columns.Columns, f => f.IsSystem && f.SystemFieldId == (int)SystemFieldType.DocumentTitle);
            if (c != null)
            {
                columns.DocumentValues[0].DataColumns[c.ColumnIndex] = info.DocumentTitle;
            }

            c = Array.Find(columns.Columns, f => f.IsSystem && f.SystemFieldId == (int)SystemFieldType.DocumentDate);
            // DateTime.MinValue counts as "no date" and leaves the cell null.
            if (c != null && info.DocumentDate != DateTime.MinValue)
            {
                columns.DocumentValues[0].DataColumns[c.ColumnIndex] = info.DocumentDate;
            }

            c = Array.Find(columns.Columns, f => f.IsSystem && f.SystemFieldId == (int)SystemFieldType.OLDDCC);
            if (c != null)
            {
                columns.DocumentValues[0].DataColumns[c.ColumnIndex] = info.OldDCC;
            }

            return columns;
        }

        /// <summary>
        /// Converts a stored metadata value into a display value. An int[] holds dropdown
        /// selections. Each id becomes a DropdownFieldChoice whose Value comes from the schema's
        /// choices, found through one service call. An id with no matching choice keeps its Id and
        /// gets no Value. Any other value is returned unchanged.
        /// </summary>
        private object ValueFromField(TORRIVAN.DocumentFinderService.FieldDefinition field, TORRIVAN.DocumentManagerService.FieldWithValue fwv)
        {
            object o = fwv.FieldValue;

            if (o is int[])
            {
                // convert id's to strings for dropdown
                DocumentSchemaManager schemaManager = new DocumentSchemaManager();
                Connection.AuthenticateService(schemaManager);
                TORRIVAN.DocumentSchemaManagerService.DropdownFieldChoice[] choices = schemaManager.GetDropDownMenuItems(field.MetadataFieldId);

                int[] ids = (int[])o;
                TORRIVAN.DocumentFinderService.DropdownFieldChoice[] items = new TORRIVAN.DocumentFinderService.DropdownFieldChoice[ids.Length];

                for (int i = 0; i < ids.Length; i++)
                {
                    items[i] = new TORRIVAN.DocumentFinderService.DropdownFieldChoice();
                    items[i].Id = ids[i];

                    // The lambda reads i during this same iteration, so it sees the current index.
                    TORRIVAN.DocumentSchemaManagerService.DropdownFieldChoice match = Array.Find(choices, it => it.Id == ids[i]);
                    if (match != null)
                        items[i].Value = match.Value;
                }

                return items;
            }

            return o;
        }

        /// <summary>
        /// Removes every entry with this FileId.
        /// </summary>
        public void RemoveFromOutbox(int fileId)
        {
            outbox.RemoveAll(info => info.FileId == fileId);
        }

        /// <summary>
        /// Returns a copy, so changes the caller makes to the array do not affect the outbox list.
        /// </summary>
        public FileInformation[] GetOutboxFiles()
        {
            return outbox.ToArray();
        }

        /// <summary>
        /// Builds the form for editing several files at once, in one of three modes. If
        /// metadataTemplate &gt;= 0, it copies one listed file's non-system columns and values, or
        /// returns null if that file is missing or has no Metadata. Otherwise, if schemaTemplate
        /// &gt;= 0, it uses that schema's fields and keeps only values shared by every file.
        /// Otherwise, if every file has Metadata, it intersects their schemas and merges values,
        /// and if not it returns no columns.
        /// </summary>
        public ColumnsWithValues GetMultipleFileDetails(FileInformation[] files, int schemaTemplate, int metadataTemplate)
        {
            if (metadataTemplate >= 0)
            {
                FileInformation info = Array.Find(files, i => i.FileId == metadataTemplate);

                if (info != null && info.Metadata != null)
                {
                    // This makes the same server calls as GetFileDetails.
                    var columns = GetFileDetails(info); // all columns will contain values

                    List<TORRIVAN.DocumentFinderService.FieldDefinition> filteredColumns = new List<TORRIVAN.DocumentFinderService.FieldDefinition>();
                    List<object> filteredValues = new List<object>();
                    int newColumnIndex = 0;

                    foreach (TORRIVAN.DocumentFinderService.FieldDefinition field in columns.Columns)
                    {
                        if (field.IsSystem == false)
                        {
                            filteredColumns.Add(field);
                            filteredValues.Add(columns.DocumentValues[0].DataColumns[field.ColumnIndex]);
                            // The value was read above with the old ColumnIndex, so the index can
                            // only be replaced afterwards.
                            field.ColumnIndex = newColumnIndex++;
                        }
                    }

                    columns.Columns = filteredColumns.ToArray();
                    columns.DocumentValues[0].DataColumns = filteredValues.ToArray();

                    return columns;
                }
                else
                {
                    return null;
                }
            }
            else
            {            
                // if the schemas and all metadata fields match, we fill the input with document metadata
                // we also need to check if some of the required schema fields are missing on any of the documents in the list

                DocumentSchemaManager schemaManager = new DocumentSchemaManager();
                Connection.AuthenticateService(schemaManager);

                TORRIVAN.DocumentSchemaManagerService.FieldDefinition[] fields = null;
                List<TORRIVAN.DocumentManagerService.FieldWithValue> metadataValues = new List<TORRIVAN.DocumentManagerService.FieldWithValue>();
                int schema = -1;

                // files must hold at least one entry, because files[0] seeds the values.
                if (schemaTemplate >= 0)
                {
                    fields = schemaManager.GetDocumentSchemaFields(schemaTemplate);

                    foreach (TORRIVAN.DocumentSchemaManagerService.FieldDefinition field in fields)
                    {
                        TORRIVAN.DocumentManagerService.FieldWithValue newField = new TORRIVAN.DocumentManagerService.FieldWithValue();
                        newField.FieldId = field.MetadataFieldId;

                        if (files[0].Metadata != null)
                        {
                            TORRIVAN.DocumentManagerService.FieldWithValue fvw = Array.Find(files[0].Metadata, fwv => fwv.FieldId == newField.FieldId);
                            if (fvw != null)
                            {
                                newField.FieldValue = fvw.FieldValue;
                            }
                        }

                        metadataValues.Add(newField);
                    }

                    // A later file with no metadata clears every value and ends the scan, since
                    // nothing can be shared.
                    for (int i = 1; i < files.Length; i++)
                    {
                        if (files[i].Metadata == null)
                        {
                            foreach (TORRIVAN.DocumentManagerService.FieldWithValue value in metadataValues)
                            {
                                value.FieldValue = null;
                            }

                            break;
                        }
                        else
                        {
                            foreach (TORRIVAN.DocumentManagerService.FieldWithValue field in metadataValues)
                            {
                                // A value that is already null stays null. Otherwise it stays only
                                // if this file has the same field with an equal value. Example:
                                // "A", "A", "B" across three files gives null.
                                if (field.FieldValue != null)
                                {
                                    TORRIVAN.DocumentManagerService.FieldWithValue fvw = Array.Find(files[i].Metadata, fwv => fwv.FieldId == field.FieldId);
                                    if (fvw != null)
                                        field.FieldValue = MergeValues(field.FieldValue, fvw.FieldValue);
                                    else
                                        field.FieldValue = null;
                                }
                            }
                        }
                    }

                    schema = schemaTemplate;
                }
                else if (Array.Exists(files, info => info.Metadata == null) == false)
                {
                    // all document have metadata
                    List<int> schemas = new List<int>();

                    // add metadata values for first document
                    metadataValues.AddRange(files[0].Metadata);
                    // check what schema has to offer
                    schema = files[0].DocumentSchemaId;
                    // The first file's schema fields are the starting set of columns.
                    fields = schemaManager.GetDocumentSchemaFields(schema);
                    // remember the schemas
                    schemas.Add(schema);

                    // Each later file can narrow the columns and the values.
                    for (int i = 1; i < files.Length; i++)
                    {
                        if (files[i].DocumentSchemaId != schema)
                        {
                            // For a file whose schema differs and is not in schemas, the columns
                            // are narrowed to fields whose MetadataFieldId also exists in that
                            // file's schema.
                            if (schemas.Contains(files[i].DocumentSchemaId) == false)
                            {
                                // new schema, missing fields
                                TORRIVAN.DocumentSchemaManagerService.FieldDefinition[] currentFields = schemaManager.GetDocumentSchemaFields(files[i].DocumentSchemaId);
                                // will contain valid common fields for the two schemas
                                List<TORRIVAN.DocumentSchemaManagerService.FieldDefinition> commonFields = new List<TORRIVAN.DocumentSchemaManagerService.FieldDefinition>();

                                // fields from the first schema
                                foreach (TORRIVAN.DocumentSchemaManagerService.FieldDefinition field in fields)
                                {
                                    TORRIVAN.DocumentSchemaManagerService.FieldDefinition commonField = Array.Find(currentFields, f => f.MetadataFieldId == field.MetadataFieldId);

                                    // check if field is missing in current schema
                                    if (commonField != null)
                                    {
                                        // A common field required in either schema becomes
                                        // required in all schemas, marked by RequiredInSchemas
                                        // {-1}. CheckMissingMultiMetadata then finds this marker
                                        // when it is called with schema id -1.
                                        bool firstRequiredInAll = Array.Exists(field.RequiredInSchemas, id => id == schema);
                                        bool secondRequiredInAll = Array.Exists(commonField.RequiredInSchemas, id => id == files[i].DocumentSchemaId);

                                        if (firstRequiredInAll || secondRequiredInAll)
                                        {
                                            // common field from both schemas will be required in all
                                            field.RequiredInSchemas = new int[] { -1 }; // required in all
                                            field.NotRequiredInSchemas = new int[0];
                                        }

                                        // Columns are renumbered in the order they are kept.
                                        field.ColumnIndex = commonFields.Count;
                                        commonFields.Add(field);
                                    }
                                }

                                // With no shared field left, the result has no columns and no
                                // schema.
                                if (commonFields.Count == 0)
                                {
                                    // there are no common fields any more
                                    fields = null;
                                    metadataValues.Clear();
                                    schema = -1;

                                    // break here because there are no matching fields any more
                                    break;
                                }
                                else
                                {
                                    fields = commonFields.ToArray();
                                }
                            }

                            // not all documents have the same schema as the first
                            schema = -1;
                        }

                        // we need to do calculations for all documents
                        // if some values don't match for a given field, mark the value as null
                        List<TORRIVAN.DocumentManagerService.FieldWithValue> newValues = new List<TORRIVAN.DocumentManagerService.FieldWithValue>();
                        // A value is kept only if this file has the same field, and MergeValues
                        // nulls it if the values differ. Example: {5:"x", 6:"y"} merged with
                        // {5:"x"} gives {5:"x"}, and field 6 is dropped.
                        foreach (TORRIVAN.DocumentManagerService.FieldWithValue field in metadataValues)
                        {
                            TORRIVAN.DocumentManagerService.FieldWithValue fvw = Array.Find(files[i].Metadata, fwv => fwv.FieldId == field.FieldId);
                            if (fvw != null)
                            {
                                TORRIVAN.DocumentManagerService.FieldWithValue newField = new TORRIVAN.DocumentManagerService.FieldWithValue();
                                newField.FieldId = field.FieldId;
                                newField.FieldValue = MergeValues(field.FieldValue, fvw.FieldValue);
                                newValues.Add(newField);
                            }
                        }

                        // replace old values with merged values
                        metadataValues = newValues;
                    }
                }

                // construct the return structure
                ColumnsWithValues returnValues = new ColumnsWithValues();

                // The -1 ids mark this row as a combined view, not a stored document.
                DocumentData dataRow = new DocumentData();
                dataRow.DocumentId = -1;
                dataRow.DocumentVersionId = -1;
                dataRow.MetadataVersionId = -1;
                dataRow.SourceDocumentId = -1;
                dataRow.DocumentSchemaId = schema;

                // fields is null when no file set could share columns, and then the form is empty.
                if (fields != null)
                {
                    returnValues.Columns = new TORRIVAN.DocumentFinderService.FieldDefinition[fields.Length];
                    for (int i = 0; i < fields.Length; i++)
                    {
                        returnValues.Columns[i] = StructureConverter.ConvertFieldDefinition(fields[i]);
                    }

                    dataRow.DataColumns = new object[fields.Length];
                    for (int i = 0; i < fields.Length; i++)
                    {
                        // The lambda reads i during this same iteration, so it sees the current
                        // index.
                        TORRIVAN.DocumentManagerService.FieldWithValue fwv = metadataValues.Find(fvw => fvw.FieldId == fields[i].MetadataFieldId);
                        if (fwv != null)
                        {
                            dataRow.DataColumns[i] = ValueFromField(returnValues.Columns[i], fwv);
                        }
                    }
                }
                else
                {
                    returnValues.Columns = new TORRIVAN.DocumentFinderService.FieldDefinition[0];
                    dataRow.DataColumns = new object[0];
                }

                returnValues.DocumentValues = new DocumentData[] { dataRow };

                return returnValues;
            }
        }

        /// <summary>
        /// Returns the shared value only when both values are non-null, have the same runtime type
        /// and are equal. Otherwise it returns null, which means "differs between files". Array
        /// Equals compares references, so int[] dropdown selections are compared element by element
        /// in order. Example: {1,2} and {1,2} are kept, while {1,2} and {2,1} give null.
        /// </summary>
        private object MergeValues(object sharedValue, object fileValue)
        {
            if (sharedValue == null || fileValue == null) // at least one is null
                return null;

            if (sharedValue.GetType() != fileValue.GetType()) // values are of different types
                return null;

            if (sharedValue is int[] && fileValue is int[]) // handle dropdown lists
            {
                int[] sharedIds = (int[])sharedValue;
                int[] fileIds = (int[])fileValue;

                if (sharedIds.Length != fileIds.Length)
                    return null;

                for (int i = 0; i < sharedIds.Length; i++)
                    if (sharedIds[i] != fileIds[i])
                        return null;

                return sharedValue;
            }

            if (sharedValue.Equals(fileValue) == false)
                return null;

            return sharedValue;
        }

        /// <summary>
        /// Returns the first column required in documentSchemaId that some file would still lack
        /// after newValues are merged in. It returns null when no column is required or nothing is
        /// missing. A column counts as present when its id exists in the merged array, even if its
        /// value is null.
        /// </summary>
        public TORRIVAN.DocumentFinderService.FieldDefinition CheckMissingMultiMetadata(FileInformation[] files, TORRIVAN.DocumentFinderService.FieldDefinition[] columns, int documentSchemaId, TORRIVAN.DocumentManagerService.FieldWithValue[] newValues)
        {
            // check columns' required in schemas and the list of chosen schemas(shared schemas)
            List<TORRIVAN.DocumentFinderService.FieldDefinition> required = new List<TORRIVAN.DocumentFinderService.FieldDefinition>();

            foreach (TORRIVAN.DocumentFinderService.FieldDefinition column in columns)
            {
                // With documentSchemaId -1, this picks up the {-1} "required in all" marker set by
                // GetMultipleFileDetails.
                if (Array.Exists<int>(column.RequiredInSchemas, id => id == documentSchemaId))
                    required.Add(column);
            }

            if (required.Count == 0)
                return null;

            // if some required fields are still missing return first of them
            foreach (FileInformation file in files)
            {
                TORRIVAN.DocumentManagerService.FieldWithValue[] merged = MergeMultiValues(file.Metadata, newValues, columns, documentSchemaId);

                foreach (TORRIVAN.DocumentFinderService.FieldDefinition column in required)
                {
                    // System columns are keyed by SystemFieldId and others by MetadataFieldId, the
                    // same rule MergeMultiValues uses.
                    int id = column.IsSystem ? column.SystemFieldId : column.MetadataFieldId;

                    if (Array.Exists(merged, fwv => fwv.FieldId == id) == false)
                        return column;
                }
            }

            return null;
        }

        /// <summary>
        /// Writes the merged metadata to each file. Schema id -1 keeps each file's own schema and
        /// type name. HasMetadata is only ever set here, never cleared. MergeMultiValues always
        /// returns an array, so in practice HasMetadata depends on the file's schema not being -1.
        /// </summary>
        public void SetMultiMetadata(FileInformation[] files, TORRIVAN.DocumentFinderService.FieldDefinition[] columns, int documentSchemaId, string typeName, TORRIVAN.DocumentManagerService.FieldWithValue[] newValues)
        {
            foreach (FileInformation file in files)
            {
                if (documentSchemaId != -1) // if -1 was chosen for schema id we don't want to change schema for files
                {
                    file.DocumentSchemaId = documentSchemaId;
                    file.TypeName = typeName;
                }
                file.Metadata = MergeMultiValues(file.Metadata, newValues, columns, documentSchemaId);
                if (file.DocumentSchemaId != -1 && file.Metadata != null)
                    file.HasMetadata = true;
            }
        }

        // merges old metadata with changes and is used only in multimetadata operation
        private TORRIVAN.DocumentManagerService.FieldWithValue[] MergeMultiValues(TORRIVAN.DocumentManagerService.FieldWithValue[] oldValues, TORRIVAN.DocumentManagerService.FieldWithValue[] newValues, TORRIVAN.DocumentFinderService.FieldDefinition[] columns, int documentSchemaId)
        {
            // get current metadata for shared schema
            List<TORRIVAN.DocumentManagerService.FieldWithValue> merged = new List<TORRIVAN.DocumentManagerService.FieldWithValue>();

            // With no old values, the result is just newValues.
            if (oldValues != null)
            {
                // Schema -1 keeps every old value. A chosen schema keeps only old values whose id
                // matches one of the given columns, which drops fields outside those columns.
                if (documentSchemaId == -1) // add all old values
                {
                    merged.AddRange(oldValues);
                }
                else
                {
                    foreach (TORRIVAN.DocumentFinderService.FieldDefinition column in columns)
                    {
                        int id = column.IsSystem ? column.SystemFieldId : column.MetadataFieldId;
                        TORRIVAN.DocumentManagerService.FieldWithValue fwv = Array.Find(oldValues, fvw => fvw.FieldId == id);
                        if (fwv != null)
                        {
                            merged.Add(fwv);
                        }
                    }
                }
            }

            // override metadata with new values(overridden in shared schema)
            foreach (TORRIVAN.DocumentManagerService.FieldWithValue newValue in newValues)
            {
                // A new value replaces an old one with the same FieldId, or is appended. Example:
                // old {5:a, 6:b} and new {6:c, 7:d} with schema -1 give {5:a, 6:c, 7:d}. newValues
                // must not be null.
                TORRIVAN.DocumentManagerService.FieldWithValue oldValue = merged.Find(fwv => fwv.FieldId == newValue.FieldId);
                if (oldValue != null)
                    merged[merged.IndexOf(oldValue)] = newValue;
                else
                    merged.Add(newValue);
            }

            return merged.ToArray();
        }

        /// <summary>
        /// Builds grid rows for the transfer list. sendingOnly leaves out downloads. Like the
        /// outbox rows, MetadataVersionId holds the local FileId. Each TransferState maps to one
        /// TransferStatus, and Active falls to Sending or Receiving by direction.
        /// </summary>
        public DocumentData[] GetTransferedDocuments(TORRIVAN.DocumentFinderService.FieldDefinition[] fields, bool sendingOnly)
        {
            List<TORRIVAN.DocumentFinderService.DocumentData> documents = new List<TORRIVAN.DocumentFinderService.DocumentData>();

            foreach (TransferedFile file in transferedFiles)
            {
                if (sendingOnly && !file.Sending)
                    continue;

                FileInformation info = file.FileInformation;
                TORRIVAN.DocumentFinderService.DocumentData data = new TORRIVAN.DocumentFinderService.DocumentData();
                data.MetadataVersionId = info.FileId;
                data.DocumentSchemaId = info.DocumentSchemaId;
                data.DataColumns = new object[fields.Length];

                TransferStatus status;

                if (file.State == TransferState.Completed)
                    status = TransferStatus.Completed;
                else if (file.State == TransferState.Cancelled)
                    status = TransferStatus.Cancelled;
                else if (file.State == TransferState.Failed)
                    status = TransferStatus.Failed;
                else if (file.State == TransferState.Pausing || file.State == TransferState.Paused)
                    status = TransferStatus.Paused;
                else if (file.State == TransferState.Queued)
                {
                    if (file.Sending)
                        status = TransferStatus.ReadyToSend;
                    else
                        status = TransferStatus.ReadyToReceive;
                }
                else
                {
                    if (file.Sending)
                        status = TransferStatus.Sending;
                    else
                        status = TransferStatus.Receiving;
                }

                TORRIVAN.DocumentManagerService.FieldWithValue field;

                foreach (TORRIVAN.DocumentFinderService.FieldDefinition column in fields)
                {
                    object o = null;

                    if (column.IsSystem)
                    {
                        switch ((SyvaZo.TelneTia.DataObjects.SystemFieldType)column.SystemFieldId)
                        {
                            case SystemFieldType.TransferStatus:
                                o = (int)status;
                                break;

                            case SystemFieldType.Progress:
                                // Packs five numbers into one cell: total size, transferred size,
                                // rate, status, and the completion date as DateTime.ToBinary so it
                                // can be restored exactly.
                                o = new long[] { file.TotalSize, file.TransferedSize, file.BytesPerSecond, (int)status, file.CompletedDate.ToBinary() };
                                break;

                            // GoingTo and ComingFrom swap with direction: an upload goes from the
                            // local folder to ServerLocation, and a download goes the other way.
                            case SystemFieldType.GoingTo:
                                if (file.Sending)
                                    o = info.ServerLocation;
                                else
                                {
                                    if (info.LocalPath == null)
                                        o = "Offline Document";
                                    else
                                        o = Path.GetDirectoryName(info.LocalPath);
                                }
                                break;

                            case SystemFieldType.ComingFrom:
                                if (file.Sending)
                                {
                                    if (info.LocalPath == null)
                                        o = "Offline Document";
                                    else
                                        o = Path.GetDirectoryName(info.LocalPath);
                                }
                                else
                                {
                                    o = info.ServerLocation;
                                }
                                break;

                            case SystemFieldType.Type:
                                o = info.TypeName;
                                break;

                            case SystemFieldType.FileType:
                                string extension = Path.GetExtension(info.LocalPath);
                                if (string.IsNullOrEmpty(extension))
                                    o = "unknown";
                                else
                                    o = extension.TrimStart('.');
                                break;

                            case SystemFieldType.DocumentName:
                                o = info.DocumentName;
                                break;

                            case SystemFieldType.Application:
                                o = info.Application;
                                break;

                            // Other system fields are looked up in Metadata by SystemFieldId.
                            default:
                                if (info.Metadata == null)
                                    break;

                                field = Array.Find(info.Metadata, f => f.FieldId == column.SystemFieldId);

                                if (field == null)
                                    break;

                                o = ValueFromField(column, field);
                                break;
                        }
                    }
                    else
                    {
                        if (info.Metadata != null)
                        {
                            field = Array.Find(info.Metadata, f => f.FieldId == column.MetadataFieldId);

                            if (field != null)
                                o = ValueFromField(column, field);
                        }
                    }

                    data.DataColumns[column.ColumnIndex] = o;
                }

                documents.Add(data);
            }

            return documents.ToArray();
        }

        /// <summary>
        /// Cancels every unfinished entry in the chosen directions, including Queued and Paused
        /// ones. Because failed is false there is no retry, and a separate temp file is deleted.
        /// </summary>
        public void CancelAll(bool sending, bool receiving)
        {
            foreach (TransferedFile file in transferedFiles)
            {
                if ((file.Sending ? sending : receiving)
                    && file.State != TransferState.Cancelled
                    && file.State != TransferState.Completed
                    && file.State != TransferState.Failed)
                    CancelFile(file, false);
            }
        }

        /// <summary>
        /// Cancels only entries that are Pausing or Paused.
        /// </summary>
        public void CancelPaused(bool sending, bool receiving)
        {
            foreach (TransferedFile file in transferedFiles)
            {
                if (file.Sending ? sending : receiving)
                {
                    if (file.State == TransferState.Pausing || file.State == TransferState.Paused)
                        CancelFile(file, false);
                }
            }
        }

        /// <summary>
        /// Only marks Active entries as Pausing. They stop when their in-flight request completes
        /// and ContinueProcessing sees the new state.
        /// </summary>
        public void PauseAll(bool sending, bool receiving)
        {
            foreach (TransferedFile file in transferedFiles)
            {
                if ((file.Sending ? sending : receiving) && file.State == TransferState.Active)
                    file.State = TransferState.Pausing;
            }
        }

        /// <summary>
        /// ResumeFile decides whether a request must be started again.
        /// </summary>
        public void ResumeAll(bool sending, bool receiving)
        {
            foreach (TransferedFile file in transferedFiles)
            {
                if (file.Sending ? sending : receiving)
                {
                    if (file.State == TransferState.Pausing || file.State == TransferState.Paused)
                        ResumeFile(file);
                }
            }
        }

        /// <summary>
        /// Removes Completed, Cancelled and Failed entries in the chosen directions. Running,
        /// paused and queued entries stay.
        /// </summary>
        public void ClearCompleted(bool sending, bool receiving)            
        {
            transferedFiles.RemoveAll(file =>
                                        {
                                            if (file.Sending ? sending : receiving)
                                            {
                                                if (file.State == TransferState.Cancelled || file.State == TransferState.Completed || file.State == TransferState.Failed)
                                                {
                                                    return true;
                                                }
                                            }

                                            return false;
                                        });
        }

        /// <summary>
        /// An unknown id is ignored, and only an Active entry can be paused.
        /// </summary>
        public void Pause(int fileId)
        {
            TransferedFile file = transferedFiles.Find(f => f.FileInformation.FileId == fileId);
            if (file != null)
            {
                if (file.State == TransferState.Active)
                    file.State = TransferState.Pausing;
            }
        }

        /// <summary>
        /// An unknown id is ignored.
        /// </summary>
        public void Resume(int fileId)
        {
            TransferedFile file = transferedFiles.Find(f => f.FileInformation.FileId == fileId);
            if (file != null)
            {
                if (file.State == TransferState.Pausing || file.State == TransferState.Paused)
                    ResumeFile(file);
            }
        }

        /// <summary>
        /// Finished entries and unknown ids are left alone.
        /// </summary>
        public void Cancel(int fileId)
        {
            TransferedFile file = transferedFiles.Find(f => f.FileInformation.FileId == fileId);
            if (file != null)
            {
                if (file.State != TransferState.Cancelled && file.State != TransferState.Completed && file.State != TransferState.Failed)
                    CancelFile(file, false);
            }
        }

        /// <summary>
        /// Builds download entries for server documents. The search selects the given metadata
        /// version ids without shortcuts and sorts them by document name, with paging arguments 0
        /// and 1000. TypeName, ServerLocation (from the ComingFrom column) and DocumentName come
        /// from the result columns. Title, date and DCC come from one synchronous GetTitleAndDate
        /// call per document, and each entry gets a new FileId.
        /// </summary>
        public FileInformation[] CreateFiles(int[] metadataVersions, string appName)
        {
            List<FileInformation> files = new List<FileInformation>();

            DocumentFinder finder = new DocumentFinder();
            Connection.AuthenticateService(finder);

            DocumentManager manager = new DocumentManager();
            Connection.AuthenticateService(manager);

            SearchCriteria sc = new SearchCriteria();
            sc.searchConditions = new SearchCondition[2];
            sc.searchConditions[0] = new SearchCondition();
            sc.searchConditions[0].searchType = SearchType.MetadataVersionId;
            sc.searchConditions[0].operatorType = Operator.InList;
            sc.searchConditions[0].operands = new object[metadataVersions.Length];
            for (int i = 0; i < metadataVersions.Length; i++)
            {
                sc.searchConditions[0].operands[i] = metadataVersions[i];
            }

            sc.searchConditions[1] = new SearchCondition();
            sc.searchConditions[1].searchType = SearchType.IncludeShortcuts;
            sc.searchConditions[1].operatorType = Operator.Equal;
            sc.searchConditions[1].operands = new object[]{false};

            ColumnSelector[] cs = new ColumnSelector[1];
            cs[0] = new ColumnSelector();
            cs[0].Id = (int)SystemFieldType.DocumentName;
            cs[0].IsAsc = true;
            cs[0].IsSystem = true;

            Guid snapshotId = Guid.Empty;

            ColumnsWithValues values = finder.GetDocumentsBySnapshot(
                Guid.Empty, 
                ref snapshotId, 
                "TRN", // doesn't matter because include shortcuts is false
                sc, 
                cs, 
                0, 
                1000);

            foreach (DocumentData data in values.DocumentValues)
            {
                FileInformation info = new FileInformation(GetNextFileId());
                info.DocumentId = data.DocumentId;
                info.MetadataVersionId = data.MetadataVersionId;
                info.DocumentSchemaId = data.DocumentSchemaId;

                foreach (TORRIVAN.DocumentFinderService.FieldDefinition c in values.Columns)
                {
                    object o = data.DataColumns[c.ColumnIndex];

                    if (c.IsSystem)
                    {
                        switch ((SyvaZo.TelneTia.DataObjects.SystemFieldType)c.SystemFieldId)
                        {
                            case SystemFieldType.Type:
                                info.TypeName = (string)o;
                                break;
                            case SystemFieldType.ComingFrom:
                                info.ServerLocation = (string)o;
                                break;
                            case SystemFieldType.DocumentName:
                                info.DocumentName = (string)o;
                                break;
                        }
                    }
                }

                info.Application = appName;

                // As used here, element 0 is the title, element 1 the date and element 2 the DCC
                // value.
                object[] titleAndDate = manager.GetTitleAndDate(string.Empty, data.MetadataVersionId);
                info.DocumentTitle = (string)titleAndDate[0];

                // DateTime.MinValue means "no date" and leaves DocumentDate unset.
                if ((DateTime)titleAndDate[1] != DateTime.MinValue)
                {
                    info.DocumentDate = (DateTime)titleAndDate[1];
                }

                info.OldDCC = (string)titleAndDate[2];

                files.Add(info);
            }

            return files.ToArray();
        }

        /// <summary>
        /// Queues one download per file into destPath. LocalPath is only a first choice, since
        /// BeginDownload may rename it after the server's file name and add a number.
        /// Path.GetFileName strips any folder part from the document name.
        /// </summary>
        public void DownloadFiles(FileInformation[] files, string destPath, bool checkOut, bool openAfterDownload)
        {
            foreach (FileInformation info in files)
            {
                info.LocalPath = Path.Combine(destPath, Path.GetFileName(info.DocumentName));
                info.HasLocation = true;

                TransferedFile transferedFile = new TransferedFile();
                transferedFile.FileInformation = info;

                transferedFiles.Add(transferedFile);

                // Both flags are set before ProcessQueuedTransfers, the point where downloads
                // start.
                transferedFile.CheckOut = checkOut;
                transferedFile.OpenAfterDownload = openAfterDownload;
            }

            ProcessQueuedTransfers();            
        }

        /// <summary>
        /// Starts a download that ProcessQueuedTransfers has just made Active. A synchronous
        /// prepare call returns the token, size and file name. If that call fails, the entry is
        /// dropped from the list without any message. A free local name is chosen, and the '.part'
        /// file is created. Then ContinueProcessing requests the first slice.
        /// </summary>
        private void BeginDownload(TransferedFile file)
        {        
            FileInformation info = file.FileInformation;
            DocumentManager manager = new DocumentManager();
                        
            Connection.AuthenticateService(manager);

            Guid guid = Guid.Empty;
            string fileName = null;
            long fileSize = 0;

            try
            {
                manager.PrepareSingleDocumentToDownload(file.FileInformation.MetadataVersionId, ref guid, ref fileSize, ref fileName);
            }
            catch (System.Exception)
            {
                transferedFiles.Remove(file);
                return;
            }

            file.Token = guid;
            file.TotalSize = fileSize;

            // Only the last segment of the server's name is used. An empty name, "." or ".." falls
            // back to the name already in LocalPath.
            fileName = Path.GetFileName(fileName);
            if (string.IsNullOrEmpty(fileName) || fileName == "." || fileName == "..")
                fileName = Path.GetFileName(file.FileInformation.LocalPath);

            string dir = Path.GetDirectoryName(file.FileInformation.LocalPath);
            string newPath = Path.Combine(dir, fileName);

            int index = 2;

            // Adds a number until neither the file nor its '.part' exists. Example: if
            // "report.pdf" is taken, "report (2).pdf" is tried next, then "report (3).pdf". The
            // '.part' check also keeps apart downloads started in the same pass, since each
            // creates its '.part' before the next is named.
            while (File.Exists(newPath) || File.Exists(newPath + ".part"))
            {
                newPath = Path.Combine(dir, string.Format("{0} ({1}){2}", Path.GetFileNameWithoutExtension(fileName), index++, Path.GetExtension(fileName)));
            }

            info.LocalPath = newPath;
            info.TempPath = newPath + ".part";

            // The final path is recorded, not the '.part' path.
            if (file.CheckOut)
                checkedOutFiles[file.FileInformation.DocumentId] = file.FileInformation.LocalPath;

            // Creates the '.part' file, or empties it if it already exists. FinishTransfer renames
            // it when the download completes.
            file.Stream = File.Create(info.TempPath);
            file.Buffer = new byte[ChunkSize];

            ContinueProcessing(file);
        }

        /// <summary>
        /// Shared end path for user cancels (failed false) and errors (failed true). A failed
        /// upload is retried: RetryCount goes 1 and 2 with the entry queued again, and on 3 the
        /// entry moves back to the outbox. Otherwise a temp file separate from LocalPath is
        /// deleted. At the end, the shutdown wait and the queue are served in the same way as in
        /// FinishTransfer.
        /// </summary>
        private void CancelFile(TransferedFile file, bool failed)
        {
            file.BytesPerSecond = 0;

            if (failed)
                file.State = TransferState.Failed;
            else
                file.State = TransferState.Cancelled;

            // Only failures get a completion time.
            if (failed)
                file.CompletedDate = DateTime.Now;

            if (file.Stream != null)
                file.Stream.Close();

            file.Buffer = null;

            // Failed uploads keep their TempPath so that a retry or a later resend can read it
            // again.
            if (failed && file.Sending)
            {
                file.FileInformation.RetryCount++;

                // Example: errors on attempts 1 and 2 queue the entry again; the third error moves
                // it back to the outbox.
                if (file.FileInformation.RetryCount < 3)
                {
                    // Progress starts over. BeginUpload reopens the file and requests a new token,
                    // and the ProcessQueuedTransfers call below may start it at once.
                    file.State = TransferState.Queued;
                    file.BytesPerSecond = 0;
                    file.TransferedSize = 0;
                }
                else
                {
                    if (!suppressUploadMessage)
                    {
                        suppressUploadMessage = true;
                        DontShowMessageBox.Show(
                            MainForm.Instance,
                            "UploadFailed",
                            string.Format("An error occured while uploading document '{0}' to the library. It was moved back to the Outbox so you can re-send it.", file.FileInformation.DocumentName),
                            "Error",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Warning);
                        suppressUploadMessage = false;
                    }

                    // The outbox grid shows this entry as Failed until AddDocument resets the
                    // flag.
                    file.FileInformation.Failed = true;
                    transferedFiles.Remove(file);
                    outbox.Add(file.FileInformation);
                }
            }
            else if (file.FileInformation.TempPath != file.FileInformation.LocalPath)
            {
                try
                {
                    File.Delete(file.FileInformation.TempPath);
                }
                catch { }
            }    

            // A file paused at shutdown may end here instead of in ContinueProcessing.
            if (shuttingDown && CanShutdown)
                waitForm.Close();

            ProcessQueuedTransfers();
        }

        /// <summary>
        /// From Paused, no request is in flight, so the speed window is reset and the chunk loop is
        /// started again. From Pausing, the last request is still running, so only the state
        /// changes back and that request's completion carries on. The state is set after
        /// ProcessChunk because that method only issues an asynchronous request, whose completion
        /// sees Active.
        /// </summary>
        private void ResumeFile(TransferedFile file)
        {
            if (file.State == TransferState.Paused)
            {
                file.SpeedSize = 0;
                file.BytesPerSecond = 0;
                ProcessChunk(file);
            }

            file.State = TransferState.Active;
        }

        /// <summary>
        /// Same as AddDocument, except that CheckIn makes the final step CheckIn, followed by its
        /// title, metadata and link steps.
        /// </summary>
        public void CheckInFile(FileInformation info)
        {
            TransferedFile file = new TransferedFile();
            file.FileInformation = info;
            file.Sending = true;
            file.CheckIn = true;

            info.Failed = false;
            info.RetryCount = 0;

            UpdateFileSize(file);

            transferedFiles.Add(file);

            ProcessQueuedTransfers();
        }

        /// <summary>
        /// Loads each file's server metadata with one synchronous GetDocumentDetails call per file.
        /// Non-system columns become FieldWithValue entries, which replace Metadata and set
        /// HasMetadata.
        /// </summary>
        public void FillMetadata(FileInformation[] files)
        {
            TORRIVAN.DocumentFinderService.DocumentFinder finder = new TORRIVAN.DocumentFinderService.DocumentFinder();
            Connection.AuthenticateService(finder);

            foreach (FileInformation info in files)
            {
                ColumnsWithValues details = finder.GetDocumentDetails(info.MetadataVersionId);
                DocumentData docData = details.DocumentValues[0];

                List<TORRIVAN.DocumentManagerService.FieldWithValue> fields = new List<TORRIVAN.DocumentManagerService.FieldWithValue>();

                foreach (TORRIVAN.DocumentFinderService.FieldDefinition column in details.Columns)
                {
                    if (!column.IsSystem)
                    {
                        object value = docData.DataColumns[column.ColumnIndex];
                        fields.Add(FieldFromValue(column, value));
                    }
                }

                info.Metadata = fields.ToArray();
                info.HasMetadata = true;
            }
        }

        /// <summary>
        /// Reverses ValueFromField: dropdown choices become their ids in order, and their Value
        /// text is dropped.
        /// </summary>
        private TORRIVAN.DocumentManagerService.FieldWithValue FieldFromValue(TORRIVAN.DocumentFinderService.FieldDefinition column, object value)
        {
            if (value is TORRIVAN.DocumentFinderService.DropdownFieldChoice[])
            {
                TORRIVAN.DocumentFinderService.DropdownFieldChoice[] choices = (TORRIVAN.DocumentFinderService.DropdownFieldChoice[])value;
                int[] ids = new int[choices.Length];

                for (int i = 0; i < choices.Length; i++)
                {
                    ids[i] = choices[i].Id;
                }

                value = ids;
            }

            return new TORRIVAN.DocumentManagerService.FieldWithValue() { FieldId = column.MetadataFieldId, FieldValue = value };
        }

        /// <summary>
        /// Sets LocalPath for files whose document was downloaded with checkout. Files without a
        /// record are left unchanged.
        /// </summary>
        public void FillCheckedOutLocations(FileInformation[] files)
        {
            foreach (FileInformation info in files)
            {
                string path;

                if (checkedOutFiles.TryGetValue(info.DocumentId, out path))
                {
                    info.LocalPath = path;
                    info.HasLocation = true;
                }
            }
        }        

        /// <summary>
        /// Fills the CheckedOutTo column with the folder of the checked-out copy. The cell is null
        /// when there is no record or the file no longer exists. If the column is absent, nothing
        /// changes. If it is present, every row's cell is overwritten.
        /// </summary>
        public void FillCheckedOutLocations(TORRIVAN.DocumentFinderService.FieldDefinition[] columns, TORRIVAN.DocumentFinderService.DocumentData[] documents)
        {
            TORRIVAN.DocumentFinderService.FieldDefinition column = Array.Find(columns, f => f.IsSystem && f.SystemFieldId == (int)SystemFieldType.CheckedOutTo);

            if (column != null)
            {
                foreach (TORRIVAN.DocumentFinderService.DocumentData data in documents)
                {
                    string path;

                    if (checkedOutFiles.TryGetValue(data.DocumentId, out path))
                    {
                        if (File.Exists(path))
                            path = System.IO.Path.GetDirectoryName(path);
                        else
                            path = null;
                    }
                    else
                        path = null;

                    data.DataColumns[column.ColumnIndex] = path;
                }
            }
        }

        /// <summary>
        /// Reverse lookup by exact string comparison. Returns -1 when no recorded path matches.
        /// </summary>
        public int FindCheckedOutDocument(string path)
        {
            foreach (var pair in checkedOutFiles)
            {
                if (pair.Value == path)
                    return pair.Key;
            }

            return -1;
        }

        /// <summary>
        /// Writes the counter, outbox, transfer list, checkout map and watched folders. The
        /// "backupMode" key is only written when the flag is set, and LoadConfig then fails the
        /// unfinished transfers.
        /// </summary>
        public void SaveConfig(DataSerializer serializer, bool backupMode)
        {
            serializer.AddConfigValue("nextFileId", nextFileId.ToString());

            if (backupMode)
                serializer.AddConfigValue("backupMode", "1");

            foreach (FileInformation info in outbox)
            {
                serializer.AddOutboxFile(info);
            }

            foreach (TransferedFile file in transferedFiles)
            {
                serializer.AddTransferedFile(file);
            }

            foreach (var pair in checkedOutFiles)
            {
                serializer.AddCheckedOutLocation(pair.Key, pair.Value);
            }

            foreach (WatchedFolder folder in watchedFolders)
            {
                serializer.AddWatchedFolder(folder);
            }
        }

        /// <summary>
        /// Stops the current watchers before replacing every list. The new watchers and streams are
        /// not started here; ResumeTransfers does that. int.Parse throws when the stored counter is
        /// not a number.
        /// </summary>
        public void LoadConfig(DataSerializer serializer)
        {
            foreach (WatchedFolder folder in watchedFolders)
            {
                folder.StopWatching();
            }

            nextFileId = int.Parse(serializer.GetConfigValue("nextFileId", "1"));
            outbox = serializer.GetOutboxFiles();
            transferedFiles = serializer.GetTransferedFiles();
            checkedOutFiles = serializer.GetCheckedOutLocations();
            watchedFolders = serializer.GetWatchedFolders();

            bool backupMode = (serializer.GetConfigValue("backupMode", "0") == "1");

            if (backupMode)
            {
                // interrupt all incomplete transfers
                foreach (TransferedFile file in transferedFiles)
                {
                    // Failed entries are skipped by ResumeTransfers, which only restarts Active
                    // and Paused ones.
                    if (file.State != TransferState.Cancelled && file.State != TransferState.Completed && file.State != TransferState.Failed)
                    {
                        file.State = TransferState.Failed;
                        file.CompletedDate = DateTime.Now;
                    }
                }
            }
        }

        /// <summary>
        /// Stops the watchers and empties every collection. The next GetNextFileId call then
        /// returns 1.
        /// </summary>
        public void Clear()
        {
            foreach (WatchedFolder folder in watchedFolders)
            {
                folder.StopWatching();
            }

            outbox.Clear();
            transferedFiles.Clear();
            checkedOutFiles.Clear();
            watchedFolders.Clear();
            nextFileId = 1;
        }

        /// <summary>
        /// Pauses every Active transfer and blocks in a modal wait dialog until their in-flight
        /// requests complete. ContinueProcessing, FinishTransfer or CancelFile closes the dialog
        /// when no file is Pausing. When nothing is in flight, no dialog is shown.
        /// </summary>
        public void ShutdownTransfers()
        {
            // Watchers are stopped before the wait.
            foreach (WatchedFolder folder in watchedFolders)
            {
                folder.StopWatching();
            }

            shuttingDown = true;

            List<TransferedFile> activeFiles = new List<TransferedFile>();

            foreach (TransferedFile file in transferedFiles)
            {
                // Only Active entries match this test. They become Pausing, so each stops at its
                // next chunk boundary.
                if (file.State != TransferState.Cancelled && file.State != TransferState.Completed && file.State != TransferState.Failed && file.State == TransferState.Active)
                {
                    file.State = TransferState.Pausing;
                    activeFiles.Add(file);
                }
            }

            // The dialog is shown only if some entry is still Pausing. ShowDialog blocks until the
            // handler that settles the last one closes it.
            if (!CanShutdown)
            {
                waitForm = new WaitForm();
                waitForm.ShowDialog();
            }

            // Marked Active again so the saved state and ResumeTransfers restart these transfers
            // rather than leave them paused. One that completed or failed meanwhile keeps its state.
            foreach (TransferedFile file in activeFiles)
            {
                // Only the entries paused by this shutdown are set back to Active. Those the user
                // had paused earlier stay Paused.
                if (file.State == TransferState.Paused)
                    file.State = TransferState.Active;
            }

            // Every stream is closed and every buffer released. ResumeTransfers reopens and seeks
            // them.
            foreach (TransferedFile file in transferedFiles)
            {
                if (file.Stream != null)
                    file.Stream.Close();

                file.Buffer = null;
            }

            shuttingDown = false;
        }

        /// <summary>
        /// True when no entry is Pausing, that is, when no paused transfer still has a request in
        /// flight.
        /// </summary>
        private bool CanShutdown
        {
            get { return transferedFiles.Exists(file => { if (file.State == TransferState.Pausing) return true; else return false; }) == false; }
        }

        /// <summary>
        /// Restarts after LoadConfig or ShutdownTransfers. Watchers start first. Active and Paused
        /// entries reopen their temp file and seek to TransferedSize, and an entry whose file is
        /// gone becomes Failed. ContinueProcessing then sends the next chunk only for Active
        /// entries and leaves Paused ones waiting.
        /// </summary>
        public void ResumeTransfers()
        {
            foreach (WatchedFolder folder in watchedFolders)
            {
                folder.StartWatching();
            }

            foreach (TransferedFile file in transferedFiles)
            {
                if (file.State == TransferState.Active || file.State == TransferState.Paused)
                {
                    if (File.Exists(file.FileInformation.TempPath))
                    {
                        if (file.Sending)
                            file.Stream = File.OpenRead(file.FileInformation.TempPath);
                        else
                            file.Stream = File.OpenWrite(file.FileInformation.TempPath);

                        if (file.TransferedSize != 0)
                            file.Stream.Seek(file.TransferedSize, SeekOrigin.Begin);

                        file.Buffer = new byte[ChunkSize];
                    }
                    else
                    {
                        // File.Exists returns false for a null path too, so such an entry also
                        // ends Failed here.
                        file.State = TransferState.Failed;
                        file.CompletedDate = DateTime.Now;
                    }

                    ContinueProcessing(file);
                }
            }
        }

        /// <summary>
        /// Makes one synchronous access check for the file's schema in its cabinet. If access is
        /// missing, it shows the warning and returns false.
        /// </summary>
        public bool CheckIfCanAddDocument(FileInformation file)
        {
            DocumentSchemaManager schemaManager = new DocumentSchemaManager();
            Connection.AuthenticateService(schemaManager);

            if (schemaManager.CheckHasAccessToSchemaInCabinet(file.DocumentSchemaId, file.CabinetId) == false)
            {
                MessageBox.Show("The document cannot be added because you are neither the owner of the cabinet nor the member of the schema. Please select another schema for this document.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Checks all files, calling the service once per distinct (CabinetId, DocumentSchemaId)
        /// pair and caching the answer. The warning lists up to 10 names. Example: 13 files without
        /// access show 10 names and "(and 3 more documents)".
        /// </summary>
        public bool CheckIfCanAddDocuments(FileInformation[] files)
        {
            DocumentSchemaManager schemaManager = new DocumentSchemaManager();
            Connection.AuthenticateService(schemaManager);

            Dictionary<int, Dictionary<int, bool>> hasAccess = new Dictionary<int, Dictionary<int, bool>>();
            List<string> noAccessNames = new List<string>();

            foreach (FileInformation file in files)
            {
                bool access = false;
                bool found = false;
                Dictionary<int, bool> cabinetDict;

                if (hasAccess.TryGetValue(file.CabinetId, out cabinetDict))
                {
                    if (cabinetDict.TryGetValue(file.DocumentSchemaId, out access))
                    {
                        found = true;
                    }
                }

                if (found == false)
                {
                    access = schemaManager.CheckHasAccessToSchemaInCabinet(file.DocumentSchemaId, file.CabinetId);
                    if (!hasAccess.TryGetValue(file.CabinetId, out cabinetDict))
                    {
                        cabinetDict = new Dictionary<int, bool>();
                        hasAccess.Add(file.CabinetId, cabinetDict);
                    }
                    // found is false only when the pair is absent, so this Add never meets an
                    // existing key.
                    cabinetDict.Add(file.DocumentSchemaId, access);
                }

                if (!access)
                {
                    noAccessNames.Add(file.DocumentName);
                }
            }

            int count = noAccessNames.Count;
            if (count > 0)
            {
                string message = "Some documents cannot be added because you are neither the owner of the cabinet nor the member of the schema. Please select another schema for these documents:\n";
                for (int i = 0; i < count && i < 10; i++)
                {
                    message += "\n - " + noAccessNames[i];
                }

                if (count > 10)
                {
                    message += string.Format("\n(and {0} more documents)", noAccessNames.Count - 10);
                }

                MessageBox.Show(message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            return true;
        }

        public WatchedFolder[] GetWatchedFolders()
        {
            return watchedFolders.ToArray();
        }

        /// <summary>
        /// The folder starts watching as soon as it is added.
        /// </summary>
        public void AddWatchedFolder(WatchedFolder folder)
        {
            watchedFolders.Add(folder);
            folder.StartWatching();
        }

        /// <summary>
        /// The folder stops watching as it is removed.
        /// </summary>
        public void RemoveWatchedFolder(WatchedFolder folder)
        {
            watchedFolders.Remove(folder);
            folder.StopWatching();
        }

        /// <summary>
        /// Starts queued entries in list order. The number started is MaxTransfers minus the
        /// entries that are Active, Pausing or Paused, since paused ones keep their slot. Example:
        /// MaxTransfers 3 with one Active and one Paused entry starts one queued entry. A zero or
        /// negative allowance starts none.
        /// </summary>
        public void ProcessQueuedTransfers()
        {
            int activeTransfers = 0;

            foreach (TransferedFile file in transferedFiles)
            {
                if (file.State == TransferState.Active || file.State == TransferState.Pausing || file.State == TransferState.Paused)
                    activeTransfers++;
            }

            int allowed = Connection.Options.MaxTransfers - activeTransfers;

            // Iterates over a copy because BeginDownload can remove entries from the list during
            // the loop.
            foreach (TransferedFile file in transferedFiles.ToArray())
            {
                if (allowed <= 0)
                    break;

                if (file.State == TransferState.Queued)
                {
                    // Set before Begin* because BeginDownload's ContinueProcessing only proceeds
                    // for Active entries.
                    file.State = TransferState.Active;

                    if (file.Sending)
                        BeginUpload(file);
                    else
                        BeginDownload(file);

                    allowed--;
                }
            }
        }

        /// <summary>
        /// Drops every schema whose Name equals the DCC of any outbox or transfer entry, including
        /// finished entries still in the list.
        /// </summary>
        public DocumentSchemaItem[] FilterAlreadyUsedDCC(DocumentSchemaItem[] schemas)
        {
            List<DocumentSchemaItem> schemasNotUsed = new List<DocumentSchemaItem>();

            // if some of the dccs in outbox or in transfered files and schema dccs match, we remove those schemas from the list
            foreach (DocumentSchemaItem schema in schemas)
            {
                if (outbox.Exists(i => i.DCC == schema.Name) == false)
                {
                    if (transferedFiles.Exists(f => f.FileInformation.DCC == schema.Name) == false)
                        schemasNotUsed.Add(schema);
                }
            }

            return schemasNotUsed.ToArray();
        }
    }
}
