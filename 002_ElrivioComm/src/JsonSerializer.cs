/*
 * Generic Json.NET wrappers for one reference type T: deserialize to a list or a single object,
 * and serialize any object.
 */
using log4net;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Elrivio.Comm
{
    public static class JsonSerializer<T> where T : class
    {
        /// <summary>
        /// Log entries appear under the Json.NET JsonSerializer type name, not under this class.
        /// </summary>
        private static ILog logger = LogManager.GetLogger(typeof(Newtonsoft.Json.JsonSerializer));

        public static List<T> DeserializeJsonToList(string json)
        {
            // Parse errors propagate from here, unlike DeserializeJsonToObject, which logs them
            // and returns null.
            return JsonConvert.DeserializeObject<List<T>>(json);
        }

        public static T DeserializeJsonToObject(string json)
        {
            try
            {
                return JsonConvert.DeserializeObject<T>(json);
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        ///  对象序列化为json
        /// </summary> 
        /// <param name="entity"></param>
        /// <returns></returns>
        public static string SerializerObjectToJson(object entity)
        {
            return JsonConvert.SerializeObject(entity);
        }
    }
}
