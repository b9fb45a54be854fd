/*
 * Keeps a manifest of hot-update files keyed by relative path, decides file by file whether a
 * local copy matches the listed md5, and downloads the rest into a folder named after the resource
 * version. The manifest must be read before CheckGroups can count anything, while the Sync calls
 * read it themselves when it is missing. Each FileInfo moves between INIT, SYNC and READY, and
 * that state is shared by every running sync, so two syncs over the same file wait on each other
 * instead of fetching it twice. Calls to SyncManifest made while a fetch is running share that
 * fetch through the waiter list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Fish
{
    /// <summary>
    /// The hot-update downloader. SyncManifest reads the CDN's manifest.json (at
    /// Global.localCdnUrl): every file with its group, size and md5. A file is ready when its copy
    /// under persistentDataPath/&lt;cdnVer&gt;/ or under StreamingAssets has that md5; the Sync
    /// calls download the others into the persistent folder. HTTP runs on System.Net.Http and the
    /// results come back on the main loop (coroutines on Global.inst).
    /// </summary>
    public class Res
    {
        /// <summary>
        /// INIT means not yet known to be ready (IsReady checks the disk lazily), SYNC means a
        /// coroutine is downloading it, and READY means an md5 matched or a verified download was
        /// saved.
        /// </summary>
        public const int FILE_STATE_INIT = 0;
        public const int FILE_STATE_SYNC = 1;
        public const int FILE_STATE_READY = 2;

        /// <summary>A manifest entry; path is relative to the CDN root ("bundle/file").</summary>
        public class FileInfo
        {
            public string path;
            public string group;
            public long size;
            public string md5;
            public int state;
        }

        /// <summary>
        /// A request that times out ends as a failed task, which Get reports as null.
        /// </summary>
        static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        /// <summary>
        /// Caches the md5 of downloaded copies by relative path; after a verified save it is set to
        /// the manifest's md5 without hashing the file again.
        /// </summary>
        static readonly Dictionary<string, string> persistentMd5 = new Dictionary<string, string>();
        /// <summary>
        /// Also caches null for a file that is absent, and nothing here clears it.
        /// </summary>
        static readonly Dictionary<string, string> streamingMd5 = new Dictionary<string, string>();
        static Dictionary<string, FileInfo> manifest;
        /// <summary>
        /// Non-null while a manifest fetch runs; FetchManifest compares against this list to tell
        /// whether its fetch is still the current one.
        /// </summary>
        static List<Action<bool>> manifestWaiters;
        static Host host;

        public static string GetPersistentFilePath(string path)
        {
            return System.IO.Path.Combine(Application.persistentDataPath, Global.cdnVer, path);
        }

        public static string GetStreamingAssetsFilePath(string path)
        {
            return System.IO.Path.Combine(Application.streamingAssetsPath, path);
        }

        /// <summary>
        /// Forgets the manifest and the md5 of the downloaded files; the next sync reads both again.
        /// A manifest fetch still running is dropped.
        /// </summary>
        public static void ResetManifest()
        {
            manifest = null;
            // Because the list is replaced, a running FetchManifest sees a different list and
            // drops its result without calling its waiters.
            manifestWaiters = null;
            persistentMd5.Clear();
        }

        /// <summary>Fetches the manifest; done(false) when it cannot be had (the old one, if any, stays).</summary>
        public static void SyncManifest(Action<bool> done)
        {
            if (manifestWaiters != null)
            {
                // A call made during a fetch joins it and gets the same result.
                manifestWaiters.Add(done);
                return;
            }
            manifestWaiters = new List<Action<bool>> { done };
            Runner.StartCoroutine(FetchManifest(manifestWaiters));
        }

        /// <summary>Bytes still to download for the groups; the files are added to list when given.</summary>
        public static int CheckGroups(List<FileInfo> list, params string[] groups)
        {
            // Check returns 0 while no manifest is known, so before SyncManifest this reports
            // nothing to download.
            return Clamp(Check(list, InGroups(groups)));
        }

        /// <summary>Downloads what the groups lack; returns the bytes to download (0: all ready).</summary>
        public static int SyncGroups(Action<float> progress, Action<bool> done, params string[] groups)
        {
            return Sync(progress, done, InGroups(groups));
        }

        /// <summary>Downloads what the bundles lack; returns the bytes to download (0: all ready).</summary>
        public static int SyncAssetBundle(Action<float> progress, Action<bool> done, params string[] bundles)
        {
            // A bundle is the path's first segment: "ui_lobby/notice.ab" belongs to "ui_lobby".
            return Sync(progress, done, f => Array.IndexOf(bundles, BundleOf(f.path)) >= 0);
        }

        public static string GetFileMD5FromPersistentDataPath(string path)
        {
            return persistentMd5.TryGetValue(path, out var md5) ? md5 : UpdateMD5ForPersistentDataPath(path);
        }

        /// <summary>Reads the md5 of the persistent copy again (null when there is none).</summary>
        public static string UpdateMD5ForPersistentDataPath(string path)
        {
            string md5 = FileMd5(GetPersistentFilePath(path));
            // A missing file is not cached, so the next lookup reads the disk again.
            if (md5 == null) persistentMd5.Remove(path);
            else persistentMd5[path] = md5;
            return md5;
        }

        public static string GetFileMD5FromStreamingAssets(string path)
        {
            if (!streamingMd5.TryGetValue(path, out var md5))
                streamingMd5[path] = md5 = FileMd5(GetStreamingAssetsFilePath(path));
            return md5;
        }

        /// <summary>
        /// Deletes the download folders of other resource versions and, once a manifest is known,
        /// the downloaded files it no longer lists.
        /// </summary>
        public static void CleanOldResource()
        {
            try
            {
                string root = Application.persistentDataPath;
                if (!Directory.Exists(root)) return;
                foreach (var dir in Directory.GetDirectories(root))
                {
                    string name = System.IO.Path.GetFileName(dir);
                    // Only folders named like dotted versions, such as "1.2" or "1.0.3", are
                    // deleted; "12" or any other name is left alone.
                    if (name != Global.cdnVer && Regex.IsMatch(name, @"^\d+(\.\d+)+$")) Directory.Delete(dir, true);
                }
                string current = System.IO.Path.Combine(root, Global.cdnVer);
                // Without a manifest there is no way to tell which files are stale.
                if (manifest == null || !Directory.Exists(current)) return;
                foreach (var file in Directory.GetFiles(current, "*", SearchOption.AllDirectories))
                {
                    // Forward slashes make the path match the manifest keys on systems that use
                    // backslashes.
                    string rel = System.IO.Path.GetRelativePath(current, file).Replace('\\', '/');
                    if (manifest.ContainsKey(rel)) continue;
                    File.Delete(file);
                    persistentMd5.Remove(rel);
                }
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                // An error stops the cleanup where it is; files already deleted stay deleted.
                Debug.LogWarning("Res: clean failed: " + e.Message);
            }
        }

        static Func<FileInfo, bool> InGroups(string[] groups)
        {
            return f => Array.IndexOf(groups, f.group) >= 0;
        }

        static string BundleOf(string path)
        {
            int slash = path.IndexOf('/');
            // A path without a slash is its own bundle.
            return slash < 0 ? path : path.Substring(0, slash);
        }

        static int Clamp(long size)
        {
            return (int)Math.Min(size, int.MaxValue);
        }

        static long Check(List<FileInfo> list, Func<FileInfo, bool> wanted)
        {
            if (manifest == null) return 0;
            long size = 0;
            foreach (var f in manifest.Values)
            {
                // IsReady may mark the file READY as a side effect, so later checks skip the disk.
                if (!wanted(f) || IsReady(f)) continue;
                list?.Add(f);
                size += f.size;
            }
            return size;
        }

        static bool IsReady(FileInfo f)
        {
            // Only INIT files are checked on disk; a SYNC file counts as not ready, so it lands in
            // the list and Download then waits for it.
            if (f.state == FILE_STATE_INIT
                && (SameMd5(GetFileMD5FromPersistentDataPath(f.path), f.md5) || SameMd5(GetFileMD5FromStreamingAssets(f.path), f.md5)))
                f.state = FILE_STATE_READY;
            return f.state == FILE_STATE_READY;
        }

        static int Sync(Action<float> progress, Action<bool> done, Func<FileInfo, bool> wanted)
        {
            // The size is taken before the coroutine starts, so with no manifest yet this returns
            // 0 even though Download may still fetch files.
            long size = Check(null, wanted);
            // Unity runs a coroutine up to its first yield at once, so when the manifest is known
            // and nothing is missing, done(true) fires before Sync returns.
            Runner.StartCoroutine(Download(progress, done, wanted));
            return Clamp(size);
        }

        static IEnumerator Download(Action<float> progress, Action<bool> done, Func<FileInfo, bool> wanted)
        {
            if (manifest == null)
            {
                bool? synced = null;
                SyncManifest(ok => synced = ok);
                while (synced == null) yield return null;
                if (!synced.Value)
                {
                    done?.Invoke(false);
                    yield break;
                }
            }
            var files = new List<FileInfo>();
            // Max(1) keeps the progress division defined when the list is empty.
            long total = Math.Max(1, Check(files, wanted));
            long loaded = 0;
            var bundles = new HashSet<string>();
            foreach (var f in files)
            {
                // Another sync may be fetching the same file.
                while (f.state == FILE_STATE_SYNC) yield return null;
                // A file another sync was fetching may be back at INIT because that sync failed;
                // this sync then downloads it itself.
                if (f.state != FILE_STATE_READY)
                {
                    f.state = FILE_STATE_SYNC;
                    byte[] data = null;
                    // Segments are escaped one by one, so "my file.ab" becomes "my%20file.ab"
                    // while the slashes stay separators.
                    yield return Get(Global.localCdnUrl + EscapePath(f.path), d => data = d);
                    // A download whose hash does not match is treated like a failed one.
                    if (data != null && !SameMd5(Md5(data), f.md5))
                    {
                        Debug.LogWarningFormat("Res: md5 mismatch for {0}", f.path);
                        data = null;
                    }
                    if (data == null || !Save(f.path, data))
                    {
                        // Back to INIT so a later sync retries; the sync stops at the first
                        // failure, and files saved before it stay READY.
                        f.state = FILE_STATE_INIT;
                        done?.Invoke(false);
                        yield break;
                    }
                    persistentMd5[f.path] = f.md5;
                    f.state = FILE_STATE_READY;
                    bundles.Add(BundleOf(f.path));
                }
                // Files another sync finished also count: with files of 300 and 700 bytes,
                // progress reports 0.3 and then 1.0.
                loaded += f.size;
                progress?.Invoke((float)loaded / total);
            }
            CompleteBundles(bundles);
            progress?.Invoke(1f);
            done?.Invoke(true);
        }

        /// <summary>
        /// A bundle is a folder and is opened from one place, so a bundle that got downloads also
        /// gets, from StreamingAssets, the files that did not change.
        /// </summary>
        static void CompleteBundles(HashSet<string> bundles)
        {
            if (bundles.Count == 0) return;
            foreach (var f in manifest.Values)
            {
                // Skips files of untouched bundles and files whose persistent copy is already
                // current.
                if (!bundles.Contains(BundleOf(f.path)) || SameMd5(GetFileMD5FromPersistentDataPath(f.path), f.md5)) continue;
                // A file is copied only when StreamingAssets holds the listed version; otherwise
                // it stays absent from the persistent folder.
                if (!SameMd5(GetFileMD5FromStreamingAssets(f.path), f.md5)) continue;
                if (Save(f.path, File.ReadAllBytes(GetStreamingAssetsFilePath(f.path)))) persistentMd5[f.path] = f.md5;
            }
        }

        static IEnumerator FetchManifest(List<Action<bool>> waiters)
        {
            byte[] data = null;
            yield return Get(Global.localCdnUrl + "manifest.json", d => data = d);
            // Dropped when ResetManifest or a newer fetch replaced the waiter list in the
            // meantime.
            if (manifestWaiters != waiters) yield break;
            // On a failed fetch or a bad file the previous manifest stays, since ReadManifest
            // assigns it only at the end.
            bool ok = data != null && ReadManifest(data);
            manifestWaiters = null;
            foreach (var w in waiters) w?.Invoke(ok);
        }

        static bool ReadManifest(byte[] data)
        {
            try
            {
                var files = new Dictionary<string, FileInfo>();
                // Expects {"files":[{"path","group","size","md5"}]}; a missing key or a wrong type
                // throws and is caught below, and a repeated path keeps its last entry.
                foreach (JObject item in (JArray)JObject.Parse(Encoding.UTF8.GetString(data))["files"])
                {
                    string path = (string)item["path"];
                    string md5 = (string)item["md5"];
                    // An entry that did not change keeps its state (a download may be running).
                    if (manifest != null && manifest.TryGetValue(path, out var old) && old.md5 == md5 && old.group == (string)item["group"])
                        files[path] = old;
                    else
                        files[path] = new FileInfo { path = path, group = (string)item["group"], size = (long)item["size"], md5 = md5 };
                }
                manifest = files;
                return true;
            }
            catch (Exception e)
            {
                Debug.LogWarning("Res: bad manifest: " + e.Message);
                return false;
            }
        }

        static IEnumerator Get(string url, Action<byte[]> result)
        {
            // The request runs off the main thread; polling once per frame brings the result back
            // on the main loop.
            Task<byte[]> task = http.GetByteArrayAsync(url);
            while (!task.IsCompleted) yield return null;
            // A faulted or cancelled task gives null to the callback.
            if (task.Status == TaskStatus.RanToCompletion)
            {
                result(task.Result);
                yield break;
            }
            Debug.LogWarningFormat("Res: download failed {0}: {1}", url, task.Exception?.GetBaseException().Message ?? "cancelled");
            result(null);
        }

        static bool Save(string path, byte[] data)
        {
            try
            {
                string file = GetPersistentFilePath(path);
                // Creates the subfolders under the version folder the first time a bundle is
                // saved.
                Directory.CreateDirectory(System.IO.Path.GetDirectoryName(file));
                File.WriteAllBytes(file, data);
                return true;
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                Debug.LogWarningFormat("Res: cannot write {0}: {1}", path, e.Message);
                return false;
            }
        }

        static string EscapePath(string path)
        {
            var parts = path.Split('/');
            for (int i = 0; i < parts.Length; i++) parts[i] = Uri.EscapeDataString(parts[i]);
            return string.Join("/", parts);
        }

        static string FileMd5(string file)
        {
            return File.Exists(file) ? Md5(File.ReadAllBytes(file)) : null;
        }

        static string Md5(byte[] data)
        {
            // 32 lowercase hex characters, the form compared with the manifest's md5.
            return Convert.ToHexString(MD5.HashData(data)).ToLowerInvariant();
        }

        static bool SameMd5(string a, string b)
        {
            // A null hash never matches, so a missing file is never treated as ready.
            return a != null && string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
        }

        static MonoBehaviour Runner
        {
            get
            {
                // Coroutines started on the fallback host survive scene loads because its object
                // is marked DontDestroyOnLoad.
                if (Global.inst != null) return Global.inst;
                // Before the boot scene (the preload scene) there is no Global yet.
                if (host == null)
                {
                    var go = new GameObject("[Res]");
                    UnityEngine.Object.DontDestroyOnLoad(go);
                    host = go.AddComponent<Host>();
                }
                return host;
            }
        }

        sealed class Host : MonoBehaviour
        {
        }
    }
}
