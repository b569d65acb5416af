// Stand-in for Unity's UI and event system (namespaces UnityEngine.UI and UnityEngine.EventSystems):
// images, buttons with the listeners the layout wires (as the inspector would) and the pointer raycast.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        public Sprite sprite;
    }

    public class Button : MonoBehaviour
    {
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        [Serializable]
        public class PersistentCall
        {
            public Object target;
            public string method;
            public object[] arguments;
        }

        [Serializable]
        public class ButtonClickedEvent
        {
            public List<PersistentCall> calls = new List<PersistentCall>();
            [NonSerialized] List<Action> listeners = new List<Action>();

            public void AddListener(Action call) => listeners.Add(call);
            /// <summary>A call set in the layout; a copy made by Instantiate points at the copy's scripts.</summary>
            public void AddPersistentListener(Object target, string method, params object[] arguments) =>
                calls.Add(new PersistentCall { target = target, method = method, arguments = arguments });

            public void Invoke()
            {
                foreach (PersistentCall call in calls.ToList())
                    Engine.Guard(() => call.target.GetType().GetMethod(call.method).Invoke(call.target, call.arguments));
                foreach (Action listener in listeners.ToList()) Engine.Guard(listener);
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current { get; private set; }

        void OnEnable() => current = this;

        /// <summary>Active UI objects whose rectangle holds the pointer, top (latest) first.</summary>
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            foreach (GameObject go in Enumerable.Reverse(Engine.objects))
                if (go.activeInHierarchy && go.transform is RectTransform rect && rect.Contains(eventData.position))
                    raycastResults.Add(new RaycastResult { gameObject = go });
        }
    }

    public class PointerEventData
    {
        public Vector2 position;
        public PointerEventData(EventSystem eventSystem) { }
    }

    public struct RaycastResult
    {
        public GameObject gameObject;
    }
}
