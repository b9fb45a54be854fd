// Stand-in for UnityEngine.Video.VideoClip (Unity engine): no video data; a blank clip (public
// parameterless constructor, for the asset loader) with its name and the sizes set on it.
namespace UnityEngine.Video
{
    public sealed class VideoClip : Object
    {
        public VideoClip() { }
        public ulong frameCount { get; set; }
        public double frameRate { get; set; } = 30.0;
        public double length { get { return frameRate > 0 ? frameCount / frameRate : 0.0; } }
        public uint width { get; set; }
        public uint height { get; set; }
    }
}
