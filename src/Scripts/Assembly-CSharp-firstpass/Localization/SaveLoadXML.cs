/*
 * Offers Save and Load buttons through OnGUI that snapshot every GameObject in the scene to an XML
 * file and read it back. Save builds one SaveStructure.GameItems per object with an ID, name and
 * position, and serializes the list to a UTF-8 string held in _data. CreateXML then writes that
 * string to SaveData.xml under the data folder. Load reads the file and deserializes it into
 * _GameItems, which is the only place loaded data ends up.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;

public class SaveLoadXML : MonoBehaviour
{
	private void Awake()
	{
		this._GameItems = new List<SaveStructure.GameItems>();
	}

	private void Start()
	{
		// Screen rectangles in pixels: Save button at y 80, Load at 100, and the two message
		// labels below them at 120 and 140.
		this._Save = new Rect(10f, 80f, 100f, 20f);
		this._Load = new Rect(10f, 100f, 100f, 20f);
		this._SaveMSG = new Rect(10f, 120f, 400f, 40f);
		this._LoadMSG = new Rect(10f, 140f, 400f, 40f);
		this._FileLocation = Application.dataPath + "/";
		this._FileName = "SaveData.xml";
	}

	private void Update()
	{
	}

	private void OnGUI()
	{
		// GUI.Button is true only in the OnGUI pass where the click happens, so each branch runs
		// once per click; exceptions are logged rather than thrown out of OnGUI.
		if (GUI.Button(this._Load, "Load") && !this.isLoading)
		{
			try
			{
				this.isLoading = true;
				GUI.Label(this._LoadMSG, "Loading from: " + this._FileLocation);
				this.LoadXML();
				Debug.Log("Data loaded");
			}
			catch (Exception exception)
			{
				Debug.LogError(exception);
			}
			finally
			{
				this.isLoading = false;
			}
		}
		if (GUI.Button(this._Save, "Save") && !this.isSaving)
		{
			try
			{
				this.isSaving = true;
				GUI.Label(this._SaveMSG, "Saving to: " + this._FileLocation);
				// Collects every active GameObject, including this one and all children, each
				// saved as a separate item.
				this.bodies = (UnityEngine.Object.FindObjectsOfType(typeof(GameObject)) as GameObject[]);
				this._GameItems = new List<SaveStructure.GameItems>();
				foreach (GameObject body in this.bodies)
				{
					SaveStructure.GameItems gameItems = new SaveStructure.GameItems();
					// Appending the instance ID keeps same-named objects apart: a Rock with ID
					// -1234 becomes Rock_-1234.
					gameItems.ID = body.name + "_" + body.GetInstanceID();
					gameItems.Name = body.name;
					gameItems.posx = body.transform.position.x;
					gameItems.posy = body.transform.position.y;
					gameItems.posz = body.transform.position.z;
					this._GameItems.Add(gameItems);
				}
				// _data must be set before CreateXML, which writes whatever it holds.
				this._data = this.SerializeObject(this._GameItems);
				this.CreateXML();
				Debug.Log("Data Saved");
			}
			catch (Exception exception)
			{
				Debug.LogError(exception);
			}
			finally
			{
				this.isSaving = false;
			}
		}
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

	/// <summary>
	/// Writes the object through an XmlTextWriter into memory as UTF-8 bytes, then decodes them
	/// back into a string. The serializer type is fixed to the GameItems list.
	/// </summary>
	private string SerializeObject(object pObject)
	{
		string result = null;
		MemoryStream memoryStream = new MemoryStream();
		XmlSerializer xmlSerializer = new XmlSerializer(typeof(List<SaveStructure.GameItems>));
		XmlTextWriter xmlTextWriter = new XmlTextWriter(memoryStream, Encoding.UTF8);
		xmlSerializer.Serialize(xmlTextWriter, pObject);
		memoryStream = (MemoryStream)xmlTextWriter.BaseStream;
		result = this.UTF8ByteArrayToString(memoryStream.ToArray());
		return result;
	}

	private object DeserializeObject(string pXmlizedString)
	{
		XmlSerializer xmlSerializer = new XmlSerializer(typeof(List<SaveStructure.GameItems>));
		MemoryStream stream = new MemoryStream(this.StringToUTF8ByteArray(pXmlizedString));
		XmlTextReader xmlTextReader = new XmlTextReader(stream);
		// With no resolver the reader does not fetch external DTDs or entities named in the file.
		xmlTextReader.XmlResolver = null;
		xmlTextReader.WhitespaceHandling = WhitespaceHandling.Significant;
		xmlTextReader.Normalization = true;
		return xmlSerializer.Deserialize(xmlTextReader);
	}

	private void CreateXML()
	{
		// An existing file is deleted and recreated, so each save replaces the previous one
		// entirely.
		FileInfo fileInfo = new FileInfo(this._FileLocation + "/" + this._FileName);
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
		streamWriter.Write(this._data);
		streamWriter.Close();
		Debug.Log("File written.");
	}

	private void LoadXML()
	{
		// A missing file is only logged; _GameItems then keeps its earlier contents.
		if (File.Exists(this._FileLocation + "/" + this._FileName))
		{
			StreamReader streamReader = File.OpenText(this._FileLocation + "/" + this._FileName);
			string pXmlizedString = streamReader.ReadToEnd();
			streamReader.Close();
			this._GameItems = (List<SaveStructure.GameItems>)this.DeserializeObject(pXmlizedString);
			Debug.Log("File Read with item count: " + this._GameItems.Count);
		}
		else
		{
			Debug.Log("Files does not exist: " + this._FileLocation + "/" + this._FileName);
		}
	}

	private string _data = string.Empty;

	private Rect _Save;

	private Rect _Load;

	private Rect _SaveMSG;

	private Rect _LoadMSG;

	private bool _ShouldSave;

	private bool _ShouldLoad;

	private bool _SwitchSave;

	private bool _SwitchLoad;

	private string _FileLocation;

	private string _FileName;

	private List<SaveStructure.GameItems> _GameItems;

	private GameObject[] bodies;

	private bool isSaving;

	private bool isLoading;
}
