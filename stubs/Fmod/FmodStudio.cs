// Stand-in for the FMOD Studio API handle types (FMOD for Unity): FMOD.Studio.EventDescription,
// EventInstance and PARAMETER_ID. No sound: the handles are plain values with no native object.
namespace FMOD.Studio
{
    /// <summary>Handle of an event's description (what the event is).</summary>
    public struct EventDescription
    {
        public System.IntPtr handle;

        public EventDescription(System.IntPtr handle) { this.handle = handle; }

        public bool hasHandle() { return handle != System.IntPtr.Zero; }
        public bool isValid() { return hasHandle(); }
        public void clearHandle() { handle = System.IntPtr.Zero; }
    }

    /// <summary>Handle of one playing instance of an event.</summary>
    public struct EventInstance
    {
        public System.IntPtr handle;

        public EventInstance(System.IntPtr handle) { this.handle = handle; }

        public bool hasHandle() { return handle != System.IntPtr.Zero; }
        public bool isValid() { return hasHandle(); }
        public void clearHandle() { handle = System.IntPtr.Zero; }
    }

    /// <summary>Identifier of an event parameter.</summary>
    public struct PARAMETER_ID
    {
        public uint data1;
        public uint data2;

        public PARAMETER_ID(uint data1, uint data2) { this.data1 = data1; this.data2 = data2; }

        public override string ToString() { return data1 + ":" + data2; }
    }
}
