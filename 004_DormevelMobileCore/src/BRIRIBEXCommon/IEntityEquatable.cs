/*
 * Extends IEquatable with a separate comparison by id and a comparison by value that can be deep
 * or shallow.
 */
using System;

namespace Dormevel.Mobile.Core.BRIRIBEXCommon
{
    public interface IEntityEquatable<T> : IEquatable<T>
    {
        bool EqualById(T other);

        bool EqualByVal(T other, bool deep);
    }
}
