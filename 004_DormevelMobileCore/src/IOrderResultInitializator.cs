/*
 * Settable dependencies for building order results: the result and parameter factories, a shared
 * trip manager, and a place cover image as bytes together with its metro id.
 */
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;

namespace Dormevel.Mobile.Core
{
    public interface IOrderResultInitializator
    {
        IMethodResultFactory ResultFactory { get; set; }

        ISharedTripManager SharedTripManager { get; set; }

        IParametersFactory ParametersFactory { get; set; }

        string PlacecoverMetroId { get; set; }

        byte[] PlaceCover { get; set; }
    }
}
