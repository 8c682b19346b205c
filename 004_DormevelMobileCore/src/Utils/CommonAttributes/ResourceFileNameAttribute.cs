/*
 * Attribute that carries a resource file name string, readable through Name.
 */
using System;

namespace Dormevel.Mobile.Core.Utils.CommonAttributes
{
    public class ResourceFileNameAttribute : Attribute
    {
        public string Name { get; }

        public ResourceFileNameAttribute(string name)
        {
            Name = name;
        }
    }
}
