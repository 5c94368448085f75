/*
 * Writes any DataContract-serializable value as JSON through DataContractJsonSerializer, building
 * a new serializer on each call. Errors are traced and turned into a false result rather than
 * thrown.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Json;
using GeneralClass;

namespace Checkmates.Reader.Json
{
    /// <summary>
    /// DataContract の付いたエンティティを JSON ファイルに読み書きする。
    /// </summary>
    public static class Utility
    {
        private static DataContractJsonSerializer Serializer<T>()
        {
            // Dictionaries become JSON objects keyed by their string keys.
            return new DataContractJsonSerializer(typeof(T), new DataContractJsonSerializerSettings { UseSimpleDictionaryFormat = true });
        }

        /// <summary>
        /// JSON ファイルに書き込む
        /// </summary>
        /// <returns>成功：true</returns>
        public static bool Serialize<T>(string fileName, T obj)
        {
            try
            {
                // FileMode.Create replaces any existing file, so its old contents are gone once
                // the stream opens, even if serialization then fails.
                using (var fs = new FileStream(fileName, FileMode.Create, FileAccess.Write))
                {
                    Serializer<T>().WriteObject(fs, obj);
                }
                return true;
            }
            catch (Exception ex)
            {
                TraceTextWriter.TraceWithTimeStamp("Json Write Error Name:" + fileName + " ex:" + ex.Message);
                return false;
            }
        }
    }
}
