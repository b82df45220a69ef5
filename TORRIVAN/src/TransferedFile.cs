/*
 * Holds the state of one file transfer as plain settable properties: direction, check-in and
 * check-out options, a token, byte counts and rate, the stream and buffer being moved, and timing
 * values. No property checks or derives anything, so keeping TotalSize, TransferedSize and State
 * consistent is up to the code that fills them in.
 */
using System;
using System.IO;
using DFS = TORRIVAN.DocumentFinderService;

namespace TORRIVAN
{
	public class TransferedFile
	{
		/// <summary>
		/// Until set, flags are false, sizes and ChunkSize are zero, dates are DateTime.MinValue,
		/// and Stream and Buffer are null.
		/// </summary>
		public TransferedFile()
		{}

		private FileInformation fileInformation;
		public FileInformation FileInformation
		{
			get { return fileInformation; }
			set { fileInformation = value; }
		}

		private bool sending;
		public bool Sending
		{
			get { return sending; }
			set { sending = value; }
		}

		private bool checkIn;
		public bool CheckIn
		{
			get { return checkIn; }
			set { checkIn = value; }
		}

		private bool checkOut;
		public bool CheckOut
		{
			get { return checkOut; }
			set { checkOut = value; }
		}

		private bool openAfterDownload;
		public bool OpenAfterDownload
		{
			get { return openAfterDownload; }
			set { openAfterDownload = value; }
		}

		private Guid token;
		public Guid Token
		{
			get { return token; }
			set { token = value; }
		}

		private long totalSize;
		public long TotalSize
		{
			get { return totalSize; }
			set { totalSize = value; }
		}

		private long transferedSize;
		public long TransferedSize
		{
			get { return transferedSize; }
			set { transferedSize = value; }
		}

		private long bytesPerSecond;
		public long BytesPerSecond
		{
			get { return bytesPerSecond; }
			set { bytesPerSecond = value; }
		}

		private TransferState state;
		public TransferState State
		{
			get { return state; }
			set { state = value; }
		}

		private DateTime completedDate;
		public DateTime CompletedDate
		{
			get { return completedDate; }
			set { completedDate = value; }
		}

		/// <summary>
		/// The class only holds the stream reference and has no Dispose, so whoever opens the
		/// stream must close it.
		/// </summary>
		private Stream stream;
		public Stream Stream
		{
			get
			{
				return stream;
			}
			set
			{
				stream = value;
			}
		}

		private byte[] buffer;
		public byte[] Buffer
		{
			get
			{
				return buffer;
			}
			set
			{
				buffer = value;
			}
		}

		private int chunkSize;
		public int ChunkSize
		{
			get
			{
				return chunkSize;
			}
			set
			{
				chunkSize = value;
			}
		}

		private DateTime speedDate;
		public DateTime SpeedDate
		{
			get { return speedDate; }
			set { speedDate = value; }
		}

		private int speedSize;
		public int SpeedSize
		{
			get { return speedSize; }
			set { speedSize = value; }
		}
	}
}
