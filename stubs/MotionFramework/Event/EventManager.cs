// Stand-in for MotionFramework (an outside library): EventManager, the event module. The game only
// creates it, so it holds nothing.
namespace MotionFramework.Event
{
    public sealed class EventManager : ModuleSingleton<EventManager>, IModule
    {
        void IModule.OnCreate(object createParam) { }
        void IModule.OnUpdate() { }
        void IModule.OnGUI() { }
    }
}
