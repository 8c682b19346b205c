/*
 * Attribute holding a raw type string, fixed at construction and exposed read-only.
 */
using System;

namespace Dormevel.Mobile.Core.BL.ActionParser.Attributes
{
    internal class RawTypeValueAttribute : Attribute
    {
        public string Type { get; }
        
        public RawTypeValueAttribute(string type)
        {
            Type = type;
        }
    }
}
