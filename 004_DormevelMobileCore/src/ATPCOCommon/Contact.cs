using Dormevel.Mobile.Core.BRIRIBEXCommon;
using Dormevel.Mobile.Core.Utils.Extentions.Monads;
using Dormevel.Mobile.Core.Utils.Serialization;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Xml;

namespace Dormevel.Mobile.Core.ATPCOCommon
{
    /// <summary>
    /// An <see cref="ContactInfo"/> class contains information about contact information.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("ContactType = {ContactType}, Value = {Value}, ExternalID = {ExternalID}")]
    public class ContactInfo : BRIRIBEXEntity, IDeepCloneable<ContactInfo>, IXORSerializeEx
    {
        /// <summary>
        /// Masked out of both types before matching in Merge, so an SMS-delivery contact matches
        /// the plain type with the same other bits.
        /// </summary>
        private const ContactTypes IgnoredForMerge = ContactTypes.SmsDelivery;  // This contact type is not used during BRIRIBEX merge procedures.

         #region Public Properties

        /// <summary>
        /// Data storage ID.
        /// </summary>
        public string ExternalID { get; set; }


        /// <summary>
        /// ContactTypeID The type of contact; A bitmasked 64bit integer giving it's preperties.
        /// </summary>
        public ContactTypes ContactType { get; set; }


        /// <summary>
        /// The value of the contact.
        /// </summary>
        public string Value { get; set; }


        /// <summary>
        /// The last time the contact data was updated.
        /// </summary>
        public DateTime DTLastUpdate { get; set; }

        #endregion


        #region Construction

        /// <summary>
        ///  Default constructor.
        /// </summary>
        public ContactInfo()
            : base()
        {
        }


        /// <summary>
        /// Constructor; Build instance from DataRow.
        /// </summary>
        public ContactInfo(DataRow row, String prefix)
        {
            ExternalID = row.GetStringValue(prefix + "ContactID");
            ContactType = (ContactTypes)row.GetEnumValue(prefix + "ContactTypeID", ContactTypes.UNKNOWN);
            Value = row.GetStringValue(prefix + "Data");
            DTLastUpdate = row.GetDateTimeValue(prefix + "DTLastUpdate");
        }


        /// <summary>
        ///  Creates a ContactInfo instance from an XmlNode.
        /// </summary>
        public ContactInfo(XmlNode nd)
        {
            Serialize(nd, false);
        }


        /// <summary>
        /// Constructor; Build instance from explicit data.
        /// </summary>
        public ContactInfo(string contactId, ContactTypes contactTypeId, string data, DateTime dateLastUpdate)
        {
            this.ExternalID = contactId;
            this.ContactType = contactTypeId;
            this.Value = data;
            this.DTLastUpdate = dateLastUpdate;
        }

        #endregion


        /// <summary>
        /// A 64-bit flag set; values above bit 31 mean it must be stored as long, which Serialize
        /// does.
        /// </summary>
        [Flags]
        public enum ContactTypes : long
        {
            /// <summary>
            /// Contact type is unknown.
            /// </summary>
            UNKNOWN             = 0,

            /// <summary>
            /// Billing type contact.
            /// </summary>
            Billing             = 1L << 0,

            /// <summary>
            /// Shipping type contact.
            /// </summary>
            Shipping            = 1L << 1,

            /// <summary>
            /// Customer service contact.
            /// </summary>
            CustomerService         = 1L << 2,

            /// <summary>
            /// Banking contact.
            /// </summary>
            Banking         = 1L << 3,

            /// <summary>
            /// Home contact.
            /// </summary>
            Home         = 1L << 4,

            /// <summary>
            /// Work contact.
            /// </summary>
            Work         = 1L << 5,

            /// <summary>
            /// Mobile contact.
            /// </summary>
            Mobile         = 1L << 6,

            /// <summary>
            /// Email contact.
            /// </summary>
            EMail          = 1L << 8,

            /// <summary>
            /// Phone contact.
            /// </summary>
            Phone          = 1L << 9,

