/*
 * Holds localized strings as key/value items, seeded with five built-in entries, and looks values
 * up by key. XML deserialization through XmlSerializer can replace the public items array with the
 * file's contents.
 */
using System;
using System.Runtime.Serialization;
using UnityEngine;

[Serializable]
public class LanguageDataPool : ISerializable
{
	/// <summary>
	/// Only the items array is public, so it is what XmlSerializer reads and writes; the private
	/// seed fields only supply its defaults.
	/// </summary>
	public LanguageDataPool()
	{
		this.items[0] = this.sounds;
		this.items[1] = this.music;
		this.items[2] = this.masterVolume;
		this.items[3] = this.fullscreen;
		this.items[4] = this.welcome;
	}

	public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
	{
	}

	public string GetLocalizedString(string key)
	{
		// Linear scan: the first item with an equal key wins, and null means the key is absent.
		foreach (LanguageDataPool.Item item in this.items)
		{
			if (item.key.Equals(key))
			{
				return item.value;
			}
		}
		return null;
	}

	private LanguageDataPool.Item sounds = new LanguageDataPool.Item("sounds", "Sounds");

	private LanguageDataPool.Item music = new LanguageDataPool.Item("music", "Music");

	private LanguageDataPool.Item masterVolume = new LanguageDataPool.Item("masterVolume", "Master Volume");

	private LanguageDataPool.Item fullscreen = new LanguageDataPool.Item("fullscreen", "Fullscreen1");

	private LanguageDataPool.Item welcome = new LanguageDataPool.Item("welcome", "Welcome to Dragon Story!");

	public LanguageDataPool.Item[] items = new LanguageDataPool.Item[5];

	[Serializable]
	public class Item : ISerializable
	{
		/// <summary>
		/// Parameterless constructor that XmlSerializer needs to create items while reading.
		/// </summary>
		public Item()
		{
		}

		public Item(string key, string value)
		{
			this.key = key;
			this.value = value;
		}

		public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
		{
		}

		public string key = "key";

		public string value = "value";
	}
}
