/*
 * Describes the outcome of a pick: file name, extension, content stream and a success flag.
 */
using System.IO;

namespace Dormevel.Mobile.Core.AL.Device.Contracts
{
    public interface IAttachmentPickerResult
    {
        string FileName { get; }

        Stream Stream { get; }

        string Extension { get; }

        bool Success { get; }
    }
}
