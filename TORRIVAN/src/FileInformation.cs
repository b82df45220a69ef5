/*
 * Holds the state of one file as mutable properties: an identifier fixed at construction, plus
 * document, metadata, path, location and status values that other code sets and reads. No member
 * validates or derives anything; each setter stores its value as given and each getter returns it
 * unchanged, so keeping related values such as HasMetadata and Metadata consistent is left to
 * callers.
 */
using System;
using TORRIVAN.DocumentManagerService;

namespace TORRIVAN
{
	/// <summary>
	/// Represents the FileInformation class.
	/// </summary>
	public class FileInformation
	{
		#region Data Members

		private int fileId;
		private int documentId;
		private int metadataVersionId;
		private int documentSchemaId;
		private string documentName;
		private string dcc;
		private string documentTitle;
		/// <summary>
		/// Until it is assigned, this holds DateTime.MinValue, the default for DateTime.
		/// </summary>
		private DateTime documentDate;
		private string oldDCC;
		/// <summary>
		/// The array is stored and returned by reference, so changes a caller makes to its elements
		/// show through this object; it is null until set.
		/// </summary>
		private FieldWithValue[] metadata;
		private string typeName;
		private string localPath;
		private string tempPath;
		/// <summary>
		/// The explicit false matches the bool default, as it does for the other flags initialised
		/// in this region.
		/// </summary>
		private bool autoDelete = false;
		private int folderId;
		private int cabinetId;
		private string serverLocation;
		private bool hasMetadata = false;
		private bool hasLocation = false;
		private string application;
		private bool emailNotify = false;

		#endregion

		#region Instance Constructors

		/// <summary>
		/// This is the only constructor and FileId has no setter, so the id cannot change after
		/// construction; every other value starts at its type default until set.
		/// </summary>
		public FileInformation(int fileId)
		{
			this.fileId = fileId;
		}

		#endregion

		#region Property Definitions

		public int FileId
		{
			get { return this.fileId; }
		}

		public int DocumentId
		{
			get { return this.documentId; }
			set { this.documentId = value; }
		}

		public int MetadataVersionId
		{
			get { return this.metadataVersionId; }
			set { this.metadataVersionId = value; }
		}

		public int DocumentSchemaId
		{
			get { return this.documentSchemaId; }
			set { this.documentSchemaId = value; }
		}

		public string DocumentName
		{
			get { return this.documentName; }
			set { this.documentName = value; }
		}

		public string DCC
		{
			get { return this.dcc; }
			set { this.dcc = value; }
		}

		public string DocumentTitle
		{
			get { return this.documentTitle; }
			set { this.documentTitle = value; }
		}

		public DateTime DocumentDate
		{
			get { return this.documentDate; }
			set { this.documentDate = value; }
		}

		public string OldDCC
		{
			get { return this.oldDCC; }
			set { this.oldDCC = value; }
		}

		public FieldWithValue[] Metadata
		{
			get { return this.metadata; }
			set { this.metadata = value; }
		}

		public string TypeName
		{
			get { return this.typeName; }
			set { this.typeName = value; }
		}

		public string LocalPath
		{
			get { return this.localPath; }
			set { this.localPath = value; }
		}

		public string TempPath
		{
			get { return this.tempPath; }
			set { this.tempPath = value; }
		}

		public bool AutoDelete
		{
			get { return this.autoDelete; }
			set { this.autoDelete = value; }
		}

		public int FolderId
		{
			get { return this.folderId; }
			set { this.folderId = value; }
		}

		public int CabinetId
		{
			get { return this.cabinetId; }
			set { this.cabinetId = value; }
		}

		public string ServerLocation
		{
			get { return this.serverLocation; }
			set { this.serverLocation = value; }
		}


		public bool HasMetadata
		{
			get { return this.hasMetadata; }
			set { this.hasMetadata = value; }
		}

		public bool HasLocation
		{
			get { return this.hasLocation; }
			set { this.hasLocation = value; }
		}

		public string Application
		{
			get {
				return application; 
			}
			set { 
				application = value; 
			}
		}

		public bool EmailNotify
		{
			get 
			{
				return emailNotify; 
			}
			set 
			{ 
				emailNotify = value; 
			}
		}

		public bool MoveLinks {
			get { return moveLinks; }
			set { moveLinks = value; }
		}

		public bool MoveLinksAllVersions {
			get { return moveLinksAllVersions; }
			set { moveLinksAllVersions = value; }
		}

		public bool Failed {
			get {
				return failed;
			}
			set {
				failed = value;
			}
		}

		/// <summary>
		/// Nothing in this class increments or limits this count; any int, including a negative
		/// one, is stored as given.
		/// </summary>
		public int RetryCount {
			get {
				return retryCount;
			}
			set {
				retryCount = value;
			}
		}

		/// <summary>
		/// These backing fields are declared after the properties that use them, which C# allows;
		/// like the other fields they start at false and 0.
		/// </summary>
		private bool moveLinks;
		private bool moveLinksAllVersions;
		private bool failed;
		private int retryCount;
		#endregion
	} // EOC
} // EON
