/*
 * Reads and writes a LanguageDataPool as an XML file at a folder and file name given once to the
 * constructor, joined with a slash. CreateXML serializes an object to a UTF-8 string and
 * overwrites the file. LoadXML reads the file back into a pool, or returns null when the file is
 * absent.
 */
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

public class XMLSerializer
{
	public XMLSerializer(string fileLocation, string fileName)
	{
		this.fileLocation = fileLocation;
		this.fileName = fileName;
	}

	private string UTF8ByteArrayToString(byte[] characters)
	{
		UTF8Encoding utf8Encoding = new UTF8Encoding();
		return utf8Encoding.GetString(characters);
	}

	private byte[] StringToUTF8ByteArray(string pXmlString)
	{
		UTF8Encoding utf8Encoding = new UTF8Encoding();
		return utf8Encoding.GetBytes(pXmlString);
	}

	private string SerializeObject(object pObject)
	{
		string result = null;
		MemoryStream memoryStream = new MemoryStream();
		// The serializer type is LanguageDataPool, so Serialize throws if CreateXML is given an
		// object of another type.
		XmlSerializer xmlSerializer = new XmlSerializer(typeof(LanguageDataPool));
		XmlTextWriter xmlTextWriter = new XmlTextWriter(memoryStream, Encoding.UTF8);
		xmlSerializer.Serialize(xmlTextWriter, pObject);
		memoryStream = (MemoryStream)xmlTextWriter.BaseStream;
		result = this.UTF8ByteArrayToString(memoryStream.ToArray());
		return result;
	}

	private object DeserializeObject(string pXmlizedString)
	{
		XmlSerializer xmlSerializer = new XmlSerializer(typeof(LanguageDataPool));
		MemoryStream stream = new MemoryStream(this.StringToUTF8ByteArray(pXmlizedString));
		XmlTextReader xmlTextReader = new XmlTextReader(stream);
		// Disabling the resolver stops the reader fetching external DTDs or entities; only
		// significant whitespace is reported.
		xmlTextReader.XmlResolver = null;
		xmlTextReader.WhitespaceHandling = WhitespaceHandling.Significant;
		xmlTextReader.Normalization = true;
		return xmlSerializer.Deserialize(xmlTextReader);
	}

	public void CreateXML(object data)
	{
		string xml = this.SerializeObject(data);
		FileInfo fileInfo = new FileInfo(this.fileLocation + "/" + this.fileName);
		StreamWriter streamWriter;
		if (!fileInfo.Exists)
		{
			streamWriter = fileInfo.CreateText();
		}
		else
		{
			fileInfo.Delete();
			streamWriter = fileInfo.CreateText();
		}
		streamWriter.Write(xml);
		streamWriter.Close();
	}

	public LanguageDataPool LoadXML()
	{
		// Null for a missing file lets the caller choose a fallback; a malformed file throws from
		// Deserialize instead.
		if (File.Exists(this.fileLocation + "/" + this.fileName))
		{
			StreamReader streamReader = File.OpenText(this.fileLocation + "/" + this.fileName);
			string pXmlizedString = streamReader.ReadToEnd();
			streamReader.Close();
			return (LanguageDataPool)this.DeserializeObject(pXmlizedString);
		}
		return null;
	}

	private string fileLocation;

	private string fileName;
}
