/*
 * Attribute carrying a factory type, fixed at construction and read back through FactoryType.
 */
using System;

namespace Dormevel.Mobile.Core.BL.ActionParser.Attributes
{
    internal class ActionFactoryAttribute : Attribute
    {
        public Type FactoryType { get; }
        
        public ActionFactoryAttribute(Type factoryType)
        {
            FactoryType = factoryType;
        }
    }
}
