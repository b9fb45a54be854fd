// Stand-in for MotionFramework (an outside library): RemoteServerInfo, the web server (version
// check) and CDN addresses per platform. The entry of UnityEngine.Application.platform is used,
// else the defaults given to the constructor.
using System.Collections.Generic;
using UnityEngine;

namespace MotionFramework.Patch
{
    public class RemoteServerInfo
    {
        /// <summary>Gives the query text appended to the web server url (which ends in "?").</summary>
        public interface IWebServerParam
        {
            string GetWebServerParam();
        }

        sealed class Entry
        {
            public string WebServerUrl;
            public string CdnUrl;
            public string FallbackCdnUrl;
        }

        readonly IWebServerParam param;
        readonly string defaultWebServerUrl;
        readonly string defaultCdnUrl;
        readonly Dictionary<RuntimePlatform, Entry> entries = new Dictionary<RuntimePlatform, Entry>();

        public RemoteServerInfo(IWebServerParam param, string defaultWebServerUrl, string defaultCdnUrl)
        {
            this.param = param;
            this.defaultWebServerUrl = defaultWebServerUrl;
            this.defaultCdnUrl = defaultCdnUrl;
        }

        /// <summary>Sets the addresses used on that platform (a second call for it replaces the first).</summary>
        public void AddServerInfo(RuntimePlatform platform, string webServerUrl, string cdnUrl, string fallbackCdnUrl)
        {
            entries[platform] = new Entry { WebServerUrl = webServerUrl, CdnUrl = cdnUrl, FallbackCdnUrl = fallbackCdnUrl };
        }

        Entry Current
        {
            get
            {
                entries.TryGetValue(Application.platform, out var entry);
                return entry;
            }
        }

        internal string GetWebServerUrl() { return Current?.WebServerUrl ?? defaultWebServerUrl; }
        internal string GetCdnUrl() { return Current?.CdnUrl ?? defaultCdnUrl; }
        internal string GetWebServerParam() { return param == null ? string.Empty : param.GetWebServerParam(); }
    }
}
