/*
 * Exposes database file and folder locations that are stored as named values in an XML settings
 * file. ClsXmlSettings forwards each get and set to XmlDbInfo, which reads and writes each key
 * through one shared XML_Property_Base object. The file-name properties join a stored folder and
 * name with the system directory separator.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

using ClasslLibrary;

namespace PrjDoc.DBIni
{
  public static class ClsXmlSettings
  {
    public static string xmlDBName
    {
        get { return XmlDbInfo.xmlDBName; }
      set {XmlDbInfo.xmlDBName = value;}
    }

    public static string xmlDBPath
    {
      get { return XmlDbInfo.xmlDBPath; }
      set { XmlDbInfo.xmlDBPath = value; }
    }

    public static string xmlKihonDBName
    {
      get { return XmlDbInfo.xmlKihonDBName; }
      set { XmlDbInfo.xmlKihonDBName = value; }
    }

    public static string xmlKihonDBPath
    {
      get { return XmlDbInfo.xmlKihonDBPath; }
      set { XmlDbInfo.xmlKihonDBPath = value; }
    }

    public static string DBFileName
    {
      get
      {
        string xmlDbName = XmlDbInfo.xmlDBName;
        // Only a missing name gives null here. A missing folder still yields a path, because
        // concatenating null adds nothing: folder null with name "a.db" gives "\a.db" (the separator of the system).
        if (xmlDbName != null)
        {
          return xmlDBPath + System.IO.Path.DirectorySeparatorChar + xmlDbName;
        }
        return null;
      }
    }

    public static string DBFolderName
    {
      // Returns the stored folder as is, so it is null when none has been saved.
      get { return xmlDBPath; }
    }

    public static string KihonDBFileName
    {
      get
      {
        string xmlKihonDBPath = XmlDbInfo.xmlKihonDBPath;
        string xmlKihonDBName = XmlDbInfo.xmlKihonDBName;
        // Unlike DBFileName, the folder decides the null result here, and a missing name falls
        // back to a fixed default name.
        if (xmlKihonDBPath != null)
        {
          return xmlKihonDBPath + System.IO.Path.DirectorySeparatorChar + (xmlKihonDBName ?? "\\Kihon.db");
        }
        return null;
      }
    }

    public static string KihonDBFolderName
    {
      get { return xmlKihonDBPath; }
    }
  }

  internal static class XmlDbInfo
  {
    public static string xmlDBPath
    {
      // Each key string matches its property name, and SetValue takes the value before the key.
      get { return XML_Property.GetValue("xmlDBPath"); }
      set { XML_Property.SetValue(value, "xmlDBPath"); }
    }

    public static string xmlDBName
    {
      get { return XML_Property.GetValue("xmlDBName"); }
      set { XML_Property.SetValue(value, "xmlDBName"); }
    }

    public static string xmlKihonDBName
    {
      get { return XML_Property.GetValue("xmlKihonDBName"); }
      set { XML_Property.SetValue(value, "xmlKihonDBName"); }
    }

    public static string xmlKihonDBPath
    {
      get { return XML_Property.GetValue("xmlKihonDBPath"); }
      set { XML_Property.SetValue(value, "xmlKihonDBPath"); }
    }

    /// <summary>
    /// The static initializer runs once, on first use of XmlDbInfo, so ClsIni.ConfigPath is read at
    /// that moment and every property shares the root element "ClsXmlSettings".
    /// </summary>
    private static readonly XML_Property_Base XML_Property = new XML_Property_Base("PrjDoc")
    {
      XmlFileName = ClsIni.ConfigPath,
      RootName = "ClsXmlSettings"
    };
  }
}
