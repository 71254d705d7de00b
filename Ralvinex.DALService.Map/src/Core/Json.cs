/*
 * Deserializes JSON with JavaScriptSerializer. When the text is an object and T accepts a
 * Hashtable, the top-level map is copied into a case-sensitive Hashtable, and nested objects stay
 * as the serializer built them. Otherwise ConvertToType produces T.
 */
using System.Collections;
using System.Web.Script.Serialization;

namespace Ralvinex.Core
{
    public static class Json
    {
        public static T Convert<T>(string json)
        {
            JavaScriptSerializer serializer = new JavaScriptSerializer();
            object value = serializer.DeserializeObject(json);
            if (value is IDictionary && typeof(T).IsAssignableFrom(typeof(Hashtable)))
                return (T)(object)new Hashtable((IDictionary)value);
            return serializer.ConvertToType<T>(value);
        }
    }
}
