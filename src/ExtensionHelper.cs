/*
 * Extension methods for JSON round trips through DataContractJsonSerializer over UTF-8 byte
 * streams, and for capitalising the first character of a string. Serializer failures are rethrown
 * as a plain Exception with a fixed hint.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Text;

namespace Comm.Helper
{
    public static class ExtensionHelper
    {
        public static string ToJson(this object obj)
        {
            // Serializes by the runtime type rather than the static type; a null obj throws here,
            // before the try.
            DataContractJsonSerializer json = new DataContractJsonSerializer(obj.GetType());
            using (MemoryStream stream = new MemoryStream())
            {
                try
                {
                    json.WriteObject(stream, obj);
                    return Encoding.UTF8.GetString(stream.ToArray());
                }
                catch (Exception ex)
                {
                    throw new Exception(ex.Message + "\n序列化失败，请检查所提供的序列化内容和类型...");
                }
            }
        }


        /// <summary>
        /// The type argument chooses the serializer and T only casts the result, so type must be T
        /// or derive from it; the inner error detail is dropped.
        /// </summary>
        public static T JsonToObject<T>(this string jsonStr, Type type)
        {
            DataContractJsonSerializer json = new DataContractJsonSerializer(type);
            using (MemoryStream stream = new MemoryStream(Encoding.UTF8.GetBytes(jsonStr)))
            {
                try
                {
                    return (T)json.ReadObject(stream);
                }
                catch
                {
                    throw new Exception("反序列化失败，请检查所提供的序列化内容和类型...");
                }
                finally
                {
                    stream.Close();
                    stream.Dispose();
                }
            }
        }

        public static string FirstToUpper(this string str)
        {
            // Needs at least one character, because an empty string makes Substring(0, 1) throw;
            // "abc" becomes "Abc".
            return str.Substring(0, 1).ToUpper() + str.Substring(1);
        }
    }
}
