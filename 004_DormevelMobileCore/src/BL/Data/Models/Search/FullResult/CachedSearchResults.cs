/*
 * Groups cached package itineraries with their posting time, time-to-live and cache signature.
 */
using System;
using System.Collections.Generic;

namespace Dormevel.Mobile.Core.BL.Data.Models.Search.FullResult
{
	public class CachedSearchResults
	{
		public List<PackageItineraryViewModel> Itineraries;
		public DateTime DatePosted;
		public TimeSpan Ttl;
		public string CacheSignature;
	}
}
