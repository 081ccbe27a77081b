/*
 * Loads a JSON table of display text from Resources into a static map from id to language to text.
 * This happens once per process. Lookups are by id, in GameManager.CurLanguage. Row 0 gives the
 * language for each column from 2 on, and column 1 of each row gives the id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

// 提示内容表格
public class otherInfo : MonoBehaviour
{

    public static otherInfo instance;

    

    public  static Dictionary<string, Dictionary<string, string>> langhuageDire = new Dictionary<string, Dictionary<string, string>>();
    public static List<string> allCountry = new List<string>();


    // Use this for initialization
    void Start()
    {
        instance = this;

        createData();


    }


    public void createData()
    {


        if (langhuageDire.Count == 0)
        {

            newRead();

        }


    }




    /// <summary>
    /// For example, getInfo(12) looks up the key "12" and then the current language. A missing id
    /// or language is logged and returns an empty string.
    /// </summary>
    public static string getInfo(int gameID)
    {



        string lang = GameManager.CurLanguage;



        if (!langhuageDire.ContainsKey("" + gameID))
        {

            print("当前EXCEl里没有该游戏提示，请添加GameID--" + gameID);

            return string.Empty;

        }

        if (!langhuageDire["" + gameID].ContainsKey(lang))
        {

            print("当前EXCEl里没有该国家提示，请添加Contury--" + lang);

            return string.Empty;

        }

        return langhuageDire["" + gameID][lang];


    }






    void newRead()
    {


        TextAsset textAsset = Resources.Load("Data/allText") as TextAsset;


        LitJson.JsonData datas = JsonMapper.ToObject(textAsset.text);


        // Starts at row 0, so the header row is also stored as an entry, mapping each language to
        // its own name.
        for (int i = 0; i < datas.Count; i++)
        {

            Dictionary<string, string> langhuageDire = new Dictionary<string, string>();

            string sprName = datas[i][1]?.ToString();



            if (sprName == string.Empty) { continue; }


            for (int j = 2; j < datas[i].Count; j++)
            {

                var country = datas[0][j]?.ToString();


                // Columns with an empty header are skipped, and allCountry collects each language
                // once, in column order.
                if (country == string.Empty) { continue; }

                if (!allCountry.Contains(country))
                {

                    allCountry.Add(country);

                }



                langhuageDire.Add(country, datas[i][j].ToString());



            }


            // Dictionary.Add throws on a repeated id, just as the inner Add throws on a repeated
            // language column.
            otherInfo.langhuageDire.Add(sprName, langhuageDire);

        }




    }





}
