using System;

namespace Garrotro.ProjectMate
{
	public enum DownloaderStatus
	{
		Failed,
		Succeeded
	}
}
