// Stand-in for Unity's UnityEvent, its event system's drag interfaces, the UI components
// (UnityEngine.UI) and the timeline types that the scripts use. Unity is not rebuilt; these hold
// the state that the scripts set and raise the events that they listen to.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        internal List<Delegate> calls = new List<Delegate>();

        protected void Add(Delegate call) => calls.Add(call);
        protected void Remove(Delegate call) => calls.Remove(call);
        public void RemoveAllListeners() => calls.Clear();

        /// A copy for a copied object: listeners on copied objects move to their copies.
        internal UnityEventBase Copy(Dictionary<Object, Object> map)
        {
            UnityEventBase copy = (UnityEventBase)Activator.CreateInstance(GetType());
            foreach (Delegate d in calls)
            {
                copy.calls.Add(d.Target is Object t && map.TryGetValue(t, out Object moved) ? Delegate.CreateDelegate(d.GetType(), moved, d.Method) : d);
            }
            return copy;
        }
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => Add(call);
        public void RemoveListener(UnityAction call) => Remove(call);

        public void Invoke()
        {
            foreach (UnityAction call in calls.ToArray()) call();
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => Add(call);
        public void RemoveListener(UnityAction<T0> call) => Remove(call);

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in calls.ToArray()) call(arg0);
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour { }

    public class PointerEventData { }

    public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }
}

namespace UnityEngine.UI
{
    public class Image : UIBehaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Text : UIBehaviour
    {
        public string text = string.Empty;
    }

    public class Button : UIBehaviour
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class Dropdown : UIBehaviour
    {
        public int value;
    }

    public class Scrollbar : UIBehaviour { }

    /// A drag on it sets the velocity from the pointer's movement and raises onValueChanged.
    public class ScrollRect : UIBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        public Vector2 velocity;
        public UnityEvent<Vector2> onValueChanged = new UnityEvent<Vector2>();
        private float m_LastX;

        public void OnBeginDrag(PointerEventData eventData) => m_LastX = Input.mousePosition.x;

        public void OnDrag(PointerEventData eventData)
        {
            velocity = new Vector2((Input.mousePosition.x - m_LastX) / Time.deltaTime, 0);
            m_LastX = Input.mousePosition.x;
            onValueChanged.Invoke(velocity);
        }

        public void OnEndDrag(PointerEventData eventData) { }
    }
}

namespace UnityEngine.Playables
{
    /// Timelines are not rebuilt: playing one prints its name.
    public class PlayableDirector : Behaviour
    {
        public void Play() => Debug.Log("Timeline " + name + " plays");
    }
}

namespace UnityEngine.Timeline
{
    public class TimeControlPlayable { }
}
