// Stand-in for MotionFramework (an outside library): PatchDownloader, downloads a list of CDN files
// into the patch cache. Update (called each frame) keeps up to maxNumber HttpClient downloads
// running, retries a failed file up to failedTryAgain times, reports progress as files complete
// and ends in Succeed or Failed with OnDownloadOverCallback.
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace MotionFramework.Patch
{
    public sealed class PatchDownloader
    {
        readonly PatchCache cache;
        readonly string cdnUrl;
        readonly int maxNumber;
        readonly int failedTryAgain;
        readonly Queue<PatchFile> waiting;
        readonly List<KeyValuePair<PatchFile, Task<string>>> running = new List<KeyValuePair<PatchFile, Task<string>>>();
        readonly Dictionary<string, int> failedTimes = new Dictionary<string, int>();
        readonly List<PatchFile> failedFiles = new List<PatchFile>();
        readonly CancellationTokenSource cancel = new CancellationTokenSource();
        int currentDownloadCount;
        long currentDownloadBytes;

        public OnDownloadProgress OnDownloadProgressCallback;
        public OnDownloadOver OnDownloadOverCallback;

        /// <summary>The number of files to download (counted at creation).</summary>
        public int TotalDownloadCount { get; }

        /// <summary>The bytes to download (counted at creation).</summary>
        public long TotalDownloadBytes { get; }

        /// <summary>Init until Download, then Loading, then Succeed or Failed; Forbid once stopped.</summary>
        public EDownloaderStates DownloadStates { get; private set; }

        internal PatchDownloader(PatchCache cache, string cdnUrl, List<PatchFile> files, int maxNumber, int failedTryAgain)
        {
            this.cache = cache;
            this.cdnUrl = cdnUrl;
            this.maxNumber = maxNumber;
            this.failedTryAgain = failedTryAgain;
            waiting = new Queue<PatchFile>(files);
            TotalDownloadCount = files.Count;
            long bytes = 0;
            foreach (var file in files)
                bytes += file.Size;
            TotalDownloadBytes = bytes;
            DownloadStates = EDownloaderStates.Init;
        }

        /// <summary>Starts downloading (the work happens in Update). Only from Init.</summary>
        public void Download()
        {
            if (DownloadStates != EDownloaderStates.Init)
                return;
            DownloadStates = EDownloaderStates.Loading;
        }

        /// <summary>Advances the download; call it each frame.</summary>
        public void Update()
        {
            if (DownloadStates != EDownloaderStates.Loading)
                return;

            // Collect the finished downloads.
            for (int i = running.Count - 1; i >= 0; i--)
            {
                var pair = running[i];
                if (!pair.Value.IsCompleted)
                    continue;
                running.RemoveAt(i);
                PatchFile file = pair.Key;
                string error = pair.Value.Result;
                if (error == null)
                {
                    cache.MarkValid(file);
                    currentDownloadCount++;
                    currentDownloadBytes += file.Size;
                    OnDownloadProgressCallback?.Invoke(TotalDownloadCount, currentDownloadCount, TotalDownloadBytes, currentDownloadBytes);
                    continue;
                }
                failedTimes.TryGetValue(file.Path, out int times);
                times++;
                failedTimes[file.Path] = times;
                if (times > failedTryAgain)
                {
                    MotionLog.Error($"patch: download failed : {error}");
                    failedFiles.Add(file);
                }
                else
                {
                    MotionLog.Warning($"patch: download failed, try again ({times}) : {error}");
                    waiting.Enqueue(file);
                }
            }
            if (DownloadStates != EDownloaderStates.Loading)
                return; // a callback stopped it

            // Start new downloads, none once a file has failed for good.
            int max = maxNumber < 1 ? 1 : maxNumber;
            while (failedFiles.Count == 0 && running.Count < max && waiting.Count > 0)
            {
                PatchFile file = waiting.Dequeue();
                running.Add(new KeyValuePair<PatchFile, Task<string>>(file, PatchHttp.DownloadAsync(cdnUrl, file, cache.Level, cancel.Token)));
            }

            // Finished when nothing runs and nothing is left (or a file failed).
            if (running.Count == 0 && (waiting.Count == 0 || failedFiles.Count > 0))
            {
                bool succeed = failedFiles.Count == 0;
                DownloadStates = succeed ? EDownloaderStates.Succeed : EDownloaderStates.Failed;
                OnDownloadOverCallback?.Invoke(succeed);
            }
        }

        /// <summary>Stops the downloader: running downloads are cancelled and nothing more starts.</summary>
        public void Forbid()
        {
            DownloadStates = EDownloaderStates.Forbid;
            waiting.Clear();
            cancel.Cancel();
        }
    }
}
