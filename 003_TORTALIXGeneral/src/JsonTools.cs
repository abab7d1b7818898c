using System.Collections;
using System.Collections.Generic;
using System.Web.Script.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace TORTALIX.General
{
  /// <summary>
  /// Tools for working with json objects
  /// </summary>
  public static class JsonTools
  {
    /// <summary>
    /// Format a json string with indentation
    /// </summary>
    /// <param name="JsonString"></param>
    /// <returns></returns>
    public static string Format(string JsonString)
    {
      // Throws on invalid JSON instead of returning the input unchanged.
      JToken parsedJson = JToken.Parse(JsonString);
      return parsedJson.ToString(Formatting.Indented);
    }

    /// <summary>
    /// Serialize an object to json
    /// </summary>
    /// <param name="Data"></param>
    /// <returns></returns>
    public static string Serialize(Dictionary<string, object> Data)
    {
      // The default MaxJsonLength would reject large payloads, so it is raised to the maximum.
      var Serializer = new JavaScriptSerializer() { MaxJsonLength = int.MaxValue };
      return Serializer.Serialize(Data);
    }

    /// <summary>
    /// deserialize a json string into a dictionary
    /// Note: to compile need to add reference to the dll "System.Web.Extensions.dll"                
    /// </summary>
    /// <param name="Json"></param>
    /// <returns></returns>
    public static Dictionary<string, object> Deserialize(string Json)
    {
      var Serializer = new JavaScriptSerializer() { MaxJsonLength = int.MaxValue };
      // Nested objects come back as dictionaries and arrays come back as object arrays, following
      // JavaScriptSerializer's conventions.
      return Serializer.Deserialize<Dictionary<string, object>>(Json);
    }

    /// <summary>
    /// Deserialize to an arraylist
    /// </summary>
    /// <param name="Json"></param>
    /// <returns></returns>
    public static ArrayList DeserializeToArrayList(string Json)
    {
      var Serializer = new JavaScriptSerializer() { MaxJsonLength = int.MaxValue };
      // Used when the JSON root is an array rather than an object.
      return Serializer.Deserialize<ArrayList>(Json);
    }
  }
}
