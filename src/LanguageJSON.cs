/*
 * Loads a JSON resource and returns one string per element of a named array, taken from each
 * element's field named by the third argument.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class LanguageJSON : MonoBehaviour
{
    public static List<string> translations;

    public static List<string> ReadingJSon(string locationOfFile, string language, string languageShort)
    {
        TextAsset json = Resources.Load<TextAsset>(locationOfFile);

        ProcessJSON(json.text, language, languageShort);
        return translations;
    }

    private static void ProcessJSON(string jsonString, string key1, string key2)
    {
        // Each call assigns a new list, so a list returned earlier is not changed by later calls.
        translations = new List<string>();
        JsonData readText = JsonMapper.ToObject(jsonString);
        for (int i = 0; i < readText[key1].Count; i++)
        {
            translations.Add(readText[key1][i][key2].ToString());
        }
    }
}
