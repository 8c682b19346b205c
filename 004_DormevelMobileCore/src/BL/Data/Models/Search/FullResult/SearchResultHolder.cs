/*
 * Holds one search's full result set in per-leg or package form, chosen by the A/B mode. It
 * derives the list shown to the user in stages: Itineraries is date-filtered into FilteredByDate,
 * that set is handed to the filters manager, and the manager's output becomes Filtered.
 * FilterByDate and ApplyFilters therefore need to run before the filtered getters can return data.
 * Per-leg itineraries share the current StepHolder and are re-initialised each time they are
 * handed out, while package itineraries are initialised once, when built or added. Itineraries can
 * also be added, removed and looked up case-insensitively by id or signature.
 */
using Core.BL.Data.Models.PricePredict.DTO;
using Dormevel.Mobile.Core.AL.ViewModels.Screens;
using Dormevel.Mobile.Core.BL.ABTesting.Enums;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.BL.Data.Managers.SearchResults;
using Dormevel.Mobile.Core.BL.SearchFlights.Contracts;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dormevel.Mobile.Core.BL.Data.Models.Search.FullResult
{
   public sealed class SearchResultHolder
   {
      private readonly FullResultModel _result;

      private readonly SearchResultsType _abMode;
      private readonly ISearchResultsFiltersManager _filterManager;

      /// <summary>
      /// The current step state starts in the Forward direction, is replaced in GetFilteredPerLeg,
      /// and is assigned to every per-leg itinerary when those itineraries are initialised.
      /// </summary>
      private StepHolder _stepHolder;

      /// <summary>
      /// This is kept so that itineraries added later get the same waiver reset as the initial
      /// ones.
      /// </summary>
      private readonly bool _resetWaiverApplicable;

      internal FullResultModel<PerLegItineraryViewModel> PerLeg { get; private set; }

      internal FullResultModel<PackageItineraryViewModel> Package { get; private set; }

      internal PricePredictionNativeApiResponse PricePrediction => _result.PricePrediction;

      internal bool ShowCovidRestrictionsBanner => _result.ShowCovidRestrictionsBanner;

      internal SearchResultHolder(FullResultModel result, SearchResultsType abMode, ISearchResultsFiltersManager filterManager, FlowType flowType)
      {
         this._result = result;
         this._abMode = abMode;
         this._filterManager = filterManager;

         this._stepHolder = new StepHolder { SelectionDirection = Direction.Forward };

         var banner = ConfidenceViewModel.GetConfidenceBanner<ConfidenceViewModel>(abMode);
         // Waivers are cleared when the confidence banner is hidden or when the flow is changing
         // dates.
         var setWaiversBenefitsToN = !banner.Visible || flowType == FlowType.ChangeDates;
         this._resetWaiverApplicable = setWaiversBenefitsToN;

         if (abMode == SearchResultsType.PerLeg)
         {
            // Only the property matching the mode is set and the other stays null, which is why
            // every member branches on _abMode.
            this.PerLeg = result as FullResultModel<PerLegItineraryViewModel>;
            if (setWaiversBenefitsToN)
               PerLeg.Itineraries.ForEach(ResetWaiverApplicable);
         }
         else
         {
            this.Package = result as FullResultModel<PackageItineraryViewModel>;
            if (setWaiversBenefitsToN)
               Package.Itineraries.ForEach(ResetWaiverApplicable);

            Package.Itineraries.ForEach(pck => pck.InitProperties());
         }

      }

      internal List<PerLegItineraryViewModel> GetFilteredPerLeg(StepHolder stepHolder)
      {
         // The direction is compared before _stepHolder is replaced. A change rebuilds the
         // manager's collection and re-filters; otherwise the existing Filtered list is reused.
         bool stepSelectionDirectionHasChanged = this._stepHolder.SelectionDirection != stepHolder.SelectionDirection;

         // Storing a copy means later changes to the caller's instance do not reach the
         // itineraries.
         this._stepHolder = new StepHolder(stepHolder);

         if (stepSelectionDirectionHasChanged)
         {
            this._filterManager.SetCollection(GetBaseFilteredByDate());
            this.ApplyFilters();
         }

         // The filtered itineraries are re-initialised with the new step holder before being
         // returned.
         this.InitPerlegItineraries(this.PerLeg.Filtered);

         return this.PerLeg.Filtered.ToList();
      }

      internal List<PackageItineraryViewModel> GetFilteredPackage()
      {
         // Filtered stays null in package mode until ApplyFilters has run.
         if (Package.Filtered == null)
            return null;
         return Package.Filtered.ToList();
      }

      internal void FilterByDate(SearchDates dates)
      {
         if (this._abMode == SearchResultsType.PerLeg)
         {
            PerLeg.FilteredByDate = ResultsFiltering.FilterByDates(PerLeg.Itineraries, dates);
         }
         else
         {
            Package.FilteredByDate = ResultsFiltering.FilterByDates(Package.Itineraries, dates);
         }

         // The manager receives the new date-filtered set before filtering, so its filter options
         // are built from it.
         this._filterManager.SetCollection(GetBaseFilteredByDate());
         this.ApplyFilters();
      }

      internal void ApplyFilters()
      {
         if (this._abMode == SearchResultsType.PerLeg)
         {
            // Per-leg items are initialised before filtering so the filters see properties
            // computed for the current step.
            InitPerlegItineraries(this.PerLeg.FilteredByDate);

            this.PerLeg.Filtered = this._filterManager.FilterCollection(this.PerLeg.FilteredByDate.ToArray()).Cast<PerLegItineraryViewModel>().ToList();

            return;
         }
         this.Package.Filtered = this._filterManager.FilterCollection(this.Package.FilteredByDate.ToArray()).Cast<PackageItineraryViewModel>().ToList();
      }

      internal BaseItineraryViewModel[] GetBaseFilteredByDate()
      {
         if (this._abMode == SearchResultsType.PerLeg)
         {
            InitPerlegItineraries(this.PerLeg.FilteredByDate);

            return this.PerLeg.FilteredByDate.ToArray();
         }
         return this.Package.FilteredByDate.ToArray();
      }

      internal BaseItineraryViewModel[] GetBaseItineraries()
      {
         if (this._abMode == SearchResultsType.PerLeg)
         {
            InitPerlegItineraries(this.PerLeg.Itineraries);

            return this.PerLeg.Itineraries.ToArray();
         }
         return this.Package.Itineraries.ToArray();
      }

      private void InitPerlegItineraries(List<PerLegItineraryViewModel> perLegItineraries)
      {
         perLegItineraries.ForEach(pl =>
         {
            pl.StepHolder = this._stepHolder;
            pl.InitProperties();
         });
      }

      private static void ResetWaiverApplicable(BaseItineraryViewModel itny)
      {
         itny.WaiverApplicable = false;
      }

      /// <summary>
      /// A null or empty list does nothing. T must match the mode's itinerary type for the cast.
      /// Only Itineraries grows; FilteredByDate and Filtered stay as they were until FilterByDate
      /// runs. Per-leg items are initialised later, when InitPerlegItineraries reaches them.
      /// </summary>
      internal void Add<T>(List<T> toAdd) where T : BaseItineraryViewModel
      {
         if (toAdd == null || toAdd.Count == 0)
            return;

         if (_resetWaiverApplicable)
            toAdd.ForEach(ResetWaiverApplicable);

         if (this._abMode == SearchResultsType.PerLeg)
         {
            var rslt = toAdd.Cast<PerLegItineraryViewModel>();
            this.PerLeg.Itineraries.AddRange(rslt);
         }
         else
         {
            var rslt = toAdd.Cast<PackageItineraryViewModel>().ToList();
            rslt.ForEach(pck =>
            {
               pck.InitProperties();
            });

            this.Package.Itineraries.AddRange(rslt);
         }

      }

      internal void Add<T>(T toAdd) where T : BaseItineraryViewModel
      {
         this.Add(new List<T>() { toAdd });
      }

      /// <summary>
      /// Removes the first itinerary whose id matches ignoring case and returns false when none
      /// does. Only Itineraries is changed, not the filtered lists.
      /// </summary>
      internal bool Remove(string itnyId)
      {
         if (this._abMode == SearchResultsType.PerLeg)
         {
            var rslt = this.PerLeg.Itineraries.FirstOrDefault(itn =>
            {
               return string.Equals(itn.Id, itnyId, StringComparison.OrdinalIgnoreCase);
            });

            if (rslt == null)
               return false;

            return this.PerLeg.Itineraries.Remove(rslt);
         }
         else
         {
            var rslt = this.Package.Itineraries.FirstOrDefault(itn =>
            {
               return string.Equals(itn.Id, itnyId, StringComparison.OrdinalIgnoreCase);
            });

            if (rslt == null)
               return false;

            return this.Package.Itineraries.Remove(rslt);
         }
      }

      /// <summary>
      /// Returns an empty itinerary of the mode's type without adding it to the holder.
      /// </summary>
      internal BaseItineraryViewModel GetNew()
      {
         if (this._abMode == SearchResultsType.PerLeg)
         {
            return new PerLegItineraryViewModel();
         }
         return new PackageItineraryViewModel();
      }

      /// <summary>
      /// Returns null when no itinerary id matches, ignoring case.
      /// </summary>
      internal BaseItineraryViewModel Get(string itineraryId)
      {
         if (this._abMode == SearchResultsType.PerLeg)
         {
            var pl = this.PerLeg.Itineraries.FirstOrDefault(itn =>
            {
               return string.Equals(itn.Id, itineraryId, StringComparison.OrdinalIgnoreCase);
            });

            return pl;
         }

         var pck = this.Package.Itineraries.FirstOrDefault(itn =>
         {
            return string.Equals(itn.Id, itineraryId, StringComparison.OrdinalIgnoreCase);
         });
         return pck;
      }

      /// <summary>
      /// Works like Get, but matches on Signature instead of Id.
      /// </summary>
      internal BaseItineraryViewModel GetBySignature(string signature)
      {
         if (this._abMode == SearchResultsType.PerLeg)
         {
            var pl = this.PerLeg.Itineraries.FirstOrDefault(itn =>
            {
               return string.Equals(itn.Signature, signature, StringComparison.OrdinalIgnoreCase);
            });

            return pl;
         }

         var pck = this.Package.Itineraries.FirstOrDefault(itn =>
         {
            return string.Equals(itn.Signature, signature, StringComparison.OrdinalIgnoreCase);
         });
         return pck;
      }
   }
}
