// Stand-in for Unity's engine: UnityEngine.Events (UnityEvent with runtime listeners and the persistent calls that
// Unity's scenes and prefabs hold, such as a Button's onClick wired to a method; UnityAction).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    // One call wired in a scene or prefab: a public method of the target, with no argument or one given as text.
    [Serializable]
    public class PersistentCall
    {
        public Object target;
        public string methodName;
        public string argument;
    }

    [Serializable]
    public class UnityEvent
    {
        [SerializeField] List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();
        internal void AddPersistentCall(PersistentCall call) { m_PersistentCalls.Add(call); }

        public void Invoke()
        {
            foreach (var pc in m_PersistentCalls.ToArray())
            {
                if (pc.target == null) continue;
                int args = pc.argument == null ? 0 : 1;
                foreach (var m in pc.target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public))
                {
                    if (m.Name != pc.methodName || m.GetParameters().Length != args) continue;
                    m.Invoke(pc.target, args == 0 ? null : new[] { Convert.ChangeType(pc.argument, m.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture) });
                    break;
                }
            }
        }
    }
}
