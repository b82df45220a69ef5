/*
 * Persists the client's local state between runs as XML. The empty constructor builds a fresh
 * tree, while the file constructor loads one and caches its five section nodes. The Add methods
 * append elements to those sections, the Get methods rebuild objects from them, and Save writes
 * the tree back. Writing and reading come in matching private pairs for transfers, file
 * information and watched folders, and each reader expects the element and attribute names its
 * writer produced. Optional values are written only when they differ from a default, so a node or
 * attribute missing on load leaves that member unset. Metadata fields are built as a separate XML
 * fragment that is Deflate-compressed and Base64-encoded into a single text node.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.IO;
using System.IO.Compression;
using TORRIVAN.DocumentManagerService;

namespace TORRIVAN
{
    /// <summary>
    /// Reads and writes the client's local state as one XML document with a fixed root "torrivan" and
    /// five section nodes. Each Add method only appends, so calling it twice for the same item
    /// stores a duplicate.
    /// </summary>
    public class DataSerializer
    {
        /// <summary>
        /// Owns every element created here; the five section fields below point into its tree, and
        /// the Add and Get methods append and read through them instead of searching from the root.
        /// </summary>
        private XmlDocument document;
        private XmlNode config;
        private XmlNode outbox;
        private XmlNode transferedFiles;
        private XmlNode checkedOut;
        private XmlNode watchedFolders;

        /// <summary>
        /// Builds an empty document in the layout that the file-loading constructor expects: root
        /// "torrivan" holding the sections config, outbox, transferedFiles, checkedOut and
        /// watchedFolders.
        /// </summary>
        public DataSerializer()
        {
            document = new XmlDocument();
            XmlElement root = document.CreateElement("torrivan");
            // The version attribute is written here but never read back by the file-loading
            // constructor.
            root.SetAttribute("version", "1.0");
            document.AppendChild(root);
            
            config = document.CreateElement("config");
            root.AppendChild(config);

            outbox = document.CreateElement("outbox");
            root.AppendChild(outbox);

            transferedFiles = document.CreateElement("transferedFiles");
            root.AppendChild(transferedFiles);

            checkedOut = document.CreateElement("checkedOut");
            root.AppendChild(checkedOut);

            watchedFolders = document.CreateElement("watchedFolders");
            root.AppendChild(watchedFolders);
        }

        /// <summary>
        /// Loads a saved file and finds each section among the direct children of the document's
        /// first node by element name. A section absent from the file leaves its field null, so a
        /// later Add or Get on that section throws NullReferenceException.
        /// </summary>
        public DataSerializer(string fileName)
        {
            document = new XmlDocument();
            // With no resolver, external DTDs and entities referenced by the file are not fetched
            // while loading.
            document.XmlResolver = null;
            document.Load(fileName);

            XmlNode root = document.FirstChild;
            config = root.SelectSingleNode("config");
            outbox = root.SelectSingleNode("outbox");
            transferedFiles = root.SelectSingleNode("transferedFiles");
            checkedOut = root.SelectSingleNode("checkedOut");
            watchedFolders = root.SelectSingleNode("watchedFolders");
        }

        /// <summary>
        /// Writes the whole tree, including everything loaded by the file constructor and every
        /// element appended since, to the given file.
        /// </summary>
        public void Save(string fileName)
        {
            document.Save(fileName);
        }

        /// <summary>
        /// Each call adds a new value element, but GetConfigValue returns the first match. After
        /// AddConfigValue("port", "80") and then AddConfigValue("port", "81"), the lookup still
        /// yields "80".
        /// </summary>
        public void AddConfigValue(string name, string value)
        {
            XmlElement element = document.CreateElement("value");
            element.SetAttribute("name", name);
            element.InnerText = value;
            config.AppendChild(element);
        }

        public void AddOutboxFile(FileInformation info)
        {
            // Outbox entries use the same info layout as the one nested inside transferred files,
            // so both readers share DeserializeFileInformation.
            outbox.AppendChild(SerializeFileInformation(info));
        }

        public void AddTransferedFile(TransferedFile file)
        {
            transferedFiles.AppendChild(SerializeTransferedFile(file));
        }

        /// <summary>
        /// If one id is added twice, GetCheckedOutLocations keeps the later location, because it
        /// assigns through the dictionary indexer.
        /// </summary>
        public void AddCheckedOutLocation(int documentId, string location)
        {
            XmlElement element = document.CreateElement("location");
            element.SetAttribute("documentId", documentId.ToString());
            element.InnerText = location;
            checkedOut.AppendChild(element);
        }

        public void AddWatchedFolder(WatchedFolder folder)
        {
            watchedFolders.AppendChild(SerializeWatchedFolder(folder));
        }

        /// <summary>
        /// Builds an XPath expression around the name and takes the first matching value element.
        /// When none matches, the caller's default comes back, but an element that is present with
        /// empty text yields "" rather than the default.
        /// </summary>
        public string GetConfigValue(string name, string defaultValue)
        {
            XmlNode node = config.SelectSingleNode(
                string.Format("value[@name='{0}']", name));
            if (node != null)
            {
                return node.InnerText;
            }
            return defaultValue;
        }

        public List<FileInformation> GetOutboxFiles()
        {
            List<FileInformation> files = new List<FileInformation>();
            // Rebuilds items in document order; every child of outbox must be an element, since
            // each is cast to XmlElement before parsing.
            foreach (XmlNode node in outbox.ChildNodes)
            {
                files.Add(DeserializeFileInformation((XmlElement)node));
            }
            return files;
        }

        public List<TransferedFile> GetTransferedFiles()
        {
            List<TransferedFile> files = new List<TransferedFile>();
            // Each child must be a file element laid out as SerializeTransferedFile writes it, or
            // the parsing of its state or info child fails.
            foreach (XmlNode node in transferedFiles.ChildNodes)
            {
                files.Add(DeserializeTransferedFile((XmlElement)node));
            }
            return files;
        }

        public Dictionary<int, string> GetCheckedOutLocations()
        {
            Dictionary<int, string> locations = new Dictionary<int, string>();
            foreach (XmlNode node in checkedOut.ChildNodes)
            {
                // A documentId that is missing or not an int makes int.Parse throw and aborts the
                // whole read.
                int documentId = int.Parse(((XmlElement) node).GetAttribute("documentId"));
                locations[documentId] = node.InnerText;
            }
            return locations;
        }

        public List<WatchedFolder> GetWatchedFolders()
        {
            List<WatchedFolder> folders = new List<WatchedFolder>();
            foreach (XmlNode node in watchedFolders.ChildNodes)
            {
                // Folders come back in the order they were appended.
                folders.Add(DeserializeWatchedFolder((XmlElement)node));
            }
            return folders;
        }

        /// <summary>
        /// Writes the transfer state as at most one flag attribute on the state element, so Active,
        /// and any other state not tested here, writes no flag and reads back as Active. The token,
        /// completion date and size are left out when at their defaults, and the nested file
        /// information is appended last.
        /// </summary>
        private XmlElement SerializeTransferedFile(TransferedFile file)
        {
            XmlElement fileEl = document.CreateElement("file");
            if (file.Token != Guid.Empty)
            {
                fileEl.SetAttribute("token", file.Token.ToString());
            }
            XmlElement stateEl = document.CreateElement("state");
            // sending is always written as 1 or 0, unlike the other flags, which appear only when
            // set.
            stateEl.SetAttribute("sending", file.Sending ? "1" : "0");
            if (file.CheckIn)
            {
                stateEl.SetAttribute("checkIn", "1");
            }
            if (file.State == TransferState.Completed)
            {
                stateEl.SetAttribute("completed", "1");
            }
            else if (file.State == TransferState.Cancelled)
            {
                stateEl.SetAttribute("cancelled", "1");
            }
            else if (file.State == TransferState.Failed)
            {
                stateEl.SetAttribute("failed", "1");
            }
            else if (file.State == TransferState.Paused)
            {
                stateEl.SetAttribute("paused", "1");
            }
            else if (file.State == TransferState.Queued)
            {
                stateEl.SetAttribute("queued", "1");
            }
            fileEl.AppendChild(stateEl);
            // If the transfered file was completed, record the completion date.
            if (file.CompletedDate != default(DateTime))
            {
                XmlElement dateEl = document.CreateElement("completed");
                // ToBinary keeps the DateTime's Kind along with its ticks, and
                // DeserializeTransferedFile reverses it with DateTime.FromBinary.
                dateEl.InnerText = file.CompletedDate.ToBinary().ToString();
                fileEl.AppendChild(dateEl);
            }
            // Record the file size
            if (file.TotalSize != 0)
            {
                // TransferedSize is saved only together with a nonzero TotalSize. With TotalSize 0
                // the size element is skipped, and neither size is set on load.
                XmlElement sizeEl = document.CreateElement("size");
                sizeEl.SetAttribute("total", file.TotalSize.ToString());
                sizeEl.SetAttribute("transfered", file.TransferedSize.ToString());
                fileEl.AppendChild(sizeEl);
            }

            fileEl.AppendChild(SerializeFileInformation(file.FileInformation));
            return fileEl;
        }

        /// <summary>
        /// The state element is required, since its attributes are read without a null check;
        /// token, completed and size are optional.
        /// </summary>
        private TransferedFile DeserializeTransferedFile(XmlElement element)
        {
            TransferedFile transfered = new TransferedFile();
            string text = element.GetAttribute("token");
            // A missing token attribute reads as an empty string, so Token stays as the new object
            // has it.
            if (!string.IsNullOrEmpty(text))
            {
                transfered.Token = new Guid(text);
            }
            XmlElement state = (XmlElement) element.SelectSingleNode("state");
            text = state.GetAttribute("sending");
            transfered.Sending = (text == "1");
            text = state.GetAttribute("checkIn");
            transfered.CheckIn = (text == "1");
            // Flags are tested in the fixed order completed, cancelled, failed, paused, queued,
            // and the first one equal to "1" decides the state. An element carrying both completed
            // and paused loads as Completed, and one with no flag gives Active.
            text = state.GetAttribute("completed");
            if (text == "1")
            {
                transfered.State = TransferState.Completed;
            }
            else
            {
                text = state.GetAttribute("cancelled");
                if (text == "1")
                {
                    transfered.State = TransferState.Cancelled;
                }
                else
                {
                    text = state.GetAttribute("failed");
                    if (text == "1")
                    {
                        transfered.State = TransferState.Failed;
                    }
                    else
                    {
                        text = state.GetAttribute("paused");
                        if (text == "1")
                        {
                            transfered.State = TransferState.Paused;
                        }
                        else
                        {
                            text = state.GetAttribute("queued");
                            if (text == "1")
                            {
                                transfered.State = TransferState.Queued;
                            }
                            else
                            {
                                transfered.State = TransferState.Active;
                            }
                        }
                    }
                }
            }

            // Check if the transfer contains a completion date.
            XmlElement dateEl = (XmlElement)element.SelectSingleNode("completed");
            if (dateEl != null)
            {
                transfered.CompletedDate = DateTime.FromBinary(long.Parse(dateEl.InnerText));
            }

            // Load the file size
            XmlElement sizeEl = (XmlElement)element.SelectSingleNode("size");
            if (sizeEl != null)
            {
                text = sizeEl.GetAttribute("total");
                // Once a size element is present both attributes are required; a missing one reads
                // as an empty string and long.Parse throws.
                transfered.TotalSize = long.Parse(text);
                text = sizeEl.GetAttribute("transfered");
                transfered.TransferedSize = long.Parse(text);
            }

            // The info child is always written by SerializeTransferedFile and must exist here.
            transfered.FileInformation = DeserializeFileInformation((XmlElement)element.SelectSingleNode("info"));
            return transfered;
        }

        /// <summary>
        /// fileId, name and application are always written. Every other member is emitted only when
        /// it differs from zero, false, null or DateTime.MinValue, and the reader leaves a member
        /// unset when its node is absent.
        /// </summary>
        private XmlElement SerializeFileInformation(FileInformation info)
        {
            XmlElement infoEl = document.CreateElement("info");
            infoEl.SetAttribute("fileId", info.FileId.ToString());
            if (info.DocumentId != 0)
            {
                infoEl.SetAttribute("documentId", info.DocumentId.ToString());
            }
            if (info.MetadataVersionId != 0)
            {
                infoEl.SetAttribute("metadataVersionId", info.MetadataVersionId.ToString());
            }
            if (info.EmailNotify)
            {
                infoEl.SetAttribute("emailNotify", "1");
            }
            if (info.Failed)
            {
                infoEl.SetAttribute("failed", "1");
            }
            if (info.RetryCount > 0)
            {
                infoEl.SetAttribute("retryCount", info.RetryCount.ToString());
            }
            XmlElement nameEl = document.CreateElement("name");
            nameEl.InnerText = info.DocumentName;
            infoEl.AppendChild(nameEl);

            if (info.DCC != null)
            {
                XmlElement dccEl = document.CreateElement("dcc");
                dccEl.InnerText = info.DCC;
                // An OldDCC that is null or empty is not written. On load a missing attribute
                // reads as an empty string, so OldDCC comes back as "" in both cases.
                if (!string.IsNullOrEmpty(info.OldDCC))
                {
                    dccEl.SetAttribute("oldDCC", info.OldDCC);
                }
                infoEl.AppendChild(dccEl);
            }

            if (info.MoveLinks)
            {
                XmlElement linksEl = document.CreateElement("links");
                linksEl.SetAttribute("move", "1");
                // The all flag is written only under move, and the reader looks at it only when
                // move is 1.
                if (info.MoveLinksAllVersions)
                {
                    linksEl.SetAttribute("all", "1");
                }
                infoEl.AppendChild(linksEl);
            }

            if (info.TypeName != null)
            {
                XmlElement typeEl = document.CreateElement("type");
                typeEl.InnerText = info.TypeName;
                infoEl.AppendChild(typeEl);
            }

            if (info.LocalPath != null)
            {
                XmlElement pathEl = document.CreateElement("path");
                pathEl.InnerText = info.LocalPath;
                // AutoDelete rides on the path element, so it is not stored when LocalPath is
                // null.
                if (info.AutoDelete)
                {
                    pathEl.SetAttribute("autoDelete", "1");
                }
                infoEl.AppendChild(pathEl);
            }
            if (info.TempPath != null)
            {
                XmlElement tempPathEl = document.CreateElement("tempPath");
                tempPathEl.InnerText = info.TempPath;
                infoEl.AppendChild(tempPathEl);
            }

            if (info.ServerLocation != null)
            {
                XmlElement locationEl = document.CreateElement("location");
                locationEl.InnerText = info.ServerLocation;
                // folderId and cabinetId are kept only alongside ServerLocation. The reader sets
                // HasLocation from the location element's presence alone.
                if (info.FolderId != 0)
                {
                    locationEl.SetAttribute("folderId", info.FolderId.ToString());
                }
                if (info.CabinetId != 0)
                {
                    locationEl.SetAttribute("cabinetId", info.CabinetId.ToString());
                }
                infoEl.AppendChild(locationEl);
            }

            XmlElement appEl = document.CreateElement("application");
            // application is always written, and the reader requires it because it reads the
            // node's text without a null check.
            appEl.InnerText = info.Application;
            infoEl.AppendChild(appEl);

            if (info.Metadata != null)
            {
                XmlElement metadataEl = document.CreateElement("metadata");
                // SerializeMetadata packs the fields into compressed Base64 text. The schema id is
                // always written beside it and must parse as an int on load.
                metadataEl.InnerText = SerializeMetadata(info.Metadata);
                metadataEl.SetAttribute("documentSchemaId",
                    info.DocumentSchemaId.ToString());
                infoEl.AppendChild(metadataEl);
            }

            if (info.DocumentTitle != null)
            {
                XmlElement titleEl = document.CreateElement("title");
                titleEl.InnerText = info.DocumentTitle;
                infoEl.AppendChild(titleEl);
            }

            // DateTime.MinValue means no document date, so it is the one value this element never
            // stores.
            if (info.DocumentDate != DateTime.MinValue)
            {
                XmlElement dateEl = document.CreateElement("date");
                dateEl.InnerText = info.DocumentDate.ToBinary().ToString();
                infoEl.AppendChild(dateEl);
            }

            return infoEl;
        }

        /// <summary>
        /// Attributes are read with GetAttribute, which returns an empty string when the attribute
        /// is absent. Optional numbers are therefore parsed only when non-empty, and flags are true
        /// only for the exact text "1".
        /// </summary>
        private FileInformation DeserializeFileInformation(XmlElement element)
        {
            string text = element.GetAttribute("fileId");
            // fileId is mandatory: a missing or non-numeric value makes int.Parse throw and aborts
            // loading the whole list.
            int fileId = int.Parse(text);
            FileInformation info = new FileInformation(fileId);

            text = element.GetAttribute("documentId");
            if (!string.IsNullOrEmpty(text))
            {
                info.DocumentId = int.Parse(text);
            }
            text = element.GetAttribute("metadataVersionId");
            if (!string.IsNullOrEmpty(text))
            {
                info.MetadataVersionId = int.Parse(text);
            }
            text = element.GetAttribute("emailNotify");
            info.EmailNotify = text == "1";
            text = element.GetAttribute("failed");
            info.Failed = text == "1";
            text = element.GetAttribute("retryCount");
            if (!string.IsNullOrEmpty(text))
            {
                info.RetryCount = int.Parse(text);
            }

            XmlNode node = element.SelectSingleNode("name");
            // The name element is required; it is read without a null check.
            info.DocumentName = node.InnerText;

            node = element.SelectSingleNode("dcc");
            if (node != null)
            {
                info.DCC = node.InnerText;
                info.OldDCC = ((XmlElement) node).GetAttribute("oldDCC");
            }

            node = element.SelectSingleNode("links");
            if (node != null)
            {
                text = ((XmlElement) node).GetAttribute("move");
                info.MoveLinks = (text == "1");
                if (info.MoveLinks)
                {
                    text = ((XmlElement) node).GetAttribute("all");
                    info.MoveLinksAllVersions = (text == "1");
                }
            }

            node = element.SelectSingleNode("type");
            if (node != null)
            {
                info.TypeName = node.InnerText;
            }

            node = element.SelectSingleNode("path");
            if (node != null)
            {
                info.LocalPath = node.InnerText;
                text = ((XmlElement) node).GetAttribute("autoDelete");
                info.AutoDelete = (text == "1");
            }
            node = element.SelectSingleNode("tempPath");
            if (node != null)
            {
                info.TempPath = node.InnerText;
            }

            node = element.SelectSingleNode("location");
            if (node != null)
            {
                info.ServerLocation = node.InnerText;
                text = ((XmlElement) node).GetAttribute("folderId");
                if (!string.IsNullOrEmpty(text))
                {
                    info.FolderId = int.Parse(text);
                }
                text = ((XmlElement) node).GetAttribute("cabinetId");
                if (!string.IsNullOrEmpty(text))
                {
                    info.CabinetId = int.Parse(text);
                }
                // HasLocation and HasMetadata are set only from the presence of their elements,
                // never from an attribute.
                info.HasLocation = true;
            }

            node = element.SelectSingleNode("application");
            info.Application = node.InnerText;

            node = element.SelectSingleNode("metadata");
            if (node != null)
            {
                info.Metadata = DeserializeMetadata(node.InnerText);
                text = ((XmlElement) node).GetAttribute("documentSchemaId");
                info.DocumentSchemaId = int.Parse(text);
                info.HasMetadata = true;
            }

            node = element.SelectSingleNode("title");
            if (node != null)
            {
                info.DocumentTitle = node.InnerText;
            }
            node = element.SelectSingleNode("date");
            if (node != null)
            {
                info.DocumentDate = DateTime.FromBinary(long.Parse(node.InnerText));
            }

            return info;
        }

        /// <summary>
        /// Each pair in folder.Files becomes a file element with the int value in id and the string
        /// key as text. An empty collection still writes an empty files element.
        /// </summary>
        private XmlElement SerializeWatchedFolder(WatchedFolder folder)
        {
            XmlElement folderEl = document.CreateElement("folder");
            XmlElement pathEl = document.CreateElement("path");
            pathEl.InnerText = folder.FolderPath;
            if (folder.AutoDelete)
            {
                pathEl.SetAttribute("autoDelete", "1");
            }
            folderEl.AppendChild(pathEl);

            XmlElement filesEl = document.CreateElement("files");
            foreach (KeyValuePair<string, int> pair in folder.Files)
            {
                XmlElement fileEl = document.CreateElement("file");
                fileEl.SetAttribute("id", pair.Value.ToString());
                fileEl.InnerText = pair.Key;
                filesEl.AppendChild(fileEl);
            }
            folderEl.AppendChild(filesEl);

            return folderEl;
        }

        private WatchedFolder DeserializeWatchedFolder(XmlElement element)
        {
            // The path element is required; AutoDelete is set only when its attribute is exactly
            // "1".
            XmlNode pathEl = element.SelectSingleNode("path");
            WatchedFolder folder = new WatchedFolder(pathEl.InnerText);
            string text = ((XmlElement)pathEl).GetAttribute("autoDelete");
            if (text == "1")
            {
                folder.AutoDelete = true;
            }

            // Retrieve the list of saved files
            XmlNodeList fileNodes = element.SelectNodes("files/file");
            // If the files element is absent, SelectNodes returns an empty list and the folder
            // gets no files.
            foreach (XmlNode node in fileNodes)
            {
                string fileName = node.InnerText;
                int fileId = int.Parse(((XmlElement)node).GetAttribute("id"));
                // Dictionary.Add throws if the same name appears twice in the saved file.
                folder.Files.Add(fileName, fileId);
            }

            return folder;
        }

        /// <summary>
        /// Builds a detached fields element with one field child per entry, holding its id, a type
        /// tag and the value as text. It writes that element through an XmlTextWriter into a
        /// Deflate stream over a MemoryStream and returns the bytes as Base64. A null value, or one
        /// of a type not tested here, leaves a field with only its id, which DeserializeMetadata
        /// reads back with no value assigned.
        /// </summary>
        private string SerializeMetadata(FieldWithValue[] fields)
        {
            // Created by this document but never appended, so it does not appear in the saved tree
            // except as the encoded text.
            XmlElement metadataEl = document.CreateElement("fields");
            foreach (FieldWithValue field in fields)
            {
                XmlElement element = document.CreateElement("field");
                element.SetAttribute("id", field.FieldId.ToString());
                if (field.FieldValue != null)
                {
                    if (field.FieldValue is string)
                    {
                        element.SetAttribute("type", "string");
                        element.InnerText = (string)field.FieldValue;
                    }
                    else if (field.FieldValue is int)
                    {
                        element.SetAttribute("type", "int");
                        element.InnerText = field.FieldValue.ToString();
                    }
                    else if (field.FieldValue is bool)
                    {
                        element.SetAttribute("type", "bool");
                        element.InnerText = ((bool)field.FieldValue) ? "1" : "0";
                    }
                    else if (field.FieldValue is decimal)
                    {
                        element.SetAttribute("type", "decimal");
                        // decimal.GetBits gives four ints: the low, middle and high parts of the
                        // 96-bit integer, plus a flags word with scale and sign. 1.5m becomes
                        // "15,0,0,65536": the integer is 15 and scale 1 sits in bits 16 to 23.
                        element.InnerText = SerializeArray(decimal.GetBits((decimal)field.FieldValue));
                    }
                    else if (field.FieldValue is DateTime)
                    {
                        element.SetAttribute("type", "DateTime");
                        // Only Ticks are kept, so the Kind is dropped and the value loads as
                        // DateTimeKind.Unspecified, unlike the ToBinary dates elsewhere in this
                        // class.
                        element.InnerText = (((DateTime)field.FieldValue).Ticks).ToString();
                    }
                    else if (field.FieldValue is int[])
                    {
                        element.SetAttribute("type", "int[]");
                        element.InnerText = SerializeArray((int[])field.FieldValue);
                    }
                }
                metadataEl.AppendChild(element);
            }

            MemoryStream ms = new MemoryStream();
            // leaveOpen is true so that closing the writer, which closes the Deflate stream and
            // flushes its final block, leaves ms readable. ToArray must come after that Close, or
            // the compressed bytes would be incomplete.
            DeflateStream stream = new DeflateStream(ms, CompressionMode.Compress, true);
            XmlTextWriter writer = new XmlTextWriter(stream, Encoding.UTF8);
            metadataEl.WriteTo(writer);
            writer.Close();
            byte[] itemData = ms.ToArray();
            ms.Close();
            return Convert.ToBase64String(itemData);
        }

        /// <summary>
        /// Reverses SerializeMetadata: decodes Base64, inflates the bytes and reads the single
        /// fields element through this document's ReadNode, which returns a node not attached to
        /// the tree.
        /// </summary>
        private FieldWithValue[] DeserializeMetadata(string encoded)
        {
            // Text that is not valid Base64 makes FromBase64String throw FormatException.
            byte[] itemData = Convert.FromBase64String(encoded);
            MemoryStream ms = new MemoryStream(itemData);
            DeflateStream stream = new DeflateStream(ms, CompressionMode.Decompress);
            XmlTextReader reader = new XmlTextReader(stream);
            reader.XmlResolver = null;
            XmlNode fieldsNode = this.document.ReadNode(reader);
            reader.Close();

            List<FieldWithValue> fields = new List<FieldWithValue>();
            foreach (XmlNode node in fieldsNode.ChildNodes)
            {
                FieldWithValue field = new FieldWithValue();
                string text = ((XmlElement)node).GetAttribute("id");
                field.FieldId = int.Parse(text);
                text = ((XmlElement)node).GetAttribute("type");
                // The type tag picks the parser. A missing or unknown tag matches no case, so no
                // value is assigned before the field is added.
                switch (text)
                {
                    case "string":
                        field.FieldValue = node.InnerText;
                        break;
                    case "int":
                        field.FieldValue = int.Parse(node.InnerText);
                        break;
                    case "bool":
                        field.FieldValue = (node.InnerText == "1");
                        break;
                    case "decimal":
                        // The decimal constructor needs exactly four ints, as produced by GetBits
                        // in SerializeMetadata.
                        field.FieldValue = new decimal(DeserializeArray(node.InnerText));
                        break;
                    case "DateTime":
                        field.FieldValue = new DateTime(long.Parse(node.InnerText));
                        break;
                    case "int[]":
                        field.FieldValue = DeserializeArray(node.InnerText);
                        break;
                }
                
                fields.Add(field);
            }
            return fields.ToArray();
        }

        /// <summary>
        /// Joins with commas and no spaces: {1, -2, 3} gives "1,-2,3", and an empty array gives an
        /// empty string.
        /// </summary>
        private string SerializeArray(int[] data)
        {
            string[] values = new string[data.Length];
            for (int x = 0; x < data.Length; x++)
            {
                values[x] = data[x].ToString();
            }
            return string.Join(",", values);
        }

        /// <summary>
        /// Inverse of SerializeArray. An empty or null text returns an empty array early, because
        /// "".Split(',') would yield one empty item that int.Parse rejects.
        /// </summary>
        private int[] DeserializeArray(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return new int[0];
            }
            string[] values = text.Split(',');
            int[] array = new int[values.Length];
            for (int x = 0; x < values.Length; x++)
            {
                array[x] = int.Parse(values[x]);
            }
            return array;
        }
    }

}
