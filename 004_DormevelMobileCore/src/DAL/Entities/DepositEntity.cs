using Dormevel.Mobile.Core.DAL.Entities.Common;

namespace Dormevel.Mobile.Core.DAL.Entities
{
    /// <summary>
    /// A stored file. BinaryData is used when the file is not text.
    /// </summary>
    [UserlessEntity]
    public sealed class DepositEntity : BaseEntity
    {
        /// <summary>
        /// The label of deposit file
        /// </summary>
        public string Label { get; set; }

        /// <summary>
        /// The data of deposit file
        /// </summary>
        public string Data { get; set; }

        /// <summary>
        /// For platform not natively supported files
        /// </summary>
        public byte[] BinaryData { get; set; }
    }
}
