/*
 * Names the data formats used by serializers and by REST post requests.
 */
namespace Dormevel.Mobile.Core.Utils.Serialization.Enums
{
	public enum TransferDataFormat
	{
		Json,
		Xml,
		ProtoBuf,
		Form,
		CustomBinary
	}
}
