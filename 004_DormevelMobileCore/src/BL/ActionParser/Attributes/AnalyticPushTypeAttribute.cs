/*
 * Attribute holding a type string for analytics, fixed at construction and exposed read-only.
 */
using System;

namespace Dormevel.Mobile.Core.BL.ActionParser.Attributes
{
    public class AnalyticPushTypeAttribute : Attribute
    {
        public string Type { get; }
        
        public AnalyticPushTypeAttribute(string type)
        {
            Type = type;
        }
    }
}
