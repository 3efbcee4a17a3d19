/*
 * Event data for a completed download, carrying the downloaded data array.
 */
using System;

public class DownloadProgressCompletedEventArgs : EventArgs
{
	public byte[] DataArray { get; set; }

}
