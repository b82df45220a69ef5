namespace TORRIVAN
{
	/// <summary>
	/// State of one upload or download in the transfer queue.
	/// </summary>
	public enum TransferState
	{
		Queued,
		Active,
		Pausing,
		Paused,
		Completed,
		Cancelled,
		Failed
	}
}
