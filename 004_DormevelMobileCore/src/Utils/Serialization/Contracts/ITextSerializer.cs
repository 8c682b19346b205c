/*
 * Declares serializing to a string and deserializing from a string, a stream, or a string with a
 * runtime Type.
 */
using System;
using System.IO;
using Dormevel.Mobile.Core.Utils.Serialization.Enums;

namespace Dormevel.Mobile.Core.Utils.Serialization.Contracts
{
	public interface ITextSerializer
	{
		TransferDataFormat Format { get; }
		string Serialize<T>(T obj);
		T Deserialize<T>(string data);
		T Deserialize<T>(Stream stream);
		object Deserialize(string data, Type type);
	}
}
