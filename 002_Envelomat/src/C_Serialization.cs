/*
 * Converts objects to and from XML strings with two serializers: XmlSerializer for Serialize and
 * Deserialize, and DataContractSerializer for the Net methods. Each call builds a new serializer
 * from the object's runtime type or from the type it is given. The one-argument deserializers use
 * DataSet as that type. Null input gives null instead of an exception.
 */
using System;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.Data;

public class C_Serialization
{
    public static string Serialize(object obj)
    {
        System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(obj.GetType());
        StringWriter writer = new StringWriter();
        XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
        serializer.Serialize(writer, obj);
        string xml = writer.ToString();
        writer.Close();
        return xml;
    }

    /// <summary>
    /// Uses DataSet as the target type, so the XML must describe a DataSet.
    /// </summary>
    public static object Deserialize(string data)
    {
        return Deserialize(data, typeof(DataSet));
    }

    public static object Deserialize(string data, Type objectType)
    {
        object result = null;
        if (data != null)
        {
            StringReader reader = new StringReader(data);
            System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(objectType);
            result = serializer.Deserialize(reader);
            reader.Close();
        }
        return result;
    }

    /// <summary>
    /// Null input returns null, but malformed XML still throws from the serializer.
    /// </summary>
    public static DataSet DeserialiseDataSet(string data)
    {
        return Deserialize(data) as DataSet;
    }

    public static string SerializeNet(object obj)
    {
        MemoryStream memoryStream = new MemoryStream();
        DataContractSerializer serializer = new DataContractSerializer(obj.GetType());
        serializer.WriteObject(memoryStream, obj);
        // The bytes are decoded as UTF-8, the encoding WriteObject uses on a stream by default.
        string result = Encoding.UTF8.GetString(memoryStream.ToArray());
        memoryStream.Close();
        return result;  
    }
    public static object DeserializeNet(string data)
    {
        return DeserializeNet(data, typeof(DataSet));
    }

    public static object DeserializeNet(string data, Type objectType)
    {
        object result = null;
        if (data != null)
        {
            StringReader reader = new StringReader(data);
            DataContractSerializer serializer = new DataContractSerializer(objectType);
            // ReadObject takes a stream or an XmlReader, not a TextReader, so the reader is
            // wrapped.
            result = serializer.ReadObject(System.Xml.XmlReader.Create(reader));
            reader.Close();
        }
        return result;
    }

}
