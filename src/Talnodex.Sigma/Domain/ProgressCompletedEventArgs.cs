/*
 * Event data for completion: the result bytes, a cancellation flag, any error and the caller
 * state.
 */
using System;

public class ProgressCompletedEventArgs : EventArgs
{
	public byte[] Result { get; set; }
	public bool Cancelled { get; set; }
	public Exception Error { get; set; }
	public object UserState { get; set; }
}
