using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;

namespace Dormevel.Mobile.Core.Utils.Serialization.Extensions
{
    /// <summary>
    /// Class represents extensions for XMLDocument and XmlNode.
    /// </summary>
    public static class HelperExtensions
    {
        #region Methods

        /// <summary>
        /// Creates child node with the specified name.
        /// </summary>
        /// <param name="nd">Parent node.</param>
        /// <param name="name">Name of new child node.</param>
        /// <returns>New child node.</returns>
        public static XmlElement CreateChild(this XmlNode nd, string name)
        {
            XmlDocument doc = EnsureOwnerDocument(nd);

            // The element is created by the owner document and then appended. The cast holds
            // because AppendChild returns the node it was given.
            return (XmlElement)nd.AppendChild(doc.CreateElement(name));
        }

        /// <summary>
        /// Adds new attribute with the specified name and value to XML node.
        /// </summary>
        /// <param name="node">Xml node to which attribute must be appended.</param>
        /// <param name="name">New attribute name.</param>
        /// <param name="value">New attribute value.</param>
        /// <returns>New attribute. (<c>XmlAttribute</c>)</returns>
        public static XmlAttribute AddAttribute(this XmlNode node, string name, string value)
        {
            XmlDocument doc = EnsureOwnerDocument(node);

            // If the node already has an attribute with this name, appending this one replaces it.
            XmlAttribute attr = doc.CreateAttribute(name);
            attr.Value = value;
            node.Attributes.Append(attr);

            return attr;
        }

        #endregion

        #region Helpers

        /// <summary>
        /// An XmlDocument has no OwnerDocument, so a document is returned as itself. Any other node
        /// must belong to a document, because new elements and attributes can only be created
        /// through one.
        /// </summary>
        private static XmlDocument EnsureOwnerDocument(XmlNode node)
        {
            if (node is XmlDocument)
            { return (XmlDocument)node; }

            if (node.OwnerDocument == null)
            { throw new InvalidOperationException("Node must have OwnerDocument to succeed"); }

            return node.OwnerDocument;
        }

        /// <summary>
        /// Writes one tag element per inner array, in order. A null inner array still gets an empty
        /// element, so positions are kept. A null outer array writes nothing.
        /// </summary>
        public static void SerializeArrayOfArrays(XmlNode nd, IXORSerialize[][] arr, string tag)
        {
            XmlDocument doc = nd.OwnerDocument;
            int n = arr == null ? 0 : arr.Length;
            for (int i = 0; i < n; i++)
            {
                XmlNode ndItem = nd.AppendChild(doc.CreateElement(tag));
                if (arr[i] != null)
                    SerializationUtility.AppendObjectArray(ndItem, arr[i], null);
            }
        }

        /// <summary>
        /// Reads only direct children whose name equals tag exactly, in document order. Returns
        /// null rather than an empty array when nothing matches, including for a null node.
        /// </summary>
        public static IXORSerialize[][] DeserializeArrayOfArrays(XmlNode nd, string tag)
        {
            List<IXORSerialize[]> result = new List<IXORSerialize[]>();
            int n = nd == null ? 0 : nd.ChildNodes.Count;
            for (int i = 0; i < n; i++)
            {
                if (nd.ChildNodes[i].Name == tag)
                {
                    result.Add(SerializationUtility.DeserializeObjectArray(nd.ChildNodes[i]));
                }
            }
            return result.Count == 0 ? null : result.ToArray();
        }
    }
    #endregion
}
