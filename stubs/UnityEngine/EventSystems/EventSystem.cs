// Stand-in for UnityEngine.EventSystems.EventSystem (Unity UI): the object that lets pointer events reach the UI.
// While it is disabled, the player delivers no UI pointer events. pointerOverObject is the UI object under the
// pointer that the player last pressed, until it is released.
namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current { get; private set; }

        public GameObject pointerOverObject { get; set; }

        void OnEnable() => current = this;

        void OnDisable()
        {
            if (current == this) current = null;
        }

        public bool IsPointerOverGameObject() => pointerOverObject != null;
        public bool IsPointerOverGameObject(int pointerId) => IsPointerOverGameObject();
    }
}
