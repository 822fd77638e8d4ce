/*
 * Converts objects to and from JSON text with Json.NET. The generic Serialize and Deserialize
 * share one static serializer with default settings, writing through a StringWriter or reading
 * through a StringReader. The date-format overload builds its own settings on each call and does
 * not touch the shared serializer.
 */
using Newtonsoft.Json;
using System;
using System.IO;

namespace Services.PUBLIC
{
    public class JSonMethod
    {
        /// <summary>
        /// One instance is reused by every generic call, so any setting changed on it affects both
        /// serializing and deserializing.
        /// </summary>
        static JsonSerializer serializer = new JsonSerializer();

        public static string Serialize<T>(T obj)
        {
            StringWriter sw = new StringWriter();
            JsonTextWriter jsonWriter = new JsonTextWriter(sw);
            try
            {
                serializer.Serialize(jsonWriter, obj);
                // Flushing before ToString makes sure text buffered in the JSON writer has reached
                // the StringWriter.
                jsonWriter.Flush();
                sw.Flush();
                return sw.ToString();
            }
            catch (Exception ex)
            {
                throw;
            }
            finally
            {
                sw.Close();
                jsonWriter.Close();
            }
            
        }

        public static string Serialize(object obj, string DateFormat)
        {
            JsonSerializerSettings jsonSettings = new JsonSerializerSettings();
            jsonSettings.DateFormatString = DateFormat;
            return JsonConvert.SerializeObject(obj, jsonSettings);
        }

        public static T Deserialize<T>(string json)
        {            
            StringReader sr = new StringReader(json);
            JsonTextReader jsonReader = new JsonTextReader(sr);
            try
            {
                return serializer.Deserialize<T>(jsonReader);
            }
            finally
            {
                sr.Close();
                jsonReader.Close();
            }
        }
    }
}
