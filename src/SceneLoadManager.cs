/*
 * Loads the scene named by GameManager.LoadSceneName asynchronously behind a bar that fills over a
 * fixed two seconds. Two coroutines run side by side. loadBar sets timeOver and loadScene sets
 * isLoadOver, and each then calls load, which lets the scene activate only once both flags are
 * set. DontDestroyOnLoad keeps this object alive through the switch so that loadOver can run and
 * clear GameManager.LoadendAction afterwards.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SceneLoadManager : MonoBehaviour {
    public static SceneLoadManager instance;
    public RectTransform bar;
    AsyncOperation op;
    bool isLoadOver;
    bool timeOver;
    float t;
	// Use this for initialization
	void Start () {
        instance = this;
        DontDestroyOnLoad(gameObject);
        StartCoroutine(loadBar());
        StartCoroutine(loadScene());
    }
	
    void load()
    {
        if (timeOver && isLoadOver)
        {
            op.allowSceneActivation = true;
        }
    }

    IEnumerator loadBar()
    {
        yield return new WaitForEndOfFrame();
        while (t < 2.0f)
        {
            t += Time.deltaTime;
            // The width grows linearly from 0 to 386 as t goes from 0 to 2 seconds; at t = 1 it is
            // 193.
            bar.sizeDelta = new Vector2( t / 2.0f * 386, 22);
            yield return new WaitForFixedUpdate();
        }
        timeOver = true;
        load();
    }

    IEnumerator loadScene2()
    {
        op = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(GameManager.LoadSceneName);
        yield return op;
    }

    IEnumerator loadScene()
    {
        yield return new WaitForEndOfFrame();
        op = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(GameManager.LoadSceneName);
        // While activation is held back, progress stops at 0.9, which is why 0.9 is the ready test
        // below.
        op.allowSceneActivation = false;
        while (!op.isDone)
        {
            if (op.progress >= 0.9f)
            {
                isLoadOver = true;
                load();
            }
            yield return new WaitForEndOfFrame();
        }
    }

    public void loadOver()
    {
        if(GameManager.LoadendAction != null)
        {
            GameManager.LoadendAction();
        }
        GameManager.LoadendAction = null;
    }

    public void destoryOBJ()
    {
        Destroy(gameObject);
    }
}
