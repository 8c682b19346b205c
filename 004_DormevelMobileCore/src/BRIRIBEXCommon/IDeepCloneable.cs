/*
 * Declares copying into T, plus an overload whose flags choose deep copying and clonePKs.
 */
namespace Dormevel.Mobile.Core.BRIRIBEXCommon
{
    public interface IDeepCloneable<T>
    {
        T Clone();
        T Clone(bool deep, bool clonePKs);
    }
}
