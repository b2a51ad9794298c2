// Stand-in for MiniJSON (the static jsonEncode/jsonDecode helper), handing on to Newtonsoft.Json.
// Decoding gives Hashtable for objects, ArrayList for arrays, double for numbers, string, bool or null,
// and null for text that isn't valid JSON.
using System;
using System.Collections;
using System.Globalization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public static class MiniJSON
{
    /// <summary>The JSON text of a Hashtable, IDictionary, IList, string, number or bool (null if it can't be written).</summary>
    public static string jsonEncode(object json)
    {
        try { return JsonConvert.SerializeObject(json); }
        catch (Exception) { return null; }
    }

    public static object jsonDecode(string json)
    {
        if (string.IsNullOrEmpty(json)) return null;
        try
        {
            using (var reader = new JsonTextReader(new System.IO.StringReader(json)) { DateParseHandling = DateParseHandling.None, FloatParseHandling = FloatParseHandling.Double })
            {
                JToken token = JToken.ReadFrom(reader);
                if (reader.Read()) return null;   // more than one value
                return Convert(token);
            }
        }
        catch (Exception) { return null; }
    }

    static object Convert(JToken token)
    {
        switch (token.Type)
        {
            case JTokenType.Object:
                var table = new Hashtable();
                foreach (JProperty p in ((JObject)token).Properties()) table[p.Name] = Convert(p.Value);
                return table;
            case JTokenType.Array:
                var list = new ArrayList();
                foreach (JToken item in (JArray)token) list.Add(Convert(item));
                return list;
            case JTokenType.Integer:
            case JTokenType.Float:
                return System.Convert.ToDouble(((JValue)token).Value, CultureInfo.InvariantCulture);
            case JTokenType.String:
                return (string)token;
            case JTokenType.Boolean:
                return (bool)token;
            default:
                return null;
        }
    }
}
