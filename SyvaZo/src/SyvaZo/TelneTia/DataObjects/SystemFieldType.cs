namespace SyvaZo.TelneTia.DataObjects
{
	/// <summary>
	/// All values are negative and run without gaps from -1 to -60. They can never equal any
	/// non-negative integer held in the same int column. A new member should take -61, and existing
	/// numbers must not be reassigned.
	/// </summary>
	public enum SystemFieldType
	{
		Starred = -1,
		Permission = -2,
		DocumentIcon = -3,
		DocumentName = -4,
		Location = -5,
		Type = -6,
		Linked = -7,
		Version = -8,
		Status = -9,
		CheckedOutDate = -10,
		ApprovalStatus = -11,
		LastModifiedDate = -12,
		UserRequestingApproval = -13,
		AlertType = -14,
		ReminderDate = -15,
		LogActionType = -16,
		DateTimeAdded = -17,
		ApproveByDate = -18,
		LastModifiedBy = -19,
		ReminderFrequency = -20,
		ActionDate = -21,
		Relevance = -22,
		OriginalFileName = -23,
		FileSize = -24,
		ParentChild = -25,
		Owner = -26,
		LastEditedBy = -27,
		MetadataFieldsChanges = -28,
		DeletedDate = -29,
		DeletedBy = -30,
		CreationDate = -31,
		ApprovedBy = -32,
		DocumentId = -33,
		BatchId = -34,
		CheckedOutBy = -35,
		CreatedBy = -36,
		FileType = -37,
		ComingFrom = -38,
		GoingTo = -39,
		Application = -40,
		Progress = -41,
		TransferStatus = -42,
		CheckedOutTo = -43,
		LogActionPerformer = -44,
		LogActionDate = -45,
		AlertActionType = -46,
		AlertActionPerformer = -47,
		AlertDate = -48,
		/// <summary>
		/// DCC and OLDDCC are separate columns with their own values.
		/// </summary>
		DCC = -49,
		OLDDCC = -50,
		DocumentTitle = -51,
		DocumentDate = -52,
		IsElectronic = -53,
		Metadata = -54,
		OriginalLocation = -55,
		PdfLocation = -56,
		ArchiveAfter = -57,
		ExecStatus = -58,
		RebuildReindexStatus = -59,
		UsageLogLinkedVersions = -60,
	}
}
