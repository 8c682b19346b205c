using System;
using Dormevel.Mobile.Core.DAL.Entities.Contracts;

namespace Dormevel.Mobile.Core.DAL.Entities
{
    /// <summary>
    /// Caches the suggestions returned for one search term.
    /// </summary>
    public sealed class LocationSuggestionEntity:IEntity
    {
        public long Id{ get; set; }
        public string UserId { get; set; }
        public DateTime DatePostedUtc { get; set; }

		/// <summary>
		/// The input data
		/// </summary>
        public string Term { get; set; }

		/// <summary>
		/// The output data
		/// </summary>
        public string Suggestions { get; set; }
    }
}
