// Part of the Unity engine stand-in, not Unity API: runtime state of a stand-in component that
// must not be shared with its copies. Object.Instantiate copies a component member by member, so
// a reference-type field (an event, a dictionary) would be shared by the prefab and every copy.
// A field of this type notices that it now sits in a copy (the instance id differs) and starts
// fresh there, as Unity does for state that is not serialized (runtime listeners, animator state).
namespace UnityEngine
{
    internal struct PerInstance<T> where T : class
    {
        T value;
        int owner;

        public T Get(Object self, System.Func<T> create)
        {
            int id = self.GetInstanceID();
            if (value == null || owner != id)
            {
                value = create();
                owner = id;
            }
            return value;
        }

        public T Peek(Object self) { return owner == self.GetInstanceID() ? value : null; }

        public void Set(Object self, T v)
        {
            value = v;
            owner = self.GetInstanceID();
        }
    }
}
