/*
 * Fly-swatting minigame. A repeating timer spawns a fly every time seconds. Every bossCount-th fly
 * is a boss. Each fly starts at the first child of a random path and gets the remaining children
 * as DOTweenPath waypoints. Flies report back through pcyPanel: AddScore and UpdateText for hits,
 * Over when one reaches the end, which stops spawning, clears the flies and shows the final score.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 拍苍蝇小游戏：苍蝇沿各自路线飞向鱼，点死得分，有一只碰到鱼就结束
/// </summary>
public class paichangqingPanel : MonoBehaviour
{
    public GameObject atkTx1, atkTx2, atkTx3;//受击特效 1分 2分 boss
    public Transform cyRoot;//苍蝇和特效的父节点
    public GameObject cyDie, dcyDie;//尸体 苍蝇 boss
    public GameObject cy;//苍蝇
    public GameObject boss;
    public Transform[] paths;//各条路线，子物体是路点，最后一个在鱼上
    /// <summary>
    /// Live flies, so Over can destroy them all.
    /// </summary>
    public List<GameObject> cyGo = new List<GameObject>();//场上的苍蝇
    public Text scoreText;
    public GameObject overPanel;
    public Text overScoreText;
    public Transform closeBtn;
    public float time = 1.5f;//出苍蝇的间隔
    public int bossCount = 10;//每几只出一个boss

    int score;
    /// <summary>
    /// Spawn counter used to choose boss turns.
    /// </summary>
    int count;//出了几只
    /// <summary>
    /// Kept so Over can cancel the spawn timer on this panel's transform.
    /// </summary>
    int timerID;
    bool isOver;

    void Start()
    {
        EventInterface.AddOnEvent(closeBtn, Close);
        overPanel.SetActive(false);
        UpdateText();
        // The first fly comes after time seconds and then one every time seconds; the timer lives
        // on this panel and ends with it.
        timerID = timerManager.GetInstance().addTimer(transform, time, time, SendCy);
    }

    //出一只苍蝇
    void SendCy(int id, params object[] args)
    {
        count++;
        // With bossCount 10, spawns 10, 20, 30 and so on are bosses, and all others are normal
        // flies.
        GameObject go = Instantiate(count % bossCount == 0 ? boss : cy, cyRoot);
        go.GetComponent<cangying>().pcyPanel = this;
        //随机一条路线
        Transform path = paths[Random.Range(0, paths.Length)];
        DOTweenPath dtPath = go.GetComponent<DOTweenPath>();
        // The first child is only the start point; children from index 1 on become waypoints, and
        // the last one is where the fish is.
        go.transform.position = path.GetChild(0).position;
        for (int i = 1; i < path.childCount; i++)
        {
            dtPath.wps.Add(path.GetChild(i).position);
        }
        // Waypoints are filled in before the fly is activated.
        go.SetActive(true);
        cyGo.Add(go);
    }

    public void AddScore(int s)
    {
        // Only adds to the score; the on-screen text changes when UpdateText is called.
        score += s;
    }

    public void UpdateText()
    {
        scoreText.text = score.ToString();
    }

    //苍蝇碰到鱼 游戏结束
    public void Over()
    {
        // Guarded so a second fly reaching the fish does not run the ending twice.
        if (isOver)
        {
            return;
        }
        isOver = true;
        timerManager.GetInstance().cancelTimer(transform, timerID);
        for (int i = 0; i < cyGo.Count; i++)
        {
            Destroy(cyGo[i]);
        }
        cyGo.Clear();
        overScoreText.text = score.ToString();
        overPanel.SetActive(true);
    }

    void Close(Transform tr)
    {
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        Destroy(gameObject);
    }
}
