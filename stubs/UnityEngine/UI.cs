// A plain stand-in for the Unity engine: events, UI, pointer events and scene loading.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public class UnityEvent
    {
        private UnityAction calls;

        public void AddListener(UnityAction call)
        {
            calls += call;
        }

        public void Invoke()
        {
            calls?.Invoke();
        }
    }

    public class UnityEvent<T0>
    {
        private UnityAction<T0> calls;

        public void AddListener(UnityAction<T0> call)
        {
            calls += call;
        }

        public void Invoke(T0 arg0)
        {
            calls?.Invoke(arg0);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
        public Color color = new Color(1f, 1f, 1f);
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = new Color(1f, 1f, 1f);
    }

    public class Button : Behaviour
    {
        public bool interactable = true;

        public UnityEvent onClick { get; } = new UnityEvent();

        /// <summary>
        /// A click from the pointer: nothing happens while the button is not interactable.
        /// </summary>
        public void OnPointerClick(PointerEventData eventData)
        {
            // Only interactable is checked here; Unity's Button also drops the click when the
            // button is disabled or the pointer button is not the left one.
            if (interactable)
            {
                onClick.Invoke();
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
    }

    public class PointerEventData : BaseEventData
    {
    }

    public enum EventTriggerType
    {
        PointerEnter,
        PointerExit
    }

    public class EventTrigger : MonoBehaviour
    {
        public class TriggerEvent : UnityEvent<BaseEventData>
        {
        }

        public class Entry
        {
            public EventTriggerType eventID;
            public TriggerEvent callback = new TriggerEvent();
        }

        public List<Entry> triggers { get; set; } = new List<Entry>();

        public void OnPointerEnter(PointerEventData eventData)
        {
            Run(EventTriggerType.PointerEnter, eventData);
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            Run(EventTriggerType.PointerExit, eventData);
        }

        private void Run(EventTriggerType eventID, BaseEventData eventData)
        {
            foreach (Entry entry in triggers.Where(e => e.eventID == eventID))
            {
                entry.callback.Invoke(eventData);
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    public struct Scene
    {
        public string name;
    }

    /// <summary>
    /// Loads happen at the end of the frame; the host builds each scene's objects when told.
    /// </summary>
    public static class SceneManager
    {
        private static Scene activeScene;
        private static readonly List<(string, LoadSceneMode)> pending = new List<(string, LoadSceneMode)>();

        /// <summary>
        /// Host only: every scene path loaded so far, in order.
        /// </summary>
        public static readonly List<string> loaded = new List<string>();

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static void LoadSceneAsync(string sceneName)
        {
            LoadSceneAsync(sceneName, LoadSceneMode.Single);
        }

        public static void LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            // Queues the load and returns nothing, where Unity's LoadSceneAsync returns an
            // AsyncOperation.
            pending.Add((sceneName, mode));
        }

        public static Scene GetActiveScene()
        {
            return activeScene;
        }

        internal static void EndOfFrame()
        {
            while (pending.Count > 0)
            {
                (string path, LoadSceneMode mode) = pending[0];
                pending.RemoveAt(0);
                Scene scene = new Scene { name = path.Substring(path.LastIndexOf('/') + 1) };
                if (mode == LoadSceneMode.Single)
                {
                    Engine.Scene().Where(o => o.transform.parent == null).ToList().ForEach(Engine.DestroyNow);
                    activeScene = scene;
                }
                loaded.Add(path);
                sceneLoaded?.Invoke(scene, mode);
            }
        }
    }
}
