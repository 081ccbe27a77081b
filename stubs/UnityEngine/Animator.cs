// Stand-in for Unity's engine: Animator (no animation; triggers, parameters and the played state are recorded).
using System.Collections.Generic;

namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        internal string m_Name;
        public int fullPathHash { get { return Animator.StringToHash(m_Name ?? ""); } }
        public int shortNameHash { get { return fullPathHash; } }
        public float normalizedTime { get; internal set; }
        public float length { get { return 1f; } }
        public bool IsName(string name) { return m_Name == name || Animator.StringToHash(name) == fullPathHash && m_Name != null; }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> m_Params = new Dictionary<string, bool>();
        readonly Dictionary<int, string> m_Names = new Dictionary<int, string>();
        string m_State;
        public float speed = 1f;

        public static int StringToHash(string name)
        {
            unchecked
            {
                int h = (int)2166136261;
                foreach (char c in name) h = (h ^ c) * 16777619;
                return h;
            }
        }

        // A trigger stays set (GetBool reads it) until ResetTrigger: there is no state machine to consume it.
        public void SetTrigger(string name) { m_Params[name] = true; }
        public void ResetTrigger(string name) { m_Params.Remove(name); }
        public void SetBool(string name, bool value) { m_Params[name] = value; }
        public bool GetBool(string name) { return m_Params.TryGetValue(name, out var v) && v; }

        public void Play(string stateName, int layer = -1) { m_State = stateName; m_Names[StringToHash(stateName)] = stateName; }
        public void Play(int stateNameHash, int layer) { m_State = m_Names.TryGetValue(stateNameHash, out var n) ? n : stateNameHash.ToString(); }
        public void Update(float deltaTime) { }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { m_Name = m_State }; }
        public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { m_Name = m_State }; }
    }
}
