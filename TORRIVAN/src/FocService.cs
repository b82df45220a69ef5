namespace TORRIVAN
{
	using System;
	using System.Windows.Forms;
	using System.Runtime.Remoting;
	using System.Security.Permissions;

	/// <summary>
	/// Provides access and contains callback methods called by TelneTia
	/// </summary>
	public class FocService : MarshalByRefObject 
	{
		#region Attributes
		private delegate void AddDocumentDelegate(string filePath, string tempPath, string appName);
		private delegate void CheckInDocumentDelegate(string filePath, string tempPath, string appName);
		private delegate void DownloadDocumentsDelegate(string appName);
		private delegate void OpenDesktopDelegate();
		private delegate void CloseDelegate();

		private bool dialogOpen;
		/// <summary>
		/// This field is static and shared by all instances, while the open flag and the lock
		/// belong to each instance. CloseForm therefore reaches whichever dialog was opened last.
		/// </summary>
		private static Form dialogForm;
		private object dialogLock = new object();
		#endregion

		#region Constructors and Destructors
		/// <summary>
		/// Default constructor
		/// </summary>
		public FocService()
		{
		}
		#endregion

		#region Methods
		/// <summary>
		/// Asynchronously adds a file to the repository
		/// </summary>
		/// <param name="filePath">The absolute path to the file</param>
		/// <param name="tempPath">The path to the temp file</param>
		/// <param name="appName">The name of the application that is to be associated with this file</param>
		public void AddDocument(string filePath, string tempPath, string appName)
		{
			AddDocumentDelegate addDocument = new AddDocumentDelegate(this.AddDocumentAsync);
			// BeginInvoke returns at once and runs the work on the main form's UI thread, so the
			// remote caller never waits for the modal dialog. Forms must be created on that
			// thread.
			MainForm.Instance.BeginInvoke(addDocument, new object[] { filePath, tempPath, appName });
		}


		/// <summary>
		/// Asynchronously checks in a file into the repository
		/// </summary>
		/// <param name="filePath">The absolute path to the file</param>
		/// <param name="tempPath">The path to the temp file</param>
		/// <param name="appName">The name of the application that is to be associated with this file</param>
		public void CheckInDocument(string filePath, string tempPath, string appName)
		{
			CheckInDocumentDelegate checkInDocument = new CheckInDocumentDelegate(this.CheckInDocumentAsync);
			MainForm.Instance.BeginInvoke(checkInDocument, new object[] { filePath, tempPath, appName });
		}


		/// <summary>
		/// Asynchronously Opens a dialog window containing a list of documents that can be downloaded
		/// </summary>
		/// <param name="appName">The name of the application that is to be associated with this file</param>
		public void DownloadDocuments(string appName)
		{
			DownloadDocumentsDelegate downloadDocuments = new DownloadDocumentsDelegate(this.DownloadDocumentsAsync);
			MainForm.Instance.BeginInvoke(downloadDocuments, new object[] { appName });
		}


		/// <summary>
		/// Asynchronously adds a file to the repository
		/// </summary>
		/// <param name="filePath">The absolute path to the file</param>
		/// <param name="tempPath">The path to the temp file</param>
		/// <param name="appName">The name of the application that is to be associated with this file</param>
		private void AddDocumentAsync(string filePath, string tempPath, string appName)
		{
			// The flag is tested and set inside the lock so that only one of the three dialog
			// paths can pass. A second request that arrives while a dialog or warning box is
			// showing is dropped, not queued.
			lock(this.dialogLock) 
			{
				if (this.dialogOpen)
					return;

				this.dialogOpen = true;
			}

			// The finally block always clears the flag and the form reference, even when a form
			// throws. Without it a single failure would block every later request and make
			// GetPermissions report false for good.
			try
			{
				if (Connection.IsConnected)
				{
					if (Connection.CheckAccessAny(Common.Operations.create_document_electronic_document, Common.Operations.create_document_electronic_record))
					{
						AddDocumentForm addDocument = new AddDocumentForm(filePath, tempPath, appName);
						// The form is published through the static field before ShowDialog blocks,
						// so CloseForm can reach it while it is open.
						dialogForm = addDocument;
						addDocument.ShowDialog();
						addDocument.Dispose();
					}
					else
					{
						MessageBox.Show("You have insufficient permissions to create documents.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}
				}
				else
				{
					MessageBox.Show("You have to logon to TelneTia to create documents.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			}
			finally 
			{
				dialogForm = null;
				this.dialogOpen = false;
			}
		}


		/// <summary>
		/// Asynchronously checks in a file into the repository
		/// </summary>
		/// <param name="filePath">The absolute path to the file</param>
		/// <param name="tempPath">The path to the temp file</param>
		/// <param name="appName">The name of the application that is to be associated with this file</param>
		private void CheckInDocumentAsync(string filePath, string tempPath, string appName)
		{
			lock(this.dialogLock) 
			{
				if (this.dialogOpen)
					return;

				this.dialogOpen = true;
			}

			try
			{
				if (Connection.IsConnected)
				{
					if (Connection.CheckAccessAny(Common.Operations.check_out_in_a_document_version_electronic_document, Common.Operations.check_out_in_a_document_version_offline_document))
					{
						CheckInDocumentForm checkInDocument = new CheckInDocumentForm(filePath, tempPath, appName);
						dialogForm = checkInDocument;
						checkInDocument.ShowDialog();
						checkInDocument.Dispose();
					}
					else
					{
						MessageBox.Show("You have insufficient permissions to check in documents.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}
				}
				else
				{
					MessageBox.Show("You have to logon to TelneTia to check in documents.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			}
			finally 
			{
				dialogForm = null;
				this.dialogOpen = false;
			}
		}


		/// <summary>
		/// Asynchronously Opens a dialog window containing a list of documents that can be downloaded
		/// </summary>
		/// <param name="appName">The name of the application that is to be associated with this file</param>
		private void DownloadDocumentsAsync(string appName)
		{
			lock(this.dialogLock) 
			{
				if (this.dialogOpen)
					return;

				this.dialogOpen = true;
			}

			try
			{
				if (Connection.IsConnected)
				{
					if (Connection.CheckAccessAny(Common.Operations.download_document_electronic_document, Common.Operations.download_document_electronic_record))
					{
						GetDocumentForm getDocument = new GetDocumentForm(appName);
						dialogForm = getDocument;
						getDocument.ShowDialog();
						getDocument.Dispose();
					}
					else
					{
						MessageBox.Show("You have insufficient permissions to download documents.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}
				}
				else
				{
					MessageBox.Show("You have to logon to TelneTia to download documents.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			}
			finally 
			{
				dialogForm = null;
				this.dialogOpen = false;
			}
		}


		/// <summary>
		/// Obtains the lifetime service object to control its lifetime policy
		/// </summary>
		/// <remarks>
		/// InitializeLifetimeService is called when the remote object is created, and determines its lifetime. 
		/// The default implementation obtains a lifetime lease, which has an initial lifetime of five minutes. 
		/// If the object has no remote calls after five minutes, it is subject to garbage collection.
		/// By overriding InitializeLifetimeService, you can give a remote object an infinite lifetime
		/// or do other custom lease initializations.
		/// </remarks>
		/// <returns>
		/// An object of type System.Runtime.Remoting.Lifetime.ILease used to control the lifetime policy for this 
		/// instance. This is the current lifetime service object for this instance if one exists; otherwise, a new 
		/// instance of System.Runtime.Remoting.Lifetime.LifetimeServices.LeaseManagerPollTimeis assigned the initial lease 
		/// time value specified in the System.Runtime.Remoting.Lifetime.LifetimeServices properties.
		/// </returns>
		/// <PermissionSet>
		/// 	<IPermission 
		/// 	    class="System.Security.Permissions.SecurityPermission, mscorlib, Version=1.0.5000.0, 
		/// 	    Culture=neutral, 
		/// 	    PublicKeyToken=b77a5c561934e089" 
		/// 	    version="1" 
		/// 	    Flags="Infrastructure" />
		/// </PermissionSet>
		[SecurityPermission(SecurityAction.Demand, Flags = SecurityPermissionFlag.Infrastructure)]
		public override Object InitializeLifetimeService()
		{
			System.Runtime.Remoting.Lifetime.ILease lease = (System.Runtime.Remoting.Lifetime.ILease)base.InitializeLifetimeService();
			if (lease.CurrentState == System.Runtime.Remoting.Lifetime.LeaseState.Initial)
			{
				// Setting the initial lease time to zero while the lease is still Initial gives
				// this remote object an infinite lifetime, so remote callers keep a valid
				// reference even after long idle periods. After the lease leaves the Initial state
				// its times can no longer be changed.
				lease.InitialLeaseTime = TimeSpan.Zero;
			}
			return lease;
		}


		/// <summary>
		/// Asynchronously opens the desktop
		/// </summary>
		public void OpenDesktop() 
		{
			// The desktop is opened on the UI thread, and no dialog or logon check applies here.
			OpenDesktopDelegate showDesktop = new OpenDesktopDelegate(MainForm.Instance.OpenDesktop);
			MainForm.Instance.BeginInvoke(showDesktop, null);
		}


		public bool[] GetPermissions()
		{
			// Every action is reported as unavailable while a dialog is open, because the service
			// would ignore the request anyway. The flag is read without the lock, so the answer
			// can be stale by the time the caller acts on it.
			bool downloadDocument = !this.dialogOpen && Connection.CheckAccessAny(Common.Operations.download_document_electronic_document, Common.Operations.download_document_electronic_record);
			bool createDocument = !this.dialogOpen && Connection.CheckAccessAny(Common.Operations.create_document_electronic_document, Common.Operations.create_document_electronic_record);
			bool checkinDocument = !this.dialogOpen && Connection.CheckAccessAny(Common.Operations.check_out_in_a_document_version_electronic_document, Common.Operations.check_out_in_a_document_version_offline_document);

			// The order is fixed: download, create, check in. Callers index the array by position,
			// so the order must not change.
			return new bool[] { downloadDocument, createDocument, checkinDocument };
		}

		public static void CloseForm()
		{
			// The static field is copied once to a local, because the dialog's finally block can
			// set it to null on another thread between the null check and the call.
			Form f = dialogForm;

			// Close is marshalled to the form's own thread with Invoke, and this call blocks until
			// the form has handled it.
			if (f != null)
				f.Invoke(new CloseDelegate(f.Close));
		}
		#endregion
	}
}
