/*
 * Platform file operations: the storage root folder, opening or sending a file by its path, and
 * reading a file's last-modified time.
 */
using System;
using PCLStorage;

namespace Talnodex.Sigma.Interfaces
{
	public interface IFileService
	{
        IFolder RootFolder { get; }

        void OpenFile(string filePath, bool useDefaultApp = true);

        void SendFile(string filePath, bool useDefaultApp = true);

        DateTime GetLastModified(string filePath);
	}
}
