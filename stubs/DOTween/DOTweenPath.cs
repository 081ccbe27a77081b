// Stand-in for DOTween's DOTweenPath component (DG.Tweening): when it starts it moves its object from
// where it stands through the waypoints `wps` (world positions) in `duration` seconds, `loops` times.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public class DOTweenPath : MonoBehaviour
    {
        public float duration = 1;
        public int loops = 1;
        public List<Vector3> wps = new List<Vector3>();

        void Start()
        {
            if (wps.Count == 0) return;
            List<Vector3> points = new List<Vector3>(wps);
            points.Insert(0, transform.position);
            float length = 0;
            for (int i = 1; i < points.Count; i++) length += Vector3.Distance(points[i - 1], points[i]);
            Tweener t = new Tweener(this, () => transform.position, v => transform.position = v, Vector3.zero, duration);
            t.ease = Ease.Linear;
            // Constant speed along the polyline.
            t.shape = (start, k) =>
            {
                float left = k * length;
                for (int i = 1; i < points.Count; i++)
                {
                    float seg = Vector3.Distance(points[i - 1], points[i]);
                    if (left <= seg && seg > 0) return Vector3.Lerp(points[i - 1], points[i], left / seg);
                    left -= seg;
                }
                return points[points.Count - 1];
            };
            t.SetLoops(loops);
        }
    }
}
