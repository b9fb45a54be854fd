// Stand-in for MotionFramework (an outside library): the patch manager's internal manifest entry
// (one CDN file) and its download cache, the folder persistentDataPath/Sandbox that keeps each
// file at its manifest path.
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;

namespace MotionFramework.Patch
{
    internal sealed class PatchFile
    {
        /// <summary>Relative path under the CDN root and under the cache, with '/' separators.</summary>
        internal string Path;
        internal string Group;
        internal long Size;
        /// <summary>Lowercase hex MD5 of the content.</summary>
        internal string Md5;
    }

    internal sealed class PatchCache
    {
        // Files whose MD5 was checked, with the length and write time they had then.
        readonly Dictionary<string, (long, DateTime)> md5Checked = new Dictionary<string, (long, DateTime)>(StringComparer.Ordinal);

        internal EVerifyLevel Level;

        internal PatchCache(EVerifyLevel level)
        {
            Level = level;
        }

        internal static string Root
        {
            get { return System.IO.Path.Combine(UnityEngine.Application.persistentDataPath, "Sandbox"); }
        }

        internal static string FullPath(string relativePath)
        {
            return System.IO.Path.Combine(Root, relativePath);
        }

        /// <summary>A relative path that stays under its root: not empty, not rooted, no "..".</summary>
        internal static bool IsSafePath(string relativePath)
        {
            if (string.IsNullOrEmpty(relativePath) || relativePath.StartsWith("/") || relativePath.StartsWith("\\")
                || System.IO.Path.IsPathRooted(relativePath))
                return false;
            foreach (string part in relativePath.Split('/', '\\'))
                if (part.Length == 0 || part == "." || part == "..")
                    return false;
            return true;
        }

        internal static string Md5Hex(byte[] data)
        {
            return Convert.ToHexString(MD5.HashData(data)).ToLowerInvariant();
        }

        /// <summary>Whether the downloaded content is right: its size, and its MD5 unless the level is Low.</summary>
        internal static bool Matches(PatchFile file, byte[] data, EVerifyLevel level)
        {
            if (data.LongLength != file.Size)
                return false;
            return level == EVerifyLevel.Low || string.Equals(Md5Hex(data), file.Md5, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>Whether the cache already holds a good copy of the file, per the verify level.</summary>
        internal bool IsValid(PatchFile file)
        {
            var info = new FileInfo(FullPath(file.Path));
            if (!info.Exists || info.Length != file.Size)
                return false;
            if (Level == EVerifyLevel.Low)
                return true;
            var stamp = (info.Length, info.LastWriteTimeUtc);
            if (md5Checked.TryGetValue(file.Path, out var seen) && seen == stamp)
                return true;
            bool ok;
            try
            {
                ok = string.Equals(Md5Hex(File.ReadAllBytes(info.FullName)), file.Md5, StringComparison.OrdinalIgnoreCase);
            }
            catch (IOException)
            {
                ok = false;
            }
            if (ok)
                md5Checked[file.Path] = stamp;
            else
                md5Checked.Remove(file.Path);
            return ok;
        }

        /// <summary>Notes a file just written after its content was checked.</summary>
        internal void MarkValid(PatchFile file)
        {
            var info = new FileInfo(FullPath(file.Path));
            if (info.Exists && Level != EVerifyLevel.Low)
                md5Checked[file.Path] = (info.Length, info.LastWriteTimeUtc);
        }
    }
}
