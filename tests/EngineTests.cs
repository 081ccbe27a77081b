// The engine stand-in's rules that the project's jobs rest on: message order, deferred Destroy and fake null,
// Instantiate's remapped copy, coroutines under timeScale, the Transform maths, taps, async scene loads,
// PlayerPrefs persistence and prefab files.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityHost;
using Xunit;

public class EngineTests
{
    public class Probe : MonoBehaviour
    {
        public static List<string> log = new List<string>();
        public GameObject child;
        public List<Transform> parts;
        [SerializeField] int hidden;
        public int Hidden { get { return hidden; } set { hidden = value; } }
        void Awake() { log.Add("Awake " + name + " " + (child != null)); }
        void OnEnable() { log.Add("OnEnable"); }
        void Start() { log.Add("Start"); }
        void Update() { log.Add("Update"); }
        void OnDisable() { log.Add("OnDisable"); }
        void OnDestroy() { log.Add("OnDestroy " + gameObject.name); }
        IEnumerator OnMouseDown() { log.Add("Down"); while (Input.GetMouseButton(0)) yield return new WaitForEndOfFrame(); log.Add("Held-end"); }
        void OnMouseUpAsButton() { log.Add("UpAsButton"); }
    }

    public class Clicker : MonoBehaviour, IPointerClickHandler
    {
        public int clicks;
        public void OnPointerClick(PointerEventData e) { clicks++; }
    }

    static Probe Make(string name)
    {
        Probe.log.Clear();
        return new GameObject(name).AddComponent<Probe>();
    }

    [Fact]
    public void MessagesRunInUnitysOrder_DestroyIsDeferred_AndDestroyedObjectsEqualNull()
    {
        Engine.Reset();
        Probe p = Make("p");
        Assert.Equal(new[] { "Awake p False", "OnEnable" }, Probe.log);   // inside AddComponent
        Engine.Step(2);
        Assert.Equal(new[] { "Awake p False", "OnEnable", "Start", "Update", "Update" }, Probe.log);

        p.gameObject.SetActive(false);
        Engine.Step();
        Assert.Equal("OnDisable", Probe.log[^1]);
        p.gameObject.SetActive(true);
        Assert.Equal("OnEnable", Probe.log[^1]);

        GameObject go = p.gameObject;
        Object.Destroy(go);
        Assert.True(go != null);                       // still there until the end of the frame
        Engine.Step();
        Assert.True(go == null && p == null && !go);
        Assert.Equal(new[] { "Update", "OnDisable", "OnDestroy p" }, Probe.log.GetRange(Probe.log.Count - 3, 3));
        Assert.Null(GameObject.Find("p"));
    }

    [Fact]
    public void InstantiateCopiesTheHierarchyAndFields_AndPointsReferencesAtTheCopies()
    {
        Engine.Reset();
        GameObject other = new GameObject("other");
        Probe p = Make("tpl");
        GameObject c = new GameObject("c");
        c.transform.SetParent(p.transform, false);
        p.child = c;
        p.parts = new List<Transform> { c.transform, other.transform };
        p.Hidden = 7;
        p.gameObject.SetActive(false);
        Probe.log.Clear();

        Probe copy = Object.Instantiate(p);
        Assert.Empty(Probe.log);                       // inactive like its original
        copy.gameObject.SetActive(true);
        Assert.Equal("Awake tpl(Clone) True", Probe.log[0]);   // fields were copied before Awake
        Assert.Same(copy.transform.GetChild(0).gameObject, copy.child);
        Assert.Same(copy.child.transform, copy.parts[0]);
        Assert.Same(other.transform, copy.parts[1]);
        Assert.Equal(7, copy.Hidden);
        Assert.NotSame(p.parts, copy.parts);
    }

    [Fact]
    public void CoroutinesWaitScaledTime_TimeScaleZeroFreezesThemAndFixedUpdate()
    {
        Engine.Reset();
        Probe p = Make("p");
        var marks = new List<string>();
        IEnumerator Run()
        {
            marks.Add("start");
            yield return new WaitForSeconds(0.5f);
            marks.Add("waited");
            yield return new WaitForEndOfFrame();
            marks.Add("eof");
        }
        p.StartCoroutine(Run());
        Assert.Equal(new[] { "start" }, marks);        // synchronous up to the first yield
        Engine.Wait(0.3f);
        Time.timeScale = 0;
        float fixedTime = Time.fixedTime;
        Engine.Wait(1f);
        Assert.Equal(new[] { "start" }, marks);
        Assert.Equal(fixedTime, Time.fixedTime);
        Time.timeScale = 1;
        Engine.Wait(0.3f);
        Assert.Equal(new[] { "start", "waited", "eof" }, marks);
    }

    [Fact]
    public void TransformsKeepWorldOrLocalValuesAsTheirParentChanges()
    {
        Engine.Reset();
        Transform root = new GameObject("root").transform, child = new GameObject("child").transform;
        root.position = new Vector3(10, 0, 0);
        root.localScale = new Vector3(2, 2, 2);
        child.position = new Vector3(12, 0, 0);
        child.SetParent(root);                         // world stays
        Assert.True(child.localPosition == new Vector3(1, 0, 0));
        Assert.True(child.position == new Vector3(12, 0, 0));
        child.SetParent(null);
        child.SetParent(root, false);                  // local stays
        Assert.True(child.position == new Vector3(10 + 2 * 12, 0, 0));
        root.position = Vector3.zero;
        Assert.True(child.position == new Vector3(24, 0, 0));
        Assert.Same(child, Engine.Find("root/child").transform);

        root.Rotate(new Vector3(0, 0, 300));
        root.Rotate(new Vector3(0, 0, 90));
        Assert.Equal(30f, root.rotation.eulerAngles.z, 3);
        root.eulerAngles = new Vector3(0, -90, 0);
        Assert.Equal(270f, root.eulerAngles.y, 3);
        Assert.Equal("(1.0, 2.5, -3.0)", new Vector3(1, 2.5f, -3).ToString());
    }

