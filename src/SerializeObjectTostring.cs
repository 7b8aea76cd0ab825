/*
 * Turns a serializable object into a Base64 string with BinaryFormatter and back. A string
 * produced by SerializeObject round-trips through DeserializeObject.
 */
using System;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization;
using System.IO;

namespace Common
{
    //相互转换采用二进制
   public class SerializeObjectTostring
    {

       // 序列化    
        public string SerializeObject(object obj)
        {
            IFormatter iFormatter = new BinaryFormatter();
            string str = string.Empty;
            using (MemoryStream memStream = new MemoryStream())
            {

                // The object's type must be marked serializable, or Serialize throws.
                iFormatter.Serialize(memStream, obj);

                byte[] buffer = memStream.ToArray();

                str = Convert.ToBase64String(buffer);

                memStream.Flush();

            }

            return str;

        }

        // 反序列化    
        public object DeserializeObject(string str)

        {

            IFormatter iFormatter = new BinaryFormatter();

            // Input that isn't valid Base64 throws FormatException before any deserialization
            // starts.
            byte[] buffer = Convert.FromBase64String(str);

            object obj = null;

            using (Stream stream = new MemoryStream(buffer, 0, buffer.Length))
            {

                obj = iFormatter.Deserialize(stream);

            }

            return obj;

        }  

    }
}
