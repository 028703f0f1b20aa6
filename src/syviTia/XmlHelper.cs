/*
 * Wraps XmlSerializer to read objects from a file path or an XML string and to write them to a
 * file, each in a Type-argument and a generic form. Two more helpers return the text after a
 * marker. Every reader uses the settings from CreateSafeSettings. Read failures are logged with
 * Debug.LogException and rethrown, while write failures reach the caller unlogged.
 */
using UnityEngine;
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace syviTia
{
    public class XmlHelper
    {
        public XmlHelper()
        {
        }

        /// <summary>
        /// With no resolver, the reader fetches nothing referenced by URI; default settings also
        /// prohibit DTDs, so a document containing one throws.
        /// </summary>
        static XmlReaderSettings CreateSafeSettings()
        {
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.XmlResolver = null;
            return settings;
        }

        /// <summary>
        /// 從檔案反序列化
        /// </summary>
        public static System.Object DeserializeFile(string path, System.Type type)
        {
            System.Object res = null;

            try
            {

                // A missing or unreadable path makes the StreamReader constructor throw, which
                // lands in the catch below.
                StreamReader stream = new StreamReader(path);
                if (null != stream)
                {

                    XmlSerializer ser = new XmlSerializer(type);
                    if (null != ser)
                    {

                        // A document whose root doesn't match type makes Deserialize throw
                        // InvalidOperationException.
                        res = ser.Deserialize(XmlReader.Create(stream, CreateSafeSettings()));

                    }

                    stream.Close();

                }

            }
            catch (Exception ex)
            {

                Debug.LogException(ex);
                throw ex;

            }

            return res;
        }

        public static T DeserializeFile<T>(string path) where T : class
        {
            T res = null;

            try
            {

                StreamReader stream = new StreamReader(path);
                if (null != stream)
                {

                    XmlSerializer ser = new XmlSerializer(typeof(T));
                    if (null != ser)
                    {

                        // as T yields null instead of throwing if the result isn't a T.
                        res = ser.Deserialize(XmlReader.Create(stream, CreateSafeSettings())) as T;

                    }

                    stream.Close();

                }

            }
            catch (Exception ex)
            {

                Debug.LogException(ex);
                throw ex;

            }

            return res;
        }

        /// <summary>
        /// 反序列化
        /// </summary>
        public static System.Object Deserialize(string contents, System.Type type)
        {
            System.Object res = null;

            try
            {

                // Same steps as DeserializeFile, reading from the string instead of a file.
                StringReader stream = new StringReader(contents);
                if (null != stream)
                {

                    XmlSerializer ser = new XmlSerializer(type);
                    if (null != ser)
                    {

                        res = ser.Deserialize(XmlReader.Create(stream, CreateSafeSettings()));

                    }

                    stream.Close();

                }

            }
            catch (Exception ex)
            {

                Debug.LogException(ex);
                throw ex;

            }

            return res;
        }

        public static T Deserialize<T>(string contents) where T : class
        {
            T res = null;

            try
            {

                StringReader stream = new StringReader(contents);
                if (null != stream)
                {

                    XmlSerializer ser = new XmlSerializer(typeof(T));
                    if (null != ser)
                    {

                        res = ser.Deserialize(XmlReader.Create(stream, CreateSafeSettings())) as T;

                    }

                    stream.Close();

                }

            }
            catch (Exception ex)
            {

                Debug.LogException(ex);
                throw ex;

            }

            return res;
        }

        /// <summary>
        /// 序列化
        /// </summary>
        public static bool Serialize(string path, System.Object contents, System.Type type)
        {
            // A null or empty path returns false before any file is touched.
            if (null == path || string.Empty == path)
                return false;

            // Creates the file or truncates an existing one, so previous contents are lost even if
            // serialization then throws.
            StreamWriter stream = new StreamWriter(path);
            if (null == stream)
                return false;

            XmlSerializer ser = new XmlSerializer(type);
            if (null == ser)
            {

                stream.Close();

                return false;

            }

            // Exceptions here aren't caught, so they reach the caller instead of returning false.
            ser.Serialize(stream, contents);

            stream.Close();

            return true;
        }

        public static bool Serialize<T>(string path, T contents) where T : class
        {
            if (null == path || string.Empty == path)
                return false;

            StreamWriter stream = new StreamWriter(path);
            if (null == stream)
                return false;

            // The serializer is built for the static type T, not for the runtime type of contents.
            XmlSerializer ser = new XmlSerializer(typeof(T));
            if (null == ser)
            {

                stream.Close();

                return false;

            }

            ser.Serialize(stream, contents);

            stream.Close();

            return true;
        }

        /// <summary>
        /// 取得剪下的字串
        /// </summary>
        /// <param name="source">來源字串</param>
        /// <param name="dest">目的字串</param>
        /// <returns>目的字串後的所有字元，找不到返回原始來源字串</returns>
        public static string SubString(string source, string dest)
        {
            // Uses the last occurrence, compared with the current culture: source "a/b/c" with
            // dest "/" finds index 3 and returns "c".
            int index = source.LastIndexOf(dest);

            //找不到目的字串返回來源字串
            if (0 > index)
                return source;

            return source.Substring((index + dest.Length));
        }

        public static string SubStringFirst(string source, string dest)
        {
            // Uses the first occurrence instead: "a/b/c" with "/" returns "b/c"; no match returns
            // source unchanged.
            int index = source.IndexOf(dest);

            //找不到目的字串返回來源字串
            if (0 > index)
                return source;

            return source.Substring((index + dest.Length));
        }

    }
}