            /// <summary>
            /// Fax contact.
            /// </summary>
            Fax            = 1L << 10,

            /// <summary>
            /// Website contact.
            /// </summary>
            Website        = 1L << 11,

            /// <summary>
            /// Name of caontact (most often a a character name).
            /// </summary>
            Name           = 1L << 12,

            /// <summary>
            /// Contact title.
            /// </summary>
            Title          = 1L << 13,

            /// <summary>
            /// Toll-free phone number.
            /// </summary>
            TollFree  = 1L << 16,

            /// <summary>
            /// Something IATA-specific.
            /// </summary>
            AgencyIATA   = 1L << 24,

            /// <summary>
            /// Something ARC-specific.
            /// </summary>
            AgencyARC    = 1L << 25,

            /// <summary>
            /// Something ASTA-specific.
            /// </summary>
            AgencyASTA   = 1L << 26,

            /// <summary>
            /// Something USACA-specific.
            /// </summary>
            AgencyUSACA  = 1L << 27,

            /// <summary>
            /// Something related to TSA Redress number.
            /// </summary>
            RedressNumber  = 1L << 28,

            /// <summary>
            /// Known traveler number.
            /// </summary>
            KnownTravelerNumber = 1L << 29,

            /// <summary>
            /// Something specific to the Seller of travel program.
            /// </summary>
            SellerOfTravel = 1L << 32,

            /// <summary>
            /// A contact information specific to SMS delivery of electronic tickets.
            /// </summary>
            SmsDelivery = 1L << 33,

            /// <summary>
            /// A contact information that is shared among several entities.
            /// </summary>
            Shared = 1L << 34,

            /// <summary>
            /// An externally provided contact information (i.e. from a traveler or external user).
            /// </summary>
            Traveler = 1L << 35,
        }


        #region Operators

        public bool EqualById(ContactInfo other)
        {
            if (other == null)
                return false;

            return this.ExternalID == other.ExternalID;
        }


        /// <summary>
        /// The deep flag is ignored; ExternalID is not compared.
        /// </summary>
        public bool EqualByVal(ContactInfo other, bool deep)
        {
            if (other == null)
                return false;

            if (!Object.Equals(this.ContactType, other.ContactType)) return false;
            if (!Object.Equals(this.Value, other.Value)) return false;
            if (!Object.Equals(this.DTLastUpdate, other.DTLastUpdate)) return false;

            return true;
        }


        public ContactInfo Clone()
        {
            return Clone(true, true);
        }


        /// <summary>
        /// deep has no effect; with clonePKs false the copy has no ExternalID.
        /// </summary>
        public ContactInfo Clone(bool deep, bool clonePKs)
        {
            ContactInfo ci = new ContactInfo();

            if (clonePKs)
                ci.ExternalID = this.ExternalID;

            ci.ContactType = this.ContactType;
            ci.Value = this.Value;
            ci.DTLastUpdate = this.DTLastUpdate;

            return ci;
        }
        #endregion

        public override void Serialize(XmlNode nd, bool output)
        {
            Serialize(nd, output, null);
        }
        /// <summary>
        /// Serializes this ContactInfo instance.
        /// </summary>
        public void Serialize(XmlNode nd, bool output, IXORSerializationOptions options)
        {
            if (output)
            {
                (options as OrderSerializationOptions).If(r => r.PutBulkSessionIds).Do(r => r.ApplyBulkSession(nd));
                nd.AppendOptionalString("ExternalID", ExternalID);
                nd.AppendOptionalLong("ContactType", (long)ContactType);
                nd.AppendOptionalString("Value", Value);
                nd.AppendOptionalDateTime("DTLastUpdate", DTLastUpdate);
            }
            else                // Deserialize
            {
                ExternalID = nd.GetStringValue("ExternalID");
                ContactType = (ContactTypes)nd.GetLongValue("ContactType");
                Value = nd.GetStringValue("Value");
                DTLastUpdate = nd.GetDateTimeValue("DTLastUpdate");
            }
        }

