/*
 * Keeps string settings as child elements of one root element in an XML file. The file sits in the
 * common application data folder, in a subfolder named by ProjectName. GetValue and SetValue use
 * the caller's member name as the element name, so a property that calls them reads and writes an
 * element named after itself. ProjectName is static: constructing any instance changes the path
 * for every instance.
 */
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Xml.Linq;

namespace ClasslLibrary
{
	public class XML_Property_Base
	{
		public static string ProjectName { get; set; } = "PrjDoc";
		public static string AppDataPath => System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData) + "\\" + ProjectName;

		public string XmlFileName { get; set; } = "文書_Setting.xml";
		public string RootName { get; set; } = "Settings";

		public XML_Property_Base(string ProjectName) => XML_Property_Base.ProjectName = ProjectName;


		private string XmlFileFullPath => Path.Combine(AppDataPath, XmlFileName);

		public string GetValue([CallerMemberName] string propertyName = null)
		{
			try
			{
				if(File.Exists(XmlFileFullPath))
				{
					string Value = XDocument.Load(XmlFileFullPath)?.Root?.Element(propertyName)?.Value;
					// An empty or whitespace value returns null, the same as a missing file,
					// missing element or unreadable file.
					return string.IsNullOrWhiteSpace(Value) ? null : Value;
				}
				else { return null; }
			}
			catch { return null; }
		}

		public void SetValue(string Value, [CallerMemberName] string propertyName = null)
		{
			XDocument doc = null;

			if(File.Exists(XmlFileFullPath))
			{
				try
				{
					doc = XDocument.Load(XmlFileFullPath);
					// An existing element is overwritten in place. Otherwise a new one is appended
					// to the root.
					if(doc.Root.Elements().Any(x => x.Name.LocalName == propertyName))
					{
						doc.Root.Element(propertyName).Value = Value;
					}
					else
					{
						doc.Root.Add(new XElement(propertyName, Value));
					}
				}
				catch
				{
					// If the existing file cannot be loaded or changed, it is replaced by a fresh
					// document holding only this value, and its other settings are lost.
					doc = new XDocument(new XElement(RootName, new XElement(propertyName, Value)));
				}
			}
			else
			{
				doc = new XDocument(new XElement(RootName, new XElement(propertyName, Value)));
			}
			// Errors while writing the file propagate to the caller.
			try { doc.Save(XmlFileFullPath); }
			catch { throw; }
		}
	}
}
