using System.IO;
using System.Xml.Serialization;

/// <summary>
/// Reads and writes one XML database file with XmlSerializer; every container of the loaders goes
/// through here.
/// </summary>
public static class XMLDatabaseFile
{
    /// <summary>
    /// Returns null when the file is missing or cannot be read as a T.
    /// </summary>
    public static T Load<T>(string path) where T : class
    {
        try
        {
            XmlSerializer serializer = new XmlSerializer(typeof(T));
            using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read))
            {
                return serializer.Deserialize(stream) as T;
            }
        }
        catch (System.Exception)
        {
            return null;
        }
    }

    public static void Save<T>(T container, string path)
    {
        XmlSerializer serializer = new XmlSerializer(typeof(T));
        // Empty namespaces keep the xsi/xsd declarations out of the root element.
        XmlSerializerNamespaces namespaces = new XmlSerializerNamespaces();
        namespaces.Add(string.Empty, string.Empty);
        using (FileStream stream = new FileStream(path, FileMode.Create))
        {
            serializer.Serialize(stream, container, namespaces);
        }
    }
}