        /// <summary>
        /// Changes the items of origCollection in place and also changes ExternalID on the added
        /// items. Nulls are skipped. Returns null when both inputs give no contacts.
        /// </summary>
        public static ContactInfo[] Merge(IEnumerable<ContactInfo> origCollection, IEnumerable<ContactInfo> addCollection)
        {
            List<ContactInfo> origConts = (origCollection == null) ? new List<ContactInfo>() : origCollection.Where(ci => ci != null).ToList();
            List<ContactInfo> addConts = (addCollection == null) ? new List<ContactInfo>() : addCollection.Where(ci => ci != null).ToList();

            foreach (var ciAdd in addConts)
            {
                // Only the first exact match on the masked type is updated, so Home|Phone does not
                // match Phone. An item appended earlier in this loop can be matched by a later
                // one.
                var ciFound = origConts.FirstOrDefault(ci => ((Int64)ci.ContactType & ~(Int64)IgnoredForMerge) == ((Int64)ciAdd.ContactType & ~(Int64)IgnoredForMerge));

                if (ciFound != null)
                {
                    ciFound.Value = ciAdd.Value;
                    // Takes the incoming type, including the SmsDelivery bit, while ExternalID and
                    // DTLastUpdate stay.
                    ciFound.ContactType = ciAdd.ContactType;
                }
                else
                {
                    // Cleared so an unmatched contact is stored as a new record.
                    ciAdd.ExternalID = null;
                    origConts.Add(ciAdd);
                }
            }

            return origConts.Count() == 0 ? null : origConts.ToArray();
        }

        public static ContactInfo[] GetContactsByType(ContactInfo[] contacts, ContactInfo.ContactTypes contactType)
        {
            if (contacts == null)
                return null;

            List<ContactInfo> res = new List<ContactInfo>();

            for (int i = 0; i < contacts.Length; i++)
            {
                // Requires every requested bit to be set. UNKNOWN (0) matches every contact, and a
                // null element throws.
                if ((contacts[i].ContactType & contactType) == contactType)
                {
                    res.Add(contacts[i]);
                }
            }

            return (res.Count == 0) ? null : res.ToArray();
        }

        /// <summary>
        /// The type is an int and the contact type is cut to its low 32 bits, so the high flags
        /// such as SmsDelivery are dropped, e.g. SmsDelivery | Phone compares equal to Phone.
        /// </summary>
        public static ContactInfo[] GetContactsByTypeExclusive(ContactInfo[] contacts, int contactType)
        {
            if (contacts == null || contacts.Count() == 0)
                return null;

            List<ContactInfo> res = new List<ContactInfo>();

            for (int i = 0; i < contacts.Length; i++)
            {
                if (contacts[i] != null && ((int)(long)contacts[i].ContactType) == contactType)
                {
                    res.Add(contacts[i]);
                }
            }

            return (res.Count == 0) ? null : res.ToArray();
        }

        public static ContactInfo GetContactByType(ContactInfo[] contacts, ContactInfo.ContactTypes contactType)
        {
            ContactInfo[] res = GetContactsByType(contacts, contactType);
            // Returns the first match in array order.
            return (res != null) ? res[0] : null;
        }

        public static ContactInfo GetContactByTypeExclusive(ContactInfo[] contacts, int contactType)
        {
            ContactInfo[] res = GetContactsByTypeExclusive(contacts, contactType);
            return (res != null) ? res[0] : null;
        }
    }
    public static class ContactInfoMethodExtensions
    {
        /// <summary>
        /// Returns defaultValue when storage is null or nothing matches; a matching contact with a
        /// null Value returns null.
        /// </summary>
        public static string GetContactValue(this ATPCOCommon.ContactInfo[] storage, ATPCOCommon.ContactInfo.ContactTypes contactType, string defaultValue = "")
        {
            var ci = ATPCOCommon.ContactInfo.GetContactByType(storage, contactType);

            return ci != null ? ci.Value : defaultValue;
        }
    }
}
