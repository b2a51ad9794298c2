/*
 * Extension methods that route Hashtable and dictionary encoding, and string decoding, through
 * MiniJSON.
 */
using System.Collections.Generic;
using System.Collections;
using Newtonsoft.Json;
using LitJson;

public static class MiniJsonExtensions
{
    public static string toJson(this Hashtable obj)
    {
        return MiniJSON.jsonEncode(obj);
    }

    public static string toJson(this Dictionary<string,string> obj)
    {
        return MiniJSON.jsonEncode(obj);
    }

    public static ArrayList arrayListFromJson(this string json)
    {
        // The as cast gives null when the decoded root is another type, such as an object rather
        // than an array.
        return MiniJSON.jsonDecode(json) as ArrayList;
    }

    public static Hashtable hashtableFromJson(this string json)
    {
        return MiniJSON.jsonDecode(json) as Hashtable;
    }
}
