// Stand-in for MotionFramework (an outside library): the patch manager's internal HTTP helper, GET
// requests with System.Net.Http.HttpClient. The tasks never throw: a failure comes back as text.
using System;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace MotionFramework.Patch
{
    internal static class PatchHttp
    {
        internal sealed class Result
        {
            internal byte[] Data;
            /// <summary>Null on success, else what went wrong.</summary>
            internal string Error;
        }

        // No proxy: every address here comes from the settings and points at the local stand-ins.
        static readonly HttpClient client = new HttpClient(new SocketsHttpHandler { UseProxy = false })
        {
            Timeout = TimeSpan.FromSeconds(60),
        };

        /// <summary>GET url; a non-2xx status or an exception is an error.</summary>
        internal static async Task<Result> GetAsync(string url, CancellationToken token = default)
        {
            try
            {
                using (HttpResponseMessage response = await client.GetAsync(url, token).ConfigureAwait(false))
                {
                    if (!response.IsSuccessStatusCode)
                        return new Result { Error = $"HTTP {(int)response.StatusCode} {response.ReasonPhrase}" };
                    byte[] data = await response.Content.ReadAsByteArrayAsync(token).ConfigureAwait(false);
                    return new Result { Data = data };
                }
            }
            catch (Exception e)
            {
                return new Result { Error = $"{e.GetType().Name}: {e.Message}" };
            }
        }

        /// <summary>The url of a file: the CDN url (ending in "/") and the escaped path segments.</summary>
        internal static string FileUrl(string cdnUrl, string relativePath)
        {
            string[] parts = relativePath.Split('/');
            for (int i = 0; i < parts.Length; i++)
                parts[i] = Uri.EscapeDataString(parts[i]);
            return cdnUrl + string.Join("/", parts);
        }

        /// <summary>Downloads the file into the cache (checked per the level, then moved in place); null or the error.</summary>
        internal static async Task<string> DownloadAsync(string cdnUrl, PatchFile file, EVerifyLevel level, CancellationToken token)
        {
            string url = FileUrl(cdnUrl, file.Path);
            Result result = await GetAsync(url, token).ConfigureAwait(false);
            if (result.Error != null)
                return $"{url} : {result.Error}";
            if (!PatchCache.Matches(file, result.Data, level))
                return $"{url} : content does not match the manifest (size {result.Data.LongLength}, expected {file.Size})";
            if (token.IsCancellationRequested)
                return $"{url} : cancelled";
            string target = PatchCache.FullPath(file.Path);
            string temp = target + "." + Guid.NewGuid().ToString("N") + ".tmp";
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                await File.WriteAllBytesAsync(temp, result.Data, token).ConfigureAwait(false);
                File.Move(temp, target, true);
                return null;
            }
            catch (Exception e)
            {
                try { File.Delete(temp); } catch (Exception) { }
                return $"{url} : cannot write to the cache : {e.Message}";
            }
        }
    }
}
