// Stand-in for the Unity engine: UnityEngine.Events (UnityAction, UnityEvent).
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        internal readonly List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            if (call != null)
            {
                calls.Add(call);
            }
        }

        public void RemoveListener(UnityAction call)
        {
            calls.RemoveAll(c => c.Equals(call));
        }

        /// <summary>
        /// Runtime listeners only here; Unity also calls persistent, Inspector-set ones.
        /// </summary>
        public void Invoke()
        {
            foreach (UnityAction call in calls.ToArray())
            {
                call();
            }
        }
    }
}
