// Stand-in for MotionFramework (an outside library): EDownloaderStates and the two callback
// delegates of a PatchDownloader.
namespace MotionFramework.Patch
{
    public enum EDownloaderStates
    {
        /// <summary>Created, Download not called yet.</summary>
        Init,
        /// <summary>Downloading.</summary>
        Loading,
        /// <summary>Every file downloaded.</summary>
        Succeed,
        /// <summary>A file failed after its retries.</summary>
        Failed,
        /// <summary>Stopped by Forbid.</summary>
        Forbid,
    }

    public delegate void OnDownloadProgress(int totalDownloadCount, int currentDownloadCount, long totalDownloadBytes, long currentDownloadBytes);

    public delegate void OnDownloadOver(bool isSucceed);
}
