/*
 * Event data for transfer progress: sent and received byte counts, their totals, a percentage and
 * an opaque caller state.
 */
using System;

public class ProgressChangedEventArgs : EventArgs
{
	public long BytesReceived { get; set; }
	public long BytesSent { get; set; }
	public long TotalBytesToReceive { get; set; }
	public long TotalBytesToSend { get; set; }
	public int ProgressPercentage { get; set; }
	public object UserState { get; set; }


	public ProgressChangedEventArgs() : base()
	{ }

	/// <summary>
	/// Copies each argument into its matching property, so totalBytesToReceived sets
	/// TotalBytesToReceive.
	/// </summary>
	public ProgressChangedEventArgs(long bytesReceived, long bytesSent, long totalBytesToReceived, long totalBytesToSend, int progressPercentage, object userState)
	{
		BytesReceived = bytesReceived;
		BytesSent = bytesSent;
		TotalBytesToReceive = totalBytesToReceived;
		TotalBytesToSend = totalBytesToSend;
		ProgressPercentage = progressPercentage;
		UserState = userState;
	}
}
