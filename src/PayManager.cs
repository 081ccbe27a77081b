/*
 * Holds the product catalogue in static tables keyed by product name. Purchases go through one
 * provider, a YunbuPay fetched in Start and then initialised. Price lookups and purchases go to
 * that provider, and a successful purchase comes back into OnBuy, which credits coins.
 */
using System.Collections.Generic;
using UnityEngine;

public class PayManager : MonoBehaviour
{
    public static bool initFinish=false;
    public PayBase paybase;
    public const string ADS = "remove_ad";
    public const string GOLD10 = "gold_10";
    private string orldID = string.Empty;
    public static Dictionary<string, float> productPrice = new Dictionary<string, float>();
    public static Dictionary<string, string> productBoby = new Dictionary<string, string>();

    public static Dictionary<string, int> GoldS = new Dictionary<string, int>();
    // Use this for initialization
    void Start()
    {
        initproductInfo();

        paybase = GetInstance<YunbuPay>.Instance();

      

        paybase.init();
    }

    // 初始化商品信息
    void initproductInfo()
    {

        // Dictionary.Add throws on an existing key, so these static tables must be empty when this
        // runs.
        productPrice.Add(ADS, 1);
        productPrice.Add(GOLD10, 3);

        productBoby.Add(ADS, "去除游戏内广告");
        productBoby.Add(GOLD10, "10个金币");

        GoldS.Add(ADS, 0);
        GoldS.Add(GOLD10, 10);
    }


    // Update is called once per frame
    void Update()
    {

    }



    public void payFail(string info)
    {



    }






    public string GetPrice(string productName)
    {


        return paybase.GetPrice(productName);
    }

    public void Buyproduct(string productName)
    {

        paybase.Buyproduct(productName);


    }


    public void OnBuy(string productName)
    {
        // 支付成功，发放商品的金币并保存
        Avatar avatar = (Avatar)GameManager.entityManager.Player;
        // Credits GoldS[productName]: gold_10 adds 10 coins and remove_ad adds 0. An unknown name
        // throws KeyNotFoundException before any coins change.
        avatar.coin += GoldS[productName];
        avatar.writeToDB();
    }




    public void Restore()
    {


        paybase.Restore();

    }



}
