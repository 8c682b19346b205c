/*
 * Implements IConfigRegistry without declaring any members of its own.
 */
using Dormevel.Mobile.Core.BL.ABTesting.Contracts;

namespace Dormevel.Mobile.Core.BL.ABTesting
{
    public sealed class ConfigRegistry : IConfigRegistry
    {
    }
}
