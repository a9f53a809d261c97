/*
 * Saves every other MonoBehaviour on its object to XML by reflection and reads it back. Awake
 * snapshots each component's fields into defaults. Load reads the slot's file when it exists and
 * otherwise restores that snapshot, so a profile without data starts from the scene's values. Save
 * writes one file per component and records the profile, and OnDestroy saves that profile again to
 * slot 0 while it is still listed. The static WriteComponent and ReadComponent use the same format
 * for the SaveGameManager.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Xml;
using UnityEngine;

// Keeps the data of the other components on its GameObject (their fields of plain kinds, private ones too)
// in the profile's folder, one file "<Type>-<slot>[-<name>].xml" per component.
// Its static methods write and read such fields for the SaveGameManager too.
public class GameDataSaver : MonoBehaviour
{
	/// <summary>
	/// ALL_FIELDS, which includes private fields, selects the components' fields, while
	/// PUBLIC_FIELDS selects the members of structs.
	/// </summary>
	public const BindingFlags ALL_FIELDS = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
	public const BindingFlags PUBLIC_FIELDS = BindingFlags.Instance | BindingFlags.Public;
	
	// the components' values when the object was made: what a profile without saved data gets
	private Dictionary<MonoBehaviour, XmlElement> defaults = new Dictionary<MonoBehaviour, XmlElement>();
	private string loadedProfile;
	
	public string LoadedProfile {
		get { return loadedProfile; }
	}
	
	void Awake()
	{
		foreach (MonoBehaviour component in GetSavedComponents()) {
			// The element is never attached to its document, but it can still be read back by
			// ReadComponent.
			defaults[component] = WriteComponent(new XmlDocument(), component, ALL_FIELDS);
		}
	}
	
	// the profile's data is kept when its scene is left (e.g. a chapter replayed on the map)
	void OnDestroy()
	{
		// The profile must still be in SaveGameMaster's list, so a profile no longer listed is not
		// written again.
		if (loadedProfile != null && Array.IndexOf(SaveGameMaster.GetProfiles(), loadedProfile) >= 0)
			Save(loadedProfile, 0, string.Empty);
	}
	
	public void Save(string profile, int slot, string name)
	{
		// Creating the folder does nothing when it already exists.
		Directory.CreateDirectory(SaveGameMaster.GetProfileFolder(profile));
		foreach (MonoBehaviour component in GetSavedComponents()) {
			XmlDocument doc = new XmlDocument();
			doc.AppendChild(WriteComponent(doc, component, ALL_FIELDS));
			doc.Save(GetPath(profile, slot, name, component));
		}
		loadedProfile = profile;
	}
	
	public void Load(string profile, int slot, string name)
	{
		foreach (MonoBehaviour component in GetSavedComponents()) {
			string path = GetPath(profile, slot, name, component);
			if (File.Exists(path)) {
				XmlDocument doc = new XmlDocument();
				doc.Load(path);
				ReadComponent(doc.DocumentElement, component, ALL_FIELDS);
			} else if (defaults.ContainsKey(component)) {
				ReadComponent(defaults[component], component, ALL_FIELDS);
			}
		}
		loadedProfile = profile;
	}
	
	private List<MonoBehaviour> GetSavedComponents()
	{
		List<MonoBehaviour> components = new List<MonoBehaviour>();
		foreach (MonoBehaviour component in GetComponents<MonoBehaviour>()) {
			if (component != this)
				components.Add(component);
		}
		return components;
	}
	
	private static string GetPath(string profile, int slot, string name, Component component)
	{
		// For SaveDataContainer in slot 0, an empty name gives "SaveDataContainer-0.xml" and the
		// name "auto" gives "SaveDataContainer-0-auto.xml".
		string file = component.GetType().Name + "-" + slot + (string.IsNullOrEmpty(name) ? "" : "-" + name) + ".xml";
		return Path.Combine(SaveGameMaster.GetProfileFolder(profile), file);
	}
	
	// <component type="T"><field name="f">value</field>...</component>, for the fields declared by the game's own classes
	public static XmlElement WriteComponent(XmlDocument doc, Component component, BindingFlags flags)
	{
		XmlElement element = doc.CreateElement("component");
		element.SetAttribute("type", component.GetType().Name);
		WriteFields(doc, element, component, GetSavedFields(component.GetType(), flags));
		return element;
	}
	
	public static void ReadComponent(XmlElement element, Component component, BindingFlags flags)
	{
		ReadFields(element, component, GetSavedFields(component.GetType(), flags));
	}
	
	private static List<FieldInfo> GetSavedFields(Type type, BindingFlags flags)
	{
		List<FieldInfo> fields = new List<FieldInfo>();
		foreach (FieldInfo field in type.GetFields(flags)) {
			// Fields from outside the game's assembly (Unity's own) are skipped, as are readonly
			// and const fields because they cannot be set, and any field whose type is not plain.
			if (field.DeclaringType.Assembly == typeof(GameDataSaver).Assembly && !field.IsInitOnly && !field.IsLiteral && IsPlain(field.FieldType))
				fields.Add(field);
		}
		return fields;
	}
	
	// value types, strings, enums, structs of those (Vector3, Color) and arrays of them
	private static bool IsPlain(Type type)
	{
		// Arrays count only with one dimension and plain elements: int[] is plain, while int[,]
		// and GameObject[] are not.
		if (type.IsArray)
			return type.GetArrayRank() == 1 && IsPlain(type.GetElementType());
		if (!IsStruct(type))
			return type.IsPrimitive || type.IsEnum || type == typeof(string);
		// A struct is plain only when it has public fields and all of them are plain: Vector3's
		// float x, y and z qualify, and a struct without public fields does not.
		FieldInfo[] fields = type.GetFields(PUBLIC_FIELDS);
		return fields.Length > 0 && Array.TrueForAll(fields, field => IsPlain(field.FieldType));
	}
	
	private static bool IsStruct(Type type)
	{
		return type.IsValueType && !type.IsPrimitive && !type.IsEnum;
	}
	
	private static void WriteFields(XmlDocument doc, XmlElement element, object target, IEnumerable<FieldInfo> fields)
	{
		foreach (FieldInfo field in fields) {
			XmlElement value = WriteValue(doc, "field", field.FieldType, field.GetValue(target));
			value.SetAttribute("name", field.Name);
			element.AppendChild(value);
		}
	}
	
	private static void ReadFields(XmlElement element, object target, IEnumerable<FieldInfo> fields)
	{
		foreach (FieldInfo field in fields) {
			// A field with no element in the file keeps its current value, so older files still
			// load.
			XmlElement value = (XmlElement) element.SelectSingleNode("field[@name='" + field.Name + "']");
			if (value != null)
				field.SetValue(target, ReadValue(value, field.FieldType));
		}
	}
	
	private static XmlElement WriteValue(XmlDocument doc, string tag, Type type, object value)
	{
		XmlElement element = doc.CreateElement(tag);
		if (value == null) {
			// Null strings and arrays are marked by the null attribute and come back as null.
			element.SetAttribute("null", "true");
		} else if (type.IsArray) {
			foreach (object item in (Array) value) {
				element.AppendChild(WriteValue(doc, "item", type.GetElementType(), item));
			}
		} else if (IsStruct(type)) {
			WriteFields(doc, element, value, type.GetFields(PUBLIC_FIELDS));
		} else {
			// The invariant culture writes 0.5 as "0.5" whatever the machine's locale, and enums
			// are written by name.
			element.InnerText = Convert.ToString(value, CultureInfo.InvariantCulture);
		}
		return element;
	}
	
	private static object ReadValue(XmlElement element, Type type)
	{
		if (element.HasAttribute("null"))
			return null;
		if (type.IsArray) {
			XmlNodeList items = element.SelectNodes("item");
			// The array's length is the number of item elements read.
			Array array = Array.CreateInstance(type.GetElementType(), items.Count);
			for (int i = 0; i < items.Count; i++) {
				array.SetValue(ReadValue((XmlElement) items[i], type.GetElementType()), i);
			}
			return array;
		}
		if (IsStruct(type)) {
			// The struct starts zeroed and is filled on its boxed copy, which is returned, so
			// fields missing from the file stay zero.
			object value = Activator.CreateInstance(type);
			ReadFields(element, value, type.GetFields(PUBLIC_FIELDS));
			return value;
		}
		if (type.IsEnum)
			return Enum.Parse(type, element.InnerText);
		return Convert.ChangeType(element.InnerText, type, CultureInfo.InvariantCulture);
	}
}
