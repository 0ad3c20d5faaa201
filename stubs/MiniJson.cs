// Stand-in for the MiniJson helper, handing on to Newtonsoft.Json: a JSON object becomes a
// Dictionary<string, object>; text that is no JSON object gives null.
using System.Collections.Generic;
using Newtonsoft.Json;

public static class MiniJson
{
    public static object JsonDecode(string json)
    {
        try
        {
            return JsonConvert.DeserializeObject<Dictionary<string, object>>(json);
        }
        catch (System.Exception)
        {
            return null;
        }
    }
}
