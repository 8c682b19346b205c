/*
 * Numbers XML nodes that are written inside nested bulk sessions. StartBulkSession and
 * ApplyBulkSession both pass the running _id to AppendOptionalInt under "bulkid", and inside a
 * session they also pass the innermost open session's id under "bulkparid". Start then opens a
 * session by pushing that id onto _parents, and EndBulkSession closes the innermost session, so
 * every Start needs a matching End. For example, Start on node A gives A id 0, and a following
 * Apply on node B gives B parent 0 and id 1.
 */
using System.Collections.Generic;
using System.Xml;
using Dormevel.Mobile.Core.Utils.Serialization;

namespace Dormevel.Mobile.Core.ATPCOCommon
{
    public class OrderSerializationOptions : IXORSerializationOptions
    {
        private int _id;
        private readonly Stack<int> _parents = new Stack<int>();

        public bool PutBulkSessionIds { get; set; }
        public bool KeepPreferredCurrency { get; set; }

        public void StartBulkSession(XmlNode nd)
        {
            ApplyBulkSessionAttributes(nd);

            _parents.Push(_id);
            _id++;
        }

        public void ApplyBulkSession(XmlNode nd)
        {
            ApplyBulkSessionAttributes(nd);

            _id++;
        }

        public void EndBulkSession(XmlNode nd)
        {
            // Stack.Pop throws InvalidOperationException on an empty stack, so calling End with no
            // open Start fails.
            _parents.Pop();
        }

        private void ApplyBulkSessionAttributes(XmlNode nd)
        {
            if (_parents.Count > 0)
            {
                SerializationUtility.AppendOptionalInt(nd, "bulkparid", _parents.Peek());
            }

            SerializationUtility.AppendOptionalInt(nd, "bulkid", _id);
        }
    }
}
