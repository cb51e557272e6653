// Stand-in for SimpleDiskUtils: free space in megabytes, read from the real drive that holds the app's data folder.
using System.IO;
using UnityEngine;

namespace SimpleDiskUtils
{
	public static class DiskUtils
	{
		public static int CheckAvailableSpace(bool isExternalStorage)
		{
			string path = Application.persistentDataPath;
			path = Path.GetFullPath(string.IsNullOrEmpty(path) ? "." : path);
			DriveInfo best = null;
			foreach (DriveInfo drive in DriveInfo.GetDrives())
			{
				if (drive.IsReady && path.StartsWith(drive.RootDirectory.FullName, System.StringComparison.Ordinal) && (best == null || drive.RootDirectory.FullName.Length > best.RootDirectory.FullName.Length))
					best = drive;
			}
			if (best == null)
				return 0;
			return (int)(best.AvailableFreeSpace / (1024 * 1024));
		}
	}
}
