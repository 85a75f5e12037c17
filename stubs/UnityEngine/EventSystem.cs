// Stand-in for Unity's EventSystem: there is no UI raycaster, so no pointer is ever over the UI;
// the example clicks buttons directly.
namespace UnityEngine.EventSystems
{
    public class EventSystem
    {
        public static EventSystem current { get; } = new EventSystem();

        public bool IsPointerOverGameObject()
        {
            return false;
        }

        public bool IsPointerOverGameObject(int pointerId)
        {
            return false;
        }
    }
}
