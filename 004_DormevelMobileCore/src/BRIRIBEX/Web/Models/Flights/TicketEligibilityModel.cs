/*
 * Lists per-leg eligibility for a ticket; each entry pairs an Index with an EligibilityType.
 */
using System.Collections.Generic;

namespace BRIRIBEX.Web.Models.Flights
{
    public class TicketEligibilityModel
    {
        public IList<LegEligibilityModel> PerLegEligibilities { get; set; }
    }

    public class LegEligibilityModel
    {
        public int Index { get; set; }
        public EligibilityType EligibilityType { get; set; }
    }
}
