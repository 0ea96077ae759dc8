/*
 * Reads a JSON file from Resources and returns the key2 field of each element in the key1 array.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class ReturnJSON : MonoBehaviour
{
    public static List<string> entries;
    
    public static List<string> ReadingJSon(string locationOfFile, string key1, string key2)
    {
       TextAsset json = Resources.Load<TextAsset>(locationOfFile);

        ProcessJSON(json.text,key1,key2);
        return entries;
    }

    private static void ProcessJSON(string jsonString,string key1, string key2)
    {
        // With key1 "verites" and key2 "hot", {"verites":[{"hot":"a"},{"hot":"b"}]} gives
        // ["a","b"]; each call assigns a new list.
        entries = new List<string>();
        JsonData readText = JsonMapper.ToObject(jsonString);
        for (int i = 0; i < readText[key1].Count; i++)
        {
            entries.Add(readText[key1][i][key2].ToString());
        }
    }
}
