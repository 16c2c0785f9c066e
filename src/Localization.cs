/*
 * Loads the localization table once in the constructor. It takes the Zh column when the system
 * language is Simplified or generic Chinese and the En column for any other language. GetLable
 * looks keys up and falls back to the key itself.
 */
using System.Collections.Generic;
using UnityEngine;

public class Localization : Singleton<Localization>
{
    private Dictionary<string,string> language;
    public Localization()
    {
        language = new Dictionary<string, string>();
        LocalizationDataJson localizationDataJson = ReadJson.GetT<LocalizationDataJson>(JsonEnum.LocalizationDataJson.ToString());
        if(Application.systemLanguage == SystemLanguage.ChineseSimplified || Application.systemLanguage == SystemLanguage.Chinese)
        {
            foreach(var item in localizationDataJson.Data)
            {
                // A duplicate key is logged and skipped, so the first row with that key wins.
                if(language.ContainsKey(item.Key))
                {
                    Debug.LogError("Localization Same Key : " + item.Key);
                }else
                {
                    language.Add(item.Key,item.Zh);
                }
            }
        }else
        {
            foreach (var item in localizationDataJson.Data)
            {
                if(language.ContainsKey(item.Key))
                {
                    Debug.LogError("Localization Same Key : " + item.Key);
                }else
                {
                    language.Add(item.Key,item.En);
                }
            }
        }
        
    }

    public string GetLable(string key)
    {
        string res;
        if(language.TryGetValue(key,out res))
        {
            return res;
        }
        return key;
    }

    /// <summary>
    /// Puts obj into the translated format string, so "Score {0}" with "12" gives "Score 12". A
    /// missing key returns the key unformatted.
    /// </summary>
    public string GetLable(string key,string obj)
    {
        string res;
        if(language.TryGetValue(key,out res))
        {
            return string.Format(res,obj);
        }
        return key;
    }
}
