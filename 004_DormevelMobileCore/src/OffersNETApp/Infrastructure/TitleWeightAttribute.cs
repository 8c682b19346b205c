/*
 * Attribute carrying one integer weight, fixed when the attribute is applied.
 */
using System;

namespace OffersNETApp.Infrastructure
{
    internal class TitleWeightAttribute : Attribute
    {
        public int Weight { get; }

        public TitleWeightAttribute( int weight )
        {
            Weight = weight;
        }
    }
}
