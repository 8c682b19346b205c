/*
 * Implements IJsonSerializer with Newtonsoft.Json: the string overloads use JsonConvert's static
 * defaults, while the stream overloads share one Newtonsoft serializer built with default settings
 * in the constructor.
 */
using Dormevel.Mobile.Core.Utils.Serialization.Contracts;
using Dormevel.Mobile.Core.Utils.Serialization.Enums;
using Dormevel.Mobile.Core.Utils.Serialization.Extensions;
using Newtonsoft.Json;
using System;
using System.IO;

namespace Dormevel.Mobile.Core.Utils.Serialization
{
    public class JsonSerializer : IJsonSerializer
    {
        Newtonsoft.Json.JsonSerializer _serializer;

        public JsonSerializer()
        {
            _serializer = new Newtonsoft.Json.JsonSerializer();
        }

        #region IJsonSerializer
        public TransferDataFormat Format => TransferDataFormat.Json;

        public string Serialize<T>(T obj)
        {
            return JsonConvert.SerializeObject(obj);
        }

        /// <summary>
        /// Writes UTF-8 without a byte-order mark through a 1024-byte buffer; disposing the writer
        /// flushes the output into the stream.
        /// </summary>
        public void Serialize<T>(T obj, Stream stream)
        {
            // The stream stays open; it belongs to the caller.
            using (var writer = new StreamWriter(stream, new System.Text.UTF8Encoding(false), 1024, true))
                _serializer.Serialize(writer, obj);
        }

        public T Deserialize<T>(string data)
        {
            return JsonConvert.DeserializeObject<T>(data);
        }

        /// <summary>
        /// Unlike the writing overload, the reader is not told to leave the stream open, so
        /// disposing it also closes the caller's stream.
        /// </summary>
        public T Deserialize<T>(Stream stream)
        {
            using (var reader = new StreamReader(stream))
            using (var jsonReader = new JsonTextReader(reader))
                return _serializer.Deserialize<T>(jsonReader);
        }

        public object Deserialize(string data, Type type)
        {
            return JsonConvert.DeserializeObject(data, type);
        }
        #endregion
    }
}
