// Stand-in for FMODUnity.ParamRef (FMOD for Unity): a parameter set on an emitter, by name and id.
using System;

namespace FMODUnity
{
    [Serializable]
    public class ParamRef
    {
        public string Name;
        public float Value;
        public FMOD.Studio.PARAMETER_ID ID;

        public override string ToString() { return Name + "=" + Value; }
    }
}
