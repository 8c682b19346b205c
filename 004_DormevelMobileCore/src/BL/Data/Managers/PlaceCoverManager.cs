/*
 * Looks up the stored cover image for a place by its location name in a local repository, matching
 * without regard to case, and returns the raw bytes or null.
 */
using System;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.DAL.Entities;
using Dormevel.Mobile.Core.DAL.Repositories.Contracts;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;

namespace Dormevel.Mobile.Core.BL.Data.Managers
{
    public sealed class PlaceCoverManager : IPlaceCoverManager
    {
        #region Fields

        private const string Caller = nameof(PlaceCoverManager);

        private readonly IRepository<PlaceCoverEntity> _placeCoverRepository;
        private readonly ILogger _logger;

        #endregion

        #region Constructors

        public PlaceCoverManager(IRepository<PlaceCoverEntity> placeCoverRepository, ILogger logger)
        {
            _placeCoverRepository = placeCoverRepository;
            _logger = logger;
        }

        #endregion

        #region Methods - Public

        public byte[] GetCover(string location)
        {
            // Any failure is logged together with the location and turned into null, so callers
            // cannot tell an error from a missing cover.
            try
            {
                // A null or empty location returns null without querying the repository.
                if (string.IsNullOrEmpty(location))
                {
                    return null;
                }

                var cover = _placeCoverRepository.FirstOrDefault(m =>
                    string.Equals(m.Location, location, StringComparison.OrdinalIgnoreCase));

                return cover?.Cover;
            }
            catch (Exception ex)
            {
                _logger.Error($"{nameof(PlaceCoverManager)}.Get({location})", ex.Message, ex);
                return null;
            }
        }

        #endregion
    }
}
