/*
 * Marker attribute that carries no members or stored data.
 */
using System;

namespace Dormevel.Mobile.Core.Utils.Serialization.Attributes
{
    public class JsonSerializable : Attribute
    {
        public JsonSerializable()
        {
        }
    }
}
