// Stand-in for Unity's engine: UnityEngine.Events (UnityEvent with runtime listeners and the persistent calls that
// Unity's scenes and prefabs hold, such as a Button's onClick wired to a method; UnityAction).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    // One call wired in a scene or prefab: a public method of the target, with no argument or one given as text
    // (parameters after it that have defaults take their defaults).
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
                    var ps = m.GetParameters();
                    if (m.Name != pc.methodName || ps.Length < args || (ps.Length > args && !ps[args].IsOptional)) continue;
                    var values = new object[ps.Length];
                    for (int i = 0; i < ps.Length; i++)
                        values[i] = i < args ? Convert.ChangeType(pc.argument, ps[i].ParameterType, CultureInfo.InvariantCulture) : ps[i].DefaultValue;
                    m.Invoke(pc.target, values);
                    break;
                }
            }
        }
    }
}
