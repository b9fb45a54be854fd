// Stand-in for MotionFramework (an outside library): PatchManager, the patch module. InitializeAsync
// asks the web server for the game version, fetches the CDN manifest and downloads the files of the
// AutoDownloadDLC groups into the cache (persistentDataPath/Sandbox); CreateDLCDownloader makes
// downloaders for other groups later. As bundle services it gives a bundle's cache folder when all
// of the bundle's files are there, else its folder under streamingAssetsPath.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using MotionFramework.Resource;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace MotionFramework.Patch
{
    public sealed class PatchManager : ModuleSingleton<PatchManager>, IModule, IBundleServices
    {
        public class CreateParameters
        {
            /// <summary>When false, a manifest whose resource version differs from the web server's gives a warning.</summary>
            public bool IgnoreResourceVersion;

            /// <summary>Kept; the cache is never cleared here.</summary>
            public bool ClearCacheWhenDirty;

            /// <summary>The web server and CDN addresses. Required.</summary>
            public RemoteServerInfo ServerInfo;

            /// <summary>Kept; the version request is a GET (the game server stand-in answers GET), so it is not sent.</summary>
            public string WebPoseContent;

            /// <summary>Reads the web server's reply. Required.</summary>
            public IGameVersionParser GameVersionParser;

            /// <summary>How cached files are checked.</summary>
            public EVerifyLevel VerifyLevel = EVerifyLevel.High;

            /// <summary>The manifest groups downloaded during InitializeAsync.</summary>
            public string[] AutoDownloadDLC;

            /// <summary>Kept; there are no built-in patch files here, so it changes nothing.</summary>
            public bool AutoDownloadBuildinDLC;

            /// <summary>The most downloads running at once during InitializeAsync.</summary>
            public int MaxNumberOnLoad = 1;
        }

        CreateParameters param;
        PatchCache cache;
        string cdnUrl;
        List<PatchFile> manifest;

        void IModule.OnCreate(object createParam)
        {
            param = createParam as CreateParameters;
            if (param == null)
                throw new Exception($"{nameof(PatchManager)} create param is invalid.");
            if (param.ServerInfo == null)
                throw new Exception($"{nameof(PatchManager)}: {nameof(CreateParameters.ServerInfo)} is null.");
            if (param.GameVersionParser == null)
                throw new Exception($"{nameof(PatchManager)}: {nameof(CreateParameters.GameVersionParser)} is null.");
            cache = new PatchCache(param.VerifyLevel);
        }

        void IModule.OnUpdate()
        {
        }

        void IModule.OnGUI()
        {
        }

        /// <summary>
        /// The patch start, run as a coroutine. On any failure it logs an error and then never ends
        /// (the real library waits for the user to retry), so the caller goes no further.
        /// </summary>
        public IEnumerator InitializeAsync()
        {
            RemoteServerInfo server = param.ServerInfo;
            IGameVersionParser parser = param.GameVersionParser;

            // 1. The game version from the web server.
            string webUrl = null;
            string failure = null;
            try
            {
                webUrl = server.GetWebServerUrl() + server.GetWebServerParam();
            }
            catch (Exception e)
            {
                failure = $"patch: cannot build the game version request : {e.GetType().Name}: {e.Message}";
            }
            if (failure != null)
            {
                MotionLog.Error(failure);
                while (true) yield return null;
            }
            MotionLog.Log($"patch: request game version : {webUrl}");
            var versionTask = PatchHttp.GetAsync(webUrl);
            while (!versionTask.IsCompleted)
                yield return null;
            PatchHttp.Result version = versionTask.Result;
            if (version.Error != null)
            {
                MotionLog.Error($"patch: request game version failed : {webUrl} : {version.Error}");
                while (true) yield return null;
            }

            string content = Encoding.UTF8.GetString(version.Data);
            bool parsed;
            try
            {
                parsed = parser.ParseContent(content);
            }
            catch (Exception e)
            {
                MotionLog.Exception($"patch: game version parser threw : {e}");
                parsed = false;
            }
            if (!parsed)
            {
                MotionLog.Error("patch: game version parse failed : " + content);
                while (true) yield return null;
            }
            MotionLog.Log($"patch: game version : {parser.GameVersion}, resource version : {parser.ResourceVersion}, found new app : {parser.FoundNewApp}, force install : {parser.ForceInstall}");

            // 2. The CDN manifest.
            string cdn = server.GetCdnUrl() ?? string.Empty;
            if (!cdn.EndsWith("/"))
                cdn += "/";
            string manifestUrl = cdn + "manifest.json";
            MotionLog.Log($"patch: request manifest : {manifestUrl}");
            var manifestTask = PatchHttp.GetAsync(manifestUrl);
            while (!manifestTask.IsCompleted)
                yield return null;
            PatchHttp.Result manifestReply = manifestTask.Result;
            if (manifestReply.Error != null)
            {
                MotionLog.Error($"patch: request manifest failed : {manifestUrl} : {manifestReply.Error}");
                while (true) yield return null;
            }
            int manifestVersion;
            List<PatchFile> files = ParseManifest(Encoding.UTF8.GetString(manifestReply.Data), out manifestVersion, out failure);
            if (files == null)
            {
                MotionLog.Error($"patch: manifest is invalid : {manifestUrl} : {failure}");
                while (true) yield return null;
            }
            if (!param.IgnoreResourceVersion && manifestVersion != parser.ResourceVersion)
                MotionLog.Warning($"patch: manifest resource version {manifestVersion} differs from the game's {parser.ResourceVersion}");
            cdnUrl = cdn;
            manifest = files;
            MotionLog.Log($"patch: manifest resource version : {manifestVersion}, files : {files.Count}");

            // 3. The groups downloaded now.
            string[] groups = param.AutoDownloadDLC ?? new string[0];
            string groupText = string.Join(",", groups);
            PatchDownloader downloader = new PatchDownloader(cache, cdnUrl, FilesToDownload(groups), param.MaxNumberOnLoad, 0);
            MotionLog.Log($"patch: download start : {groupText} : {downloader.TotalDownloadCount} files, {downloader.TotalDownloadBytes} bytes");
            downloader.Download();
            downloader.Update();
            while (downloader.DownloadStates == EDownloaderStates.Loading)
            {
                yield return null;
                downloader.Update();
            }
            if (downloader.DownloadStates != EDownloaderStates.Succeed)
            {
                MotionLog.Error($"patch: download failed : {groupText}");
                while (true) yield return null;
            }
            MotionLog.Log($"patch: download done : {groupText} : {downloader.TotalDownloadCount} files, {downloader.TotalDownloadBytes} bytes");
        }

        /// <summary>
        /// A downloader over the manifest files of those groups that the cache lacks (the manifest
        /// fetched by InitializeAsync; without it the downloader is empty).
        /// </summary>
        public PatchDownloader CreateDLCDownloader(string[] tags, int maxNumber, int failedTryAgain)
        {
            if (manifest == null)
                MotionLog.Warning("patch: no manifest yet, the downloader is empty.");
            return new PatchDownloader(cache, cdnUrl, FilesToDownload(tags), maxNumber, failedTryAgain);
        }

        AssetBundleInfo IBundleServices.GetAssetBundleInfo(string bundleName)
        {
            if (manifest != null && !string.IsNullOrEmpty(bundleName))
            {
                string prefix = bundleName.TrimEnd('/') + "/";
                bool any = false, all = true;
                foreach (PatchFile file in manifest)
                {
                    if (!file.Path.StartsWith(prefix, StringComparison.Ordinal))
                        continue;
                    any = true;
                    if (!cache.IsValid(file))
                    {
                        all = false;
                        break;
                    }
                }
                if (any && all)
                    return new AssetBundleInfo(bundleName, PatchCache.FullPath(bundleName));
            }
            return new AssetBundleInfo(bundleName, Path.Combine(Application.streamingAssetsPath, bundleName));
        }

        List<PatchFile> FilesToDownload(string[] groups)
        {
            var result = new List<PatchFile>();
            if (manifest == null || groups == null)
                return result;
            var wanted = new HashSet<string>(groups, StringComparer.Ordinal);
            foreach (PatchFile file in manifest)
                if (wanted.Contains(file.Group) && !cache.IsValid(file))
                    result.Add(file);
            return result;
        }

        /// <summary>{"resourceVersion":N,"files":[{"path","group","size","md5"},...]}; null (and the reason) when it is not that.</summary>
        static List<PatchFile> ParseManifest(string text, out int resourceVersion, out string error)
        {
            resourceVersion = 0;
            error = null;
            try
            {
                JObject root = JObject.Parse(text);
                resourceVersion = (int?)root["resourceVersion"] ?? 0;
                var files = new List<PatchFile>();
                if (!(root["files"] is JArray array))
                {
                    error = "no \"files\" array";
                    return null;
                }
                foreach (JToken item in array)
                {
                    var file = new PatchFile
                    {
                        Path = (string)item["path"],
                        Group = (string)item["group"] ?? string.Empty,
                        Size = (long?)item["size"] ?? -1,
                        Md5 = (string)item["md5"] ?? string.Empty,
                    };
                    if (!PatchCache.IsSafePath(file.Path))
                    {
                        error = $"bad file path : {file.Path}";
                        return null;
                    }
                    if (file.Size < 0)
                    {
                        error = $"bad file size : {file.Path}";
                        return null;
                    }
                    files.Add(file);
                }
                return files;
            }
            catch (Exception e)
            {
                error = $"{e.GetType().Name}: {e.Message}";
                return null;
            }
        }
    }
}
