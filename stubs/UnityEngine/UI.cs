// Stand-in for UnityEngine.UI (Image, Text, Button, Toggle), UnityEngine.Events (UnityEvent,
// UnityAction) and the namespace UnityEngine.EventSystems, which the game only imports.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        internal abstract UnityEventBase Copy(Dictionary<object, object> map);
    }

    public class UnityEvent : UnityEventBase
    {
        List<UnityAction> lCalls = new List<UnityAction>();
        public void AddListener(UnityAction call) { lCalls.Add(call); }
        /// <summary>
        /// Only listeners added in code are called. Unity's Invoke also calls the listeners set on
        /// the component in the editor.
        /// </summary>
        public void Invoke() { foreach (UnityAction call in lCalls.ToArray()) call(); }
        internal override UnityEventBase Copy(Dictionary<object, object> map)
        {
            return new UnityEvent { lCalls = lCalls.Select(c => (UnityAction)Engine.Remap(c, map)).ToList() };
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        List<UnityAction<T0>> lCalls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { lCalls.Add(call); }
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> call in lCalls.ToArray()) call(arg0); }
        internal override UnityEventBase Copy(Dictionary<object, object> map)
        {
            return new UnityEvent<T0> { lCalls = lCalls.Select(c => (UnityAction<T0>)Engine.Remap(c, map)).ToList() };
        }
    }
}

namespace UnityEngine.EventSystems { }

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Image : Behaviour
    {
        public Sprite sprite;
        public bool preserveAspect;
        public Color color = Color.white;
    }

    public class Text : Behaviour
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public UnityEvent onClick = new UnityEvent();
    }

    public class Toggle : Behaviour
    {
        [SerializeField] bool m_IsOn = true;
        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();
        // Setting a new value raises onValueChanged.
        public bool isOn
        {
            get { return m_IsOn; }
            // Only the value and the event change here. Unity's Toggle also shows or hides its
            // check mark graphic.
            set { if (m_IsOn == value) return; m_IsOn = value; onValueChanged.Invoke(value); }
        }
    }
}
