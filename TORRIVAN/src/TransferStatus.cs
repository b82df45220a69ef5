namespace TORRIVAN
{
	/// <summary>
	/// Status shown in the outbox and transfer grids. The outbox stores 0 or 1 for a file that
	/// lacks or has its information, so those two values are fixed.
	/// </summary>
	public enum TransferStatus
	{
		InformationRequired = 0,
		ReadyToSend = 1,
		ReadyToReceive,
		Sending,
		Receiving,
		Paused,
		Completed,
		Cancelled,
		Failed
	}
}
