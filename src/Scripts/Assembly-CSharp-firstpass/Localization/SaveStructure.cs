/*
 * Uses the ISerializable pattern for saved items. The outer GetObjectData adds no values.
 * GameItems writes its ID, Name and posx/posy/posz under fixed keys and reads them back in its
 * serialization constructor.
 */
using System;
using System.Runtime.Serialization;

[Serializable]
public class SaveStructure : ISerializable
{
	public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
	{
	}

	[Serializable]
	public class GameItems : ISerializable
	{
		public GameItems()
		{
			this.ID = string.Empty;
			this.Name = string.Empty;
			this.posx = 0f;
			this.posy = 0f;
			this.posz = 0f;
		}

		/// <summary>
		/// The formatter calls this on deserialization. The keys and types must match
		/// GetObjectData, because GetValue throws on a missing key.
		/// </summary>
		public GameItems(SerializationInfo info, StreamingContext ctxt)
		{
			this.ID = (string)info.GetValue("ID", typeof(string));
			this.Name = (string)info.GetValue("Name", typeof(string));
			this.posx = (float)info.GetValue("posx", typeof(float));
			this.posy = (float)info.GetValue("posy", typeof(float));
			this.posz = (float)info.GetValue("posz", typeof(float));
		}

		public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
		{
			info.AddValue("ID", this.ID);
			info.AddValue("Name", this.Name);
			info.AddValue("posx", this.posx);
			info.AddValue("posy", this.posy);
			info.AddValue("posz", this.posz);
		}

		public string ID;

		public string Name;

		public float posx;

		public float posy;

		public float posz;
	}
}
