/*
 * Extends the text serializer contract with writing an object into a stream.
 */
using System.IO;

namespace Dormevel.Mobile.Core.Utils.Serialization.Contracts
{
	public interface IJsonSerializer : ITextSerializer
	{
		void Serialize<T>(T obj, Stream stream);
	}
}
