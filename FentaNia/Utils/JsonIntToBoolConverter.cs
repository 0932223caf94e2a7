/*
 * Json.NET converter that stores bool values as the numbers 1 and 0.
 */
using Newtonsoft.Json;
using System;

namespace FentaNia.Utils
{
    class JsonIntToBoolConverter : JsonConverter
    {
        //writing
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            if ((bool)value == true)
            {
                writer.WriteValue(1);
            }
            else
            {
                writer.WriteValue(0);
            }
        }
 
        //reading
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // Only a token whose text is "1", such as 1 or "1", reads as true; 0, 2 and any other
            // value read as false.
            return reader.Value.ToString() == "1";
        }
 
        public override bool CanConvert(Type objectType)
        {
            // Applies to bool alone, not to bool?.
            return objectType == typeof(bool);
        }
    }
}
