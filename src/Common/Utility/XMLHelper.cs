/*
 * Writes an object to an XML file and reads one back with XmlSerializer, building a new serializer
 * on each call.
 */
using System;
using System.IO;
using System.Xml.Serialization;

namespace Common.Utility
{
    public static class XmlHelper
    {
        /// <summary>
        /// extraTypes names the derived types the serializer must know to handle members declared
        /// as a base type; without them such objects make serialization fail.
        /// </summary>
        public static void ObjectToXml<T>(T obj, string fileName, Type[] extraTypes = null) where T : class
        {
            XmlSerializer serializer;
            if (extraTypes == null)
            {
                serializer = new XmlSerializer(typeof(T));
            }
            else
            {
                serializer = new XmlSerializer(typeof(T), extraTypes);
            }

            // An existing file with this name is overwritten.
            using (StreamWriter writer = new StreamWriter(fileName))
            {
                serializer.Serialize(writer, obj);
            }
        }

        public static T XmlToObject<T>(string fileName, Type[] extraTypes = null) where T : class
        {
            XmlSerializer serializer;
            if (extraTypes == null)
            {
                serializer = new XmlSerializer(typeof(T));
            }
            else
            {
                serializer = new XmlSerializer(typeof(T), extraTypes);
            }

            using (StreamReader reader = new StreamReader(fileName))
            {
                // A missing file or malformed XML raises an exception to the caller instead of
                // returning null.
                return serializer.Deserialize(reader) as T;
            }
        }
    }
}
