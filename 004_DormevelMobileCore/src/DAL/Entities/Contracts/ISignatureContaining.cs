/*
 * Exposes a settable string Signature for entities that carry one.
 */
namespace Dormevel.Mobile.Core.DAL.Entities.Contracts
{
    public interface ISignatureContaining
    {
        string Signature { get; set; }
    }
}
