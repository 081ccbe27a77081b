// Stand-in for Unity's engine: Animator (no animation; triggers, parameters and the played state are recorded).
using System.Collections.Generic;

namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        internal string m_Name;
        public int fullPathHash { get { return Animator.StringToHash(m_Name ?? ""); } }
        public float length { get { return 1f; } }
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

        // The triggers set are kept: there is no state machine to consume them.
        public void SetTrigger(string name) { m_Params[name] = true; }

        public void Play(string stateName, int layer = -1) { m_State = stateName; m_Names[StringToHash(stateName)] = stateName; }
        public void Play(int stateNameHash, int layer) { m_State = m_Names.TryGetValue(stateNameHash, out var n) ? n : stateNameHash.ToString(); }
        public void Update(float deltaTime) { }
        public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { m_Name = m_State }; }
    }
}
