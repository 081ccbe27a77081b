/*
 * Acts as the persistent game hub. Awake registers the instance, creates helper singletons, reads
 * the XML entity definitions, wipes saved data when the passNewPlayer preference is 0, schedules
 * the music and picks the UI language; Start then creates the account entity. Static fields hold
 * shared state such as the entity manager, scene index and language, which other code reads
 * directly. Instance methods load UI panel prefabs under the UI root, gate mini games on the
 * player's sleep or oil, place a mouse object and run async loads. FixedUpdate drains the KBEngine
 * out-event queue, and Encrypt/Decrypt optionally DES-encode strings as Base64.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using KBEngine;
using UnityEngine.SceneManagement;
using System;

public class GameManager:MonoBehaviour
{
    public static int GameID = 630; // 游戏唯一ID
    private static int cur_scene = 1; // 当前场景
    public static int max_scene = 6; // 最大场景数

    private static  string encryptKey = "KEY0"; // 秘钥

    public static GameManager instance; // 当前实例
    /// <summary>
    /// Has no initializer here, so it starts false; while false, Encrypt and Decrypt return their
    /// input unchanged.
    /// </summary>
    public static bool encryption; // 参数加密

    public static GameObject account; // 账号实体GameObject
    public static EntityManager entityManager; // 身体管理器
    public static bool isUIShow = false; // 判断UI是否显示

    public static Action LoadendAction;
    public static string LoadSceneName;
    public static int spaceID;
    public static opBase cur_opBase;

    public GameObject storeOBJ;
    public GameObject storeOBJGold;

    public PayManager payManager;
    public ADManager aDManager;

    private static string curLanguage;
    private GameObject mouse;
    public bool canMoveCat = true;
    public bool canMoveTable = true;

    public static int Cur_scene { get { return cur_scene; } set { cur_scene = value; } }

    public static string CurLanguage {
        get {
            return curLanguage;
        }
        set {
            // LanguageChange fires only when the value differs, but the value is saved to
            // PlayerPrefs every time. The field starts null, so the first assignment in Awake
            // always fires it. The event is queued as an out event, which processOutEvents in
            // FixedUpdate dispatches.
            if (curLanguage != value)
            {
                KBEngine.Event.fireOut("LanguageChange");
            }
            curLanguage = value;
            // Assigning null throws here, because ToString is called on the stored value.
            PlayerPrefs.SetString("language", curLanguage.ToString());
        }
    }

    public bool isNewPlayerTip;
    public bool showSleepingTip;

    /// <summary>
    /// 获取游戏单例
    /// </summary>
    /// <returns></returns>
    public static GameManager GetInstance()
    {
        // Builds a new GameObject only when no instance exists; AddComponent runs that component's
        // Awake, which also sets instance and marks the object DontDestroyOnLoad.
        if (instance == null)
        {
            var go = new GameObject();
            go.name = "GameManager";
            instance = go.AddComponent(typeof(GameManager)) as GameManager;
        }
        return instance;
    }

    public void destoryMouse()
    {
        if(mouse!=null)
            Destroy(mouse);
    }

    public void PutMouse()
    {
        // Keeps at most one mouse at a time. After destoryMouse destroys it, Unity's null
        // comparison reports the field as null, so a later call spawns a new one.
        if(mouse==null)
        {
            // Loaded as a child of the current scene object so localPosition is in that scene's
            // space; it is unparented at the end, which keeps its world position.
            mouse = Util.Load("panel/老鼠", Map_xinshoucun_Manager.instance.getCurScene().sceneOBJ.transform);
            // The int overload of Random.Range excludes the upper bound, so side is 0 or 1: 0 puts
            // the mouse at x = 7 with init(0), and 1 puts it at x = -7 with init(180).
            int side = UnityEngine.Random.Range(0, 2);

            if (side == 0)
            {
                mouse.transform.localPosition = new Vector3(7, mouse.transform.localPosition.y, mouse.transform.localPosition.z);
                mouse.GetComponent<MouseCotl>().init(0);
            }
            else
            {
                mouse.transform.localPosition = new Vector3(-7, mouse.transform.localPosition.y, mouse.transform.localPosition.z);
                mouse.GetComponent<MouseCotl>().init(180);
            }

            mouse.transform.SetParent(null);

        }
    }

    /// <summary>
    /// 加经验值
    /// </summary>
    /// <param name="count"></param>
    public void AddPlayerExp(int count)
    {
        ((Avatar)entityManager.Player).exp += count;
    }

    /// <summary>
    /// 显示一个商店
    /// </summary>
    /// <param name="storeShowEnum"></param>
    public void showStore(storeShowEnum storeShowEnum,Transform root = null,Action action = null)
    {
        // The gold store and every other store each use a separate cached panel. A panel is loaded
        // once and parented to root, or to the UI root when root is null. Later calls reuse it and
        // ignore root, but still call setCurSele.
        if(storeShowEnum ==  storeShowEnum.gold)
        {
            if (storeOBJGold==null)
            {
                storeOBJGold = Util.Load("panel/storePanelGold", null);
                if (root == null)
                {
                    root = uiManager.instance.transform;
                }
                storeOBJGold.transform.SetParent(root, false);
            }
            storeOBJGold.GetComponent<storePanelGold>().setCurSele(storeShowEnum);
        }
        else
        {
            if (storeOBJ == null)
            {
                storeOBJ = Util.Load("panel/storePanel", null);
                if (root == null)
                {
                    root = uiManager.instance.transform;
                }
                storeOBJ.transform.SetParent(root,false);
            }
            // Only the non-gold store receives action.
            storeOBJ.GetComponent<storePanel>().setCurSele(storeShowEnum,action);
        }
    }

    /// <summary>
    /// 显示一个解锁商品
    /// </summary>
    /// <param name="item"></param>
    /// <param name="action"></param>
    public void showUnLockItemPanel(itemData item,Action action)
    {
        // Each call loads a new panel; nothing caches it, so repeated calls stack copies.
        GameObject unLockItemPanel = Util.Load("panel/UnLockItemPanel", null);
        unLockItemPanel.transform.SetParent(uiManager.instance.transform,false);
        unLockItemPanel.GetComponent<UnLockItemPanel>().setCurSele(item,action);
    }

    /// <summary>
    /// 显示一个解锁商品,这个商品是装饰品
    /// </summary>
    /// <param name="item"></param>
    /// <param name="action"></param>
    public void showUnLockDecItemPanel(decorateitemData item, System.Action action)
    {
        GameObject unLockItemPanel = Util.Load("panel/UnLockdecorateItemPanel", null);
        unLockItemPanel.transform.SetParent(uiManager.instance.transform, false);
        unLockItemPanel.GetComponent<UnLockdecorateItemPanel>().setCurSele(item, action);
    }


    /// <summary>
    /// 隐藏暂时显示的面板
    /// </summary>
    public void heidOPPanel()
    {
        if (cur_opBase)
        {
            cur_opBase.heid();
        }
    }

    /// <summary>
    /// 驱赶猫
    /// </summary>
    public void scareCat()
    {
        entityManager.Player.OBJ.GetComponent<AI>().scareCat();
    }

    /// <summary>
    /// 显示职业选择面板
    /// </summary>
    public void showSelpStation()
    {
        Util.Load("panel/selpPanel", uiManager.instance.transform);

    }

    /// <summary>
    /// 显示解锁关卡
    /// </summary>
    public void levelShowPanel()
    {
        Util.Load("panel/levelShowPanel", uiManager.instance.transform);
    }

    //协程加载
    public void AsyncLoad(string path, Action<GameObject> action,Transform parent = null)
    {
        StartCoroutine(loadAsync(path, action, parent));
    }

    /// <summary>
    /// Waits one frame at a time until the request reports 0.9 progress. It then casts the asset to
    /// GameObject, instantiates a copy, parents it without keeping world position, activates it and
    /// passes it to action. A missing asset, or one that isn't a GameObject, makes the cast or
    /// Instantiate throw.
    /// </summary>
    IEnumerator<object> loadAsync(string path, Action<GameObject> action, Transform parent)
    {
        print("开始加载");
        ResourceRequest r =  Resources.LoadAsync(path);
        while (r.progress < 0.9f){
            yield return new WaitForEndOfFrame();
        }
        r.allowSceneActivation = true;

        GameObject go = (GameObject)r.asset;
        go = UnityEngine.Object.Instantiate(go);

        if (parent != null)
        {
            go.transform.SetParent(parent,false);
        }
        go.gameObject.SetActive(true);
        action?.Invoke(go);
    }

    /// <summary>
    /// 显示升级提示面板
    /// </summary>
    /// <param name="level"></param>
    public void showlevelUpShowPanel(int level)
    {
        GameObject lvup = Util.Load("panel/levelUpShowPanel", uiManager.instance.transform);
        lvup.GetComponent<levelUpShowPanel>().show(level);
    }

    /// <summary>
    /// 显示升级界面
    /// </summary>
    public void showlevelUpPanel()
    {
        // Opens the level-show panel through levelShowPanel first, then the level panel, both
        // under the UI root.
        levelShowPanel();
        Util.Load("panel/levelPanel", uiManager.instance.transform);
    }

    /// <summary>
    /// 显示迷你游戏界面
    /// </summary>
    public void showMiNiGamePanel()
    {
        Util.Load("panel/MiNiGamePanel", uiManager.instance.transform);
    }

    private void Awake()
    {
        // Assigned first, so a GetInstance call made while Awake runs returns this object instead
        // of creating a second GameManager.
        instance = this;
        payManager = GetInstance<PayManager>.Instance();
        aDManager = GetInstance<ADManager>.Instance();
        cur_scene = 1;
        Application.targetFrameRate = 30;
        // Together with the static fields, this lets the manager and its state survive scene
        // loads.
        DontDestroyOnLoad(gameObject);

        WTime.GetInstance(); // 实例化世界时间
        ad_SQL.GetInstance(); // 实例化广告SQL
        // Clears previously read data, reads the type definitions, then reads each name that
        // GetAllChilds("Entity") lists, in that order.
        readXML.clear();
        readXML.readTypes(true);
        List<string> enks = readXML.GetAllChilds("Entity");
        for (int i = 0; i < enks.Count; i++)
        {
            readXML.read(enks[i], true);
        }
        GetInstance<SQLTableManager>.Instance();
        // A value of 0, including a key that was never saved, wipes all SQL table data and every
        // PlayerPrefs key. The saved language is read afterwards, so after a wipe it is picked
        // again from the system language.
        if (PlayerPrefs.GetInt("passNewPlayer", 0) == 0)
        {
            GetInstance<SQLTableManager>.Instance().deleAllData();
            PlayerPrefs.DeleteAll();
            print("就是这货");
        }

        //延迟一点再开启背景音乐
        timerManager.GetInstance().addTimer(0.5f,(timeid,userdata)=>
        {
            audioManager.GetInstance().PlayMainMuisc();
        });

        // Both branches produce a supported name. Any Chinese variant becomes Chinese, Japanese
        // stays Japanese, any other name found in readAllTextData.allCountry is kept, and the rest
        // become English. For example, a system language of ChineseTraditional is stored as
        // "Chinese".
        string language = PlayerPrefs.GetString("language", string.Empty);
        if (language == string.Empty)
        {
            var sysLanguage = Application.systemLanguage;
            if(sysLanguage == SystemLanguage.Chinese || sysLanguage == SystemLanguage.ChineseSimplified || sysLanguage == SystemLanguage.ChineseTraditional)
            {
                CurLanguage = SystemLanguage.Chinese.ToString() ;
            }
            else if(sysLanguage == SystemLanguage.Japanese)
            {
                CurLanguage = SystemLanguage.Japanese.ToString();
            }
            else if(readAllTextData.allCountry.Contains( sysLanguage.ToString()))
            {
                CurLanguage = sysLanguage.ToString();
            }
            else
            {
                CurLanguage = SystemLanguage.English.ToString();
            }
        }
        else
        {
            // A saved value is checked the same way, so a stored name that is no longer in
            // allCountry falls back to English.
            if(language == SystemLanguage.Chinese.ToString())
            {
                CurLanguage = SystemLanguage.Chinese.ToString();
            }
            else if(language == SystemLanguage.Japanese.ToString())
            {
                CurLanguage = SystemLanguage.Japanese.ToString();
            }
            else if (readAllTextData.allCountry.Contains(language))
            {
                CurLanguage = language;
            }
            else
            {
                CurLanguage = SystemLanguage.English.ToString();
            }
        }

    }

    /// <summary>
    /// 加载小游戏
    /// </summary>
    /// <param name="path"></param>
    /// <param name="root"></param>
    public void loadMiNiGame(string path, Transform root)
    {
        // With sleep under 40, NeedSeepPanel is shown and the game load is passed to it as the box
        // callback. For example, sleep 39 goes to the panel, while sleep 40 loads directly.
        if (((Avatar)entityManager.Player).sleep < 40)
        {
            GameObject npanel = Util.Load("panel/NeedSeepPanel", uiManager.instance.transform);
            npanel.GetComponent<NeedSeepPanel>().showBox(() =>
            {
                Util.Load(path, root);
            });
        }
        else
        {
            Util.Load(path, root);
        }

       
    }

    /// <summary>
    /// Set true by loadHuoJianGame; nothing in this class resets it.
    /// </summary>
    public bool ishuojian ;

    /// <summary>
    /// 加载火箭游戏
    /// </summary>
    /// <param name="path"></param>
    /// <param name="root"></param>
    public void loadHuoJianGame(string path,Transform root)
    {
        ishuojian = true;
        // With oil under 5, NoOilPanel is shown with the load as its callback and no oil is spent.
        // Otherwise 5 oil is spent and saved with writeToDB before loading, so oil 7 becomes 2.
        if (((Avatar)entityManager.Player).oil < 5)
        {
            TDGManager.GetInstance().AddEvent("火箭币不足");

            GameObject npanel = Util.Load("panel/NoOilPanel", uiManager.instance.transform);
            npanel.GetComponent<NeedOil>().showBox(() =>
            {
                Util.Load(path, root);
            });
        }
        else
        {
            TDGManager.GetInstance().AddEvent("火箭发射");

            ((Avatar)entityManager.Player).oil -=5;
            ((Avatar)entityManager.Player).writeToDB();
            Util.Load(path, root);
        }

    }

    void Start()
    {
        // Start follows this object's Awake, so the entity manager and account entity are created
        // after the startup work there; the result is kept in the static account field.
        entityManager = GetInstance<EntityManager>.Instance();
        account = entityManager.createAccountEntity();
    }

    /// <summary>
    /// Name is a path under music/eff/; for example "click" plays "music/eff/click".
    /// </summary>
    public void PlayeAudioEffect(string Name ,bool isLoop = false)
    {
        audioManager.GetInstance().PlaySingleSoundEffect("music/eff/" + Name, isLoop);
    }

    void Update()
    {

    }

    protected virtual void FixedUpdate()
    {
        // Dispatches queued KBEngine out events, such as LanguageChange, once per physics step.
        KBEngine.Event.processOutEvents();
    }

    public void showMask(int time)
    {
        // The mask panel stays until the timer callback destroys it; overlapping calls each create
        // and destroy their own panel.
        GameObject go = Util.Load("panel/maskPanel", uiManager.instance.transform);
        timerManager.GetInstance().addTimer(time, (int timerID, object userData) =>
        {
            Destroy(go);
            return;
        });
    }

    public void ShowNewGet(string itemID, int itemType)
    {
        Util.Load("panel/GetNewItemPanel", uiManager.instance.transform).GetComponent<GetNewItemPanel>().show(itemID, itemType);
    }

    /// <summary>
    /// 加密
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    public static string Encrypt(string str)
    {
        // An empty string is also returned unchanged. With encryption on, null passes this check
        // and GetBytes throws.
        if (!encryption || str == string.Empty)
        {
            return str;
        }

        // 把字符串放到byte数组中
        System.Security.Cryptography.DESCryptoServiceProvider des = new System.Security.Cryptography.DESCryptoServiceProvider();//实例化加/解密类对象 
        // The UTF-16 bytes of encryptKey serve as both the DES key and the IV; DES needs exactly 8
        // bytes, which means a 4-character key.
        byte[] key = System.Text.Encoding.Unicode.GetBytes(encryptKey); //定义字节数组，用来存储密钥   

        byte[] data = System.Text.Encoding.Unicode.GetBytes(str);//定义字节数组，用来存储要加密的字符串  
        System.IO.MemoryStream MStream = new System.IO.MemoryStream(); //实例化内存流对象      

        //使用内存流实例化加密流对象   
        System.Security.Cryptography.CryptoStream CStream = new System.Security.Cryptography.CryptoStream(MStream, des.CreateEncryptor(key, key), System.Security.Cryptography.CryptoStreamMode.Write);

        CStream.Write(data, 0, data.Length);  //向加密流中写入数据      
        CStream.FlushFinalBlock();              //释放加密流      
        // Returns the ciphertext as Base64. Decrypt reverses it using the same key, UTF-16
        // encoding and Base64.
        return Convert.ToBase64String(MStream.ToArray());//返回加密后的字符串  
    }

    /// <summary>
    /// 解密
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    public static string Decrypt(string str)
    {
        if (!encryption || str == string.Empty)
        {
            return str;
        }

        // 把字符串放到byte数组中
        System.Security.Cryptography.DESCryptoServiceProvider des = new System.Security.Cryptography.DESCryptoServiceProvider();//实例化加/解密类对象    
        byte[] key = System.Text.Encoding.Unicode.GetBytes(encryptKey); //定义字节数组，用来存储密钥   

        // Input that isn't valid Base64 throws FormatException here. Ciphertext not produced by
        // Encrypt with this key fails on padding when the final block is flushed.
        byte[] data = Convert.FromBase64String(str);//定义字节数组，用来存储要解密的字符串  
        System.IO.MemoryStream MStream = new System.IO.MemoryStream(); //实例化内存流对象      

        //使用内存流实例化解密流对象       
        System.Security.Cryptography.CryptoStream CStream = new System.Security.Cryptography.CryptoStream(MStream, des.CreateDecryptor(key, key), System.Security.Cryptography.CryptoStreamMode.Write);

        CStream.Write(data, 0, data.Length);      //向解密流中写入数据     
        CStream.FlushFinalBlock();               //释放解密流      
        return System.Text.Encoding.Unicode.GetString(MStream.ToArray());       //返回解密后的字符串  
    }
}