    [Fact]
    public void ATapReachesMouseMessages_RaycastsAndUiClickHandlers()
    {
        Engine.Reset();
        var cam = new GameObject("cam") { tag = "MainCamera" }.AddComponent<Camera>();
        cam.transform.position = new Vector3(0, 0, -10);
        Probe p = Make("p");
        p.transform.position = new Vector3(3, 1, 0);
        p.gameObject.AddComponent<BoxCollider>();
        Engine.Step();
        Engine.Press(p.gameObject);
        Assert.True(Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out RaycastHit hit) && hit.collider.gameObject == p.gameObject);
        Engine.Step(2);
        Engine.Release();
        Assert.Equal(new[] { "Down", "UpAsButton", "Held-end" }, Probe.log.FindAll(s => s == "Down" || s == "UpAsButton" || s == "Held-end"));
        Assert.True(Camera.main.ScreenToWorldPoint(Engine.ScreenPoint(p.gameObject)) == p.transform.position);

        var ground = new GameObject("ground") { tag = "ground" }.AddComponent<BoxCollider>();
        ground.size = new Vector3(10, 1, 1);
        Engine.TapAt(ground.gameObject, new Vector3(-2, 0.5f, 0));
        Assert.True(Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit) && hit.collider.tag == "ground" && hit.point.x == -2);

        new GameObject("Canvas").AddComponent<GraphicRaycaster>();
        var btnGo = new GameObject("btn");
        btnGo.transform.SetParent(GameObject.Find("Canvas").transform, false);
        btnGo.AddComponent<Image>();
        int clicked = 0;
        btnGo.AddComponent<Button>().onClick.AddListener(() => clicked++);
        var clicker = btnGo.AddComponent<Clicker>();
        Engine.Tap(btnGo);
        Assert.Equal(1, clicked);
        Assert.Equal(1, clicker.clicks);
        btnGo.GetComponent<Image>().raycastTarget = false;   // a card that blocks no taps and takes none
        Engine.Tap(btnGo);
        Assert.Equal(1, clicked);
    }

    [Fact]
    public void AnAsyncSceneLoadWaitsAtNinetyPercentUntilActivationIsAllowed()
    {
        Engine.Reset();
        var built = new List<string>();
        var keep = Engine.SceneBuilder;
        Engine.SceneBuilder = n => { built.Add(n); Engine.Apply(null, "add " + n + "/x BoxCollider"); };
        try
        {
            GameObject stays = new GameObject("stays"), goes = new GameObject("goes");
            Object.DontDestroyOnLoad(stays);
            AsyncOperation op = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("next");
            op.allowSceneActivation = false;
            Engine.Step(10);
            Assert.Equal(0.9f, op.progress);
            Assert.False(op.isDone);
            Assert.Empty(built);
            op.allowSceneActivation = true;
            Engine.Step();
            Assert.True(op.isDone);
            Assert.Equal(new[] { "next" }, built);
            Assert.True(stays != null && goes == null);
            Assert.NotNull(GameObject.Find("next/x").GetComponent<BoxCollider>());
        }
        finally { Engine.SceneBuilder = keep; }
    }

    [Fact]
    public void PlayerPrefsSurviveARestart_AndAPrefabFileLoadsWithItsFields()
    {
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "engine-tests", System.Guid.NewGuid().ToString("N"));
        Engine.Reset();
        PlayerPrefs.SetInt("passNewPlayer", 1);
        PlayerPrefs.SetString("language", "Chinese");
        Engine.Reset();
        Assert.Equal(1, PlayerPrefs.GetInt("passNewPlayer"));
        Assert.Equal("Chinese", PlayerPrefs.GetString("language", ""));
        PlayerPrefs.DeleteAll();
        Engine.Reset();
        Assert.Equal(0, PlayerPrefs.GetInt("passNewPlayer"));

        string dir = Path.Combine(System.AppContext.BaseDirectory, "Resources", "enginetest");
        Directory.CreateDirectory(dir);
        File.WriteAllLines(Path.Combine(dir, "card.prefab"), new[] {
            "# a test prefab", "add . BoxCollider cameraClick", "add p0 Image", "add p1/label Text",
            "set . cameraClick.photos @p0,@p1", "set p1/label Text.text 你好 world", "set . BoxCollider.size 1,2,3",
            "set p0 Image.sprite item/10001", "set p1 Transform.localPosition 0,5", "set p1 GameObject.active false" });
        var tpl = Resources.Load("enginetest/card") as GameObject;
        Assert.Null(GameObject.Find("card"));          // a template is not in the scene
        var go = Object.Instantiate(tpl);
        Assert.Equal("card(Clone)", go.name);
        var photos = go.GetComponent<cameraClick>().photos;
        Assert.Same(go.transform.Find("p0").gameObject, photos[0]);
        Assert.False(photos[1].activeSelf);
        Assert.Equal("你好 world", go.transform.Find("p1/label").GetComponent<Text>().text);
        Assert.True(go.GetComponent<BoxCollider>().size == new Vector3(1, 2, 3));
        Assert.Equal("item/10001", go.transform.Find("p0").GetComponent<Image>().sprite.name);
        Assert.True(photos[1].transform.localPosition == new Vector3(0, 5, 0));
        Assert.Null(Resources.Load("enginetest/missing"));
    }
}
