/*
 * Reads and writes objects as XML files through XmlSerializer, and pulls text or attribute values
 * out of an XML file by XPath. Each serialize and deserialize pair has a UTF-8 overload that
 * forwards to the encoding-aware version. Those versions turn any failure into a plain result,
 * false or default(T), instead of an exception. ReadNode lets load errors reach the caller but
 * swallows errors while reading nodes.
 */
using System;
using System.Collections.Generic;
using System.IO;
 using System.Text;
using System.Xml;
using System.Xml.Serialization;
namespace WpfTemplate.SoftBox_Core
{
    public static class ConfigXML
    {
        /// <summary>
        /// xml序列化(UTF-8编码)
        /// </summary>
        /// <typeparam name="T">序列化的对象类型</typeparam>
        /// <param name="FilePath">序列化文件路径</param>
        /// <param name="SerializeObj">需要序列化的对象</param>
        /// <returns>true成功 false失败</returns>
        public static bool Serialize<T>(string FilePath, T SerializeObj)
        {
            return Serialize<T>(FilePath, SerializeObj, Encoding.UTF8);
        }

        /// <summary>
        /// xml序列化
        /// </summary>
        /// <typeparam name="T">序列化的对象类型</typeparam>
        /// <param name="FilePath">序列化文件路径</param>
        /// <param name="SerializeObj">需要序列化的对象</param>
        /// <param name="FileEncoding">序列化文件编码</param>
        /// <returns>true成功 false失败</returns>
        public static bool Serialize<T>(string FilePath, T SerializeObj, Encoding FileEncoding)
        {
            // Any failure, from building the serializer for T to writing, is swallowed and
            // reported only as false. The file is opened with append set to false, so an existing
            // file is overwritten.
            try
            {
                XmlSerializer Serializer = new XmlSerializer(typeof(T));

                using (StreamWriter stw = new StreamWriter(FilePath, false, FileEncoding))
                {
                    Serializer.Serialize(stw, SerializeObj);
                }
                return true;
            }
            catch { }
            return false;
        }

        /// <summary>
        /// xml反序列化(UTF-8编码)
        /// </summary>
        /// <typeparam name="T">反序列化的对象类型</typeparam>
        /// <param name="FilePath">反序列化文件路径</param>
        /// <returns>对象</returns>
        public static T Deserialize<T>(string FilePath)
        {
            return Deserialize<T>(FilePath, Encoding.UTF8);
        }

        /// <summary>
        /// xml反序列化
        /// </summary>
        /// <typeparam name="T">反序列化的对象类型</typeparam>
        /// <param name="FilePath">反序列化文件路径</param>
        /// <param name="FileEncoding">反序列化文件编码</param>
        /// <returns>对象</returns>
        public static T Deserialize<T>(string FilePath, Encoding FileEncoding)
        {
            try
            {
                // A missing file, an unreadable file and XML that does not match T all end in
                // default(T), which is null for reference types, so callers cannot tell these
                // cases apart.
                if (File.Exists(FilePath))
                {
                    XmlSerializer Serializer = new XmlSerializer(typeof(T));

                    using (StreamReader reader = new StreamReader(FilePath, FileEncoding))
                    {
                        return (T)Serializer.Deserialize(reader);
                    }
                }
            }
            catch { }
            return default(T);
        }

        /// <summary>
        /// 读取指定节点数据
        /// </summary>
        /// <param name="filePath">xml文件路径</param>
        /// <param name="node">节点名称</param>
        /// <param name="isAttr">是否为属性</param>
        /// <param name="attribute">属性名</param>
        /// <returns>返回节点值</returns>
        //读取文件并指定节点查询
        public static List<string> ReadNode(string filePath, string node, bool isAttr, string attribute)
        {
            List<string> list = new List<string>();

            XmlDocument xml = new XmlDocument();
            // Clearing the resolver keeps Load from fetching external resources that the document
            // refers to, such as a DTD.
            xml.XmlResolver = null;
            // Load sits outside the try, so a missing or malformed file throws to the caller
            // rather than returning an empty list.
            xml.Load(filePath);
            try
            {
                XmlNodeList nodeNames = xml.SelectNodes(node);
                foreach (XmlNode node2 in nodeNames)
                {
                    // With isAttr set, a matched node that lacks the attribute throws inside the
                    // try, and the values gathered before it are returned; e.g. three matches
                    // where the second lacks it give a one-item list.
                    list.Add((isAttr == true) ? node2.Attributes[attribute].Value : node2.InnerText);
                }
            }
            catch (Exception)
            {
                return list;
            }
            return list;

        }

    }

}
