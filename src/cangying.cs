/*
 * A fly enemy on the panel. It rolls 1 or 2 hit points, or 5 for a boss, and loses one per hit
 * from its child's mouse press. Each hit spawns an effect chosen by its starting score. On death
 * it adds that score, spawns a corpse and leaves the panel's list. Touching an object named yu
 * ends the game through the panel.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

public class cangying : MonoBehaviour {

    public paichangqingPanel pcyPanel;
    public int score;//分数
    //攻击
    //蚊子可以一次死  2次死
    //山神灵需要5次砍死
    public int hp = 2;//血量
    public bool isBoss;//区别boss
    // Use this for initialization
    void Start () {
        Init();
	}
    void Init()
    {
        // Integer Random.Range excludes the maximum, so this yields 1 or 2.
        hp = Random.Range(1, 3);//1 或者2 击
        if (isBoss)
        {
            hp = 5;
        }
        if(hp == 2)
        {
            //是蚊子 大一点
            transform.localScale *= 1.5f;
        }

        // Score is fixed at the starting hp, so later hits change neither the effect chosen nor
        // the points given.
        score = hp;
        // Needs a DOTweenPath on the same object; its duration is only printed.
        print(GetComponent<DOTweenPath>().duration);
    }
    //受到攻击
    public void GetAtk()
    {
        audioManager.GetInstance().PlaySoundEffect("music/eff/啪");
        print("getAtk");
        hp--;
        GameObject go = null;
        // Scores 1, 2 and 5 map to atkTx1, atkTx2 and atkTx3.
        switch (score)
        {
            case 1:
                go = pcyPanel.atkTx1;
                break;
            case 2:
                go = pcyPanel.atkTx2;
                break;  
            case 5:
                go = pcyPanel.atkTx3;
                break;    
            default:
                break;
        }
        // On the killing hit, the effect is parented to cyRoot so it outlives this object. It is
        // scaled by this object's Y scale and mirrored when this object's X scale is negative.
        if(hp <= 0)
        {
            //死
             go = Instantiate(go, pcyPanel.cyRoot);
            go.transform.localScale *= transform.localScale.y;
            if(transform.localScale.x <0)
                go.transform.localScale = new Vector3(go.transform.localScale.x * (-1), go.transform.localScale.y, go.transform.localScale.z);
            go.transform.position = transform.position;
            go.SetActive(true);
            Die();
        }
        else
        {
            // On a non-fatal hit, the effect is attached to this object so it follows the enemy.
            go = Instantiate(go, this.transform);
            if (transform.localScale.x < 0)
                go.transform.localScale = new Vector3(go.transform.localScale.x * (-1), go.transform.localScale.y, go.transform.localScale.z);
            go.transform.position = transform.position;
            go.SetActive(true);
        }

    }
    //死
    public void Die()
    {
        //加分
        pcyPanel.AddScore(score);
        pcyPanel.UpdateText();
        //制造尸体 播放动画
        GameObject go = null;
        if (isBoss)
        { 
            go = Instantiate(pcyPanel.dcyDie, pcyPanel.cyRoot);
        }
        else
        {
            go = Instantiate(pcyPanel.cyDie,pcyPanel.cyRoot);
        }
        go.transform.localScale = transform.localScale * 0.9f;
        go.transform.position = transform.position;
        go.SetActive(true);
        // Removed from the panel's list before destruction so the panel stops holding it.
        pcyPanel.cyGo.Remove(this.gameObject);
        Destroy(this.gameObject);
    }
    void OnTriggerEnter2D(Collider2D col)
    {
        if(col.gameObject.name == "yu")
        {
            pcyPanel.Over();
        }
    }
}
