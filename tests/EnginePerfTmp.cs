using UnityEngine;
using UnityHost;
using Xunit;
public class EnginePerfTmp
{
    public class Spin : MonoBehaviour { void Update() { transform.Rotate(new Vector3(0, 0, 1)); } }
    [Fact]
    public void Perf()
    {
        Engine.Reset();
        var cam = new GameObject("cam") { tag = "MainCamera" }.AddComponent<Camera>();
        var canvas = new GameObject("Canvas"); canvas.AddComponent<UnityEngine.UI.GraphicRaycaster>();
        for (int i = 0; i < 300; i++)
        {
            var g = new GameObject("o" + i); g.AddComponent<Spin>(); g.AddComponent<BoxCollider>(); g.transform.position = new Vector3(i * 0.5f, 0, 0);
            var u = new GameObject("u" + i); u.transform.SetParent(canvas.transform, false); u.AddComponent<UnityEngine.UI.Image>();
            ((RectTransform)u.transform).sizeDelta = new Vector2(10, 10);
        }
        var sw = System.Diagnostics.Stopwatch.StartNew();
        Engine.Step(300);
        System.Console.WriteLine("PERF ms/frame " + sw.Elapsed.TotalMilliseconds / 300);
        Assert.True(sw.Elapsed.TotalMilliseconds / 300 < 50);
    }
}
