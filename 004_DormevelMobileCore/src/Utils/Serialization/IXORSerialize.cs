using System.Xml;

namespace Dormevel.Mobile.Core.Utils.Serialization
{
	/// <summary>
	/// XML serialization contract of SerializationUtility: output true writes the object into the
	/// node, false reads it from the node.
	/// </summary>
	public interface IXORSerialize
	{
		void Serialize(XmlNode nd, bool output);
	}

	/// <summary>
	/// Serialization that also takes options.
	/// </summary>
	public interface IXORSerializeEx : IXORSerialize
	{
		void Serialize(XmlNode nd, bool output, IXORSerializationOptions options);
	}

	/// <summary>
	/// Marker for options handed through serialization.
	/// </summary>
	public interface IXORSerializationOptions
	{
	}
}
