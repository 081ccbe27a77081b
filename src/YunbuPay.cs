/*
 * Android payment provider that talks to the current Unity player activity through
 * AndroidJavaClass. Purchases and exit go out as Java calls, and results come back as JSON strings
 * that are parsed with ybConfig. Product names map to the numeric ids 1 and 2 in both directions.
 */
using UnityEngine;

public class YunbuPay : PayBase
{
    public YunbuPay()
    { 
    }
    string sdkClase = "com.unity3d.player.UnityPlayer";
    string sdkActivity = "currentActivity";

    AndroidJavaClass jc = null;
    AndroidJavaObject currentActivity = null;

    public override void init()
    {
        AndroidJavaClass jc = new AndroidJavaClass(sdkClase);

        AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>(sdkActivity);

        // Sets PayManager.initFinish once the activity has been fetched.
        initFinish();

    }


    public void exit()
    {

        AndroidJavaClass jc = new AndroidJavaClass(sdkClase);

        AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>(sdkActivity);


        currentActivity.Call("exit");//退出游戏


    }




    private int getProductID(string productName)
    {


        switch (productName)
        {
            case PayManager.ADS:

                return 1;
            case PayManager.GOLD10:

                return 2;

        }

        // A name that is not mapped gives 0.
        return 0;
    }

    private string getProductName(int id)
    {

        switch (id)
        {
            case 1:

                return PayManager.ADS;
            case 2:

                return PayManager.GOLD10;

        }

        return string.Empty;
    }




    public override void Buyproduct(string productName)
    {



        Debug.Log("buy");
       

        AndroidJavaClass jc = new AndroidJavaClass(sdkClase);

        AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>(sdkActivity);


        // Sends id, description and price as strings; for example, gold_10 becomes "2", "10个金币"
        // and "3".
        currentActivity.Call("buyproduct", "" + getProductID(productName), PayManager.productBoby[productName], "" + PayManager.productPrice[productName]);

    }

 



    public override void OnBuy(string productName)
    {
        // The argument is a JSON string, not a product name, and its productId holds the numeric
        // id as text.
        ybConfig con = ybConfig.CreateFromJSON(productName);

        Debug.Log("con.orderID =" + con.orderID);
        Debug.Log("con.productId =" + con.productId);


        productName = con.productId;


        int id = int.Parse(productName);


        // An id other than 1 or 2 maps to an empty name, for which PayManager.OnBuy throws
        // KeyNotFoundException.
        base.OnBuy(this.getProductName(id));


    }





    public void payOtherFail(string productName)
    {

        ybConfig con = ybConfig.CreateFromJSON(productName);

        Debug.Log("con.orderID =" + con.orderID);
        Debug.Log("con.productId =" + con.productId);



        base.payFail(con.productId);


    }



    /// <summary>
    /// Declared without override, so it hides PayBase.payFail; a call through a PayBase reference
    /// skips this parsing.
    /// </summary>
    public void payFail(string productName)
    {
        ybConfig con = ybConfig.CreateFromJSON(productName);

        Debug.Log("con.orderID =" + con.orderID);
        Debug.Log("con.productId =" + con.productId);



        // Forwards a fixed cancel message whatever the JSON contains.
        base.payFail("支付取消");


    }





    // Update is called once per frame
    void Update()
    {

        // Releasing Escape asks the Java activity to exit.
        if (Input.GetKeyUp(KeyCode.Escape))
        {

            exit();
            print("tuichu");

        }

    }


    public void QuitGame(string info)
    {
        Application.Quit();
    }





}
