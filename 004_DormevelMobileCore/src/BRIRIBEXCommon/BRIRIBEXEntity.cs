/*
 * Abstract serializable base; each subclass must implement Serialize against an XML node.
 */
using System;
using System.Xml;
using Dormevel.Mobile.Core.Utils.Serialization;

namespace Dormevel.Mobile.Core.BRIRIBEXCommon
{
    [Serializable()]
    public abstract class BRIRIBEXEntity : IXORSerialize
    {
        public abstract void Serialize(XmlNode ndRoot, bool output);
    }
}
