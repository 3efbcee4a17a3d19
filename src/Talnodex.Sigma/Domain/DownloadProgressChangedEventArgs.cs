/*
 * Event data for download progress: a percentage, a data array and a total length.
 */
using System;

public class DownloadProgressChangedEventArgs : EventArgs
{
	public double Percentage { get; set; }
	public byte[] DataArray { get; set; }
	public long TotalLength { get; set; }
}
