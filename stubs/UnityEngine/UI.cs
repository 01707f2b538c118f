// Stand-in for Unity's UI, event-system and event packages (the engine is not rebuilt): the
// widgets hold their data, InputField raises its events, drags reach the handlers that the host
// calls.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => listeners.Add(call);
        public void Invoke(T0 arg0)
        {
            foreach (var call in listeners.ToArray()) call(arg0);
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
    }

    public interface IDragHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    public interface IEndDragHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }
}

namespace UnityEngine.UI
{
    public class Canvas : Behaviour
    {
    }

    public class Image : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Behaviour
    {
        public string text = "";
    }

    /// <summary>
    /// Here the ScrollRect only holds its two transforms, while Unity's ScrollRect moves the
    /// content itself on drag and with inertia.
    /// </summary>
    public class ScrollRect : Behaviour
    {
        public RectTransform content;
        public RectTransform viewport;
    }

    public class InputField : Behaviour
    {
        public class OnChangeEvent : Events.UnityEvent<string> { }
        public class SubmitEvent : Events.UnityEvent<string> { }

        [SerializeField] string m_Text = "";
        public OnChangeEvent onValueChanged { get; } = new OnChangeEvent();
        public SubmitEvent onEndEdit { get; } = new SubmitEvent();

        public string text
        {
            get => m_Text;
            set
            {
                if (value == m_Text) return;
                m_Text = value;
                onValueChanged.Invoke(value);
            }
        }
    }
}
