/*
 * Holds an extended profile of a geographic location on top of GeoLocation: names, codes, airport
 * traits, size figures, and lists of contacts and addresses. One Serialize method handles the XML
 * form, and its flag picks the direction; the XmlNode constructor just runs the read path.
 * Contacts and addresses live in private lists behind array properties that return a fresh array,
 * or null when empty, so Serialize and Copy treat empty and null alike. Copy builds a new profile
 * by copying the inherited part first and then this type's own fields.
 */
using Dormevel.Mobile.Core.Utils.Serialization;
using System;
using System.Xml;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Dormevel.Mobile.Core.ATPCOCommon
{
    [Serializable]
    public class GeoLocationProfile : GeoLocation
    {
        /// <summary>
        /// Backing store for Addresses. It is never null, because it is created here and the setter
        /// only clears and refills it.
        /// </summary>
        private List<Address> _addresses = new List<Address>();
        /// <summary>
        /// Backing store for Contacts, kept non-null in the same way as the address list.
        /// </summary>
        private List<ContactInfo> _conInfo = new List<ContactInfo>();

        /// <summary>
        /// The int fields here start at Int32.MinValue rather than 0. Copy carries that value
        /// across unchanged, and Serialize writes each of them through AppendOptionalInt.
        /// </summary>
        public int TimeZoneID = Int32.MinValue;

        public int AdmDivID = Int32.MinValue;

        public string GeoLocationName;

        public string ShortGeoLocationName;

        public string GeoLocationNameEN;

        public string GeoLocationCityName;

        public string GeoLocFIPSID;

        public string GeoLocISOThreeLetterID;

        public string ICAOCityID;

        public int CXRAnnualOperations = Int32.MinValue;

        public string AirportUseType;

        public bool IsMinorAirport = false;

        public int TerminalsNum = Int32.MinValue;

        public bool EndOnEndConnPoint = false;

        public string PhoneCode;

        public string GeoFeatureID;

        public int Popularity = Int32.MinValue;

        public int Area = Int32.MinValue;

        public int Population = Int32.MinValue;

        /// <summary>
        /// Immigration Requirements
        /// </summary>
        public ImmigrationRequirements ImmigrationRequirement = ImmigrationRequirements.UNDEFINED;

        /// <summary>
        /// Starts at DateTime.MinValue and is written through AppendOptionalDateTime, like the
        /// optional ints.
        /// </summary>
        public DateTime DTLastUpdate= DateTime.MinValue;

        /// <summary>
        /// Default Constructor
        /// </summary>
        public GeoLocationProfile()
        {

        }

        /// <summary>
        /// Unserializing Constructor
        /// </summary>
        /// <param name="nd"></param>
        public GeoLocationProfile(XmlNode nd)
        {
            // Passing false selects the read branch of Serialize, which also runs the base class's
            // read first, so the fields are filled from the node's child elements.
            this.Serialize(nd, false);
        }

        /// <summary>
        /// Copy This
        /// </summary>
        /// <returns></returns>
        public GeoLocation Copy()
        {
            // Popularity is copied with the other fields, so the copy holds the source's value.
            GeoLocationProfile nue = new GeoLocationProfile();

            // Hands the inherited part of the copy to CopyGeoLocBase; the assignments below cover
            // only fields declared in this class.
            this.CopyGeoLocBase(nue);

            nue.GeoLocationName = this.GeoLocationName;
            nue.ShortGeoLocationName = this.ShortGeoLocationName;
            nue.GeoLocationNameEN = this.GeoLocationNameEN;
            nue.GeoLocationCityName = this.GeoLocationCityName;
            nue.ICAOCityID = this.ICAOCityID;
            nue.GeoLocFIPSID = this.GeoLocFIPSID;
            nue.GeoLocISOThreeLetterID = this.GeoLocISOThreeLetterID;
            nue.AdmDivID = this.AdmDivID;
            nue.TimeZoneID = this.TimeZoneID;
            nue.CXRAnnualOperations = this.CXRAnnualOperations;
            nue.AirportUseType = this.AirportUseType;
            nue.IsMinorAirport = this.IsMinorAirport;
            nue.TerminalsNum = this.TerminalsNum;
            nue.EndOnEndConnPoint = this.EndOnEndConnPoint;
            nue.PhoneCode = this.PhoneCode;
            nue.GeoFeatureID = this.GeoFeatureID;
            nue.Popularity = this.Popularity;
            nue.Area = this.Area;
            nue.Population = this.Population;
            nue.ImmigrationRequirement = this.ImmigrationRequirement;
            nue.DTLastUpdate = this.DTLastUpdate;

            int c;

            // The Contacts getter returns null for an empty list, so a null or an empty collection
            // both give c = 0, and the copy's list stays empty.
            c = (this.Contacts == null) ? 0 : this.Contacts.Length;
            nue.Contacts = (c == 0) ? null : new ContactInfo[c];

            if (c > 0)
            {
                List<ContactInfo> l2 = new List<ContactInfo>();

                // Each element goes through Clone() into a new list, and that list is assigned as
                // a new array, so the copy never holds the source's array instance.
                for (int i = 0; i < c; i++)
                    l2.Add(this.Contacts[i].Clone());

                nue.Contacts = l2.ToArray();
            }


            // Addresses follow the same null-or-empty rule and the same per-element Clone() as the
            // contacts above.
            c = (this.Addresses == null) ? 0 : this.Addresses.Length;
            nue.Addresses = (c == 0) ? null : new Address[c];

            if (c > 0)
            {
                List<Address> l = new List<Address>();

                for (int i = 0; i < c; i++)
                    l.Add(this.Addresses[i].Clone());

                nue.Addresses = l.ToArray();
            }

            // The result is typed as GeoLocation, so callers that need the profile fields must
            // cast it back to GeoLocationProfile.
            return nue;
        }

        /// <summary>
        /// Serialize for XML identity
        /// </summary>
        /// <param name="nd"></param>
        /// <param name="output"></param>
        public override void Serialize(XmlNode nd, bool output)
        {
            // Runs first in both directions, handling the inherited part of the node before this
            // class's own elements.
            base.Serialize(nd,output);

            // With output true, child elements are appended to nd; with false, they are read back
            // from nd into the fields.
            if (output)
            {
                // The owner document is needed only to create the wrapper elements for the two
                // arrays below.
                XmlDocument doc = nd.OwnerDocument;

                SerializationUtility.AppendOptionalString(nd, "ExternalID" , ExternalID);
                SerializationUtility.AppendOptionalString(nd, "GeoLocationName", GeoLocationName);
                SerializationUtility.AppendOptionalString(nd, "ShortGeoLocationName", ShortGeoLocationName);
                SerializationUtility.AppendOptionalString(nd, "GeoLocationNameEN", GeoLocationNameEN);
                SerializationUtility.AppendOptionalString(nd, "GeoLocationCityName", GeoLocationCityName);
                SerializationUtility.AppendOptionalString(nd, "ICAOCityID", ICAOCityID);
                SerializationUtility.AppendOptionalString(nd, "GeoLocFIPSID", GeoLocFIPSID);
                SerializationUtility.AppendOptionalString(nd, "GeoLocISOThreeLetterID", GeoLocISOThreeLetterID);
                SerializationUtility.AppendOptionalInt(nd, "AdmDivID", AdmDivID);
                SerializationUtility.AppendOptionalInt(nd, "TimeZoneID", TimeZoneID);
                SerializationUtility.AppendOptionalInt(nd, "CXRAnnualOperations", CXRAnnualOperations);
                SerializationUtility.AppendOptionalString(nd, "AirportUseType", AirportUseType);
                // The two bools use AppendBool rather than an optional variant, unlike the strings
                // and ints around them.
                SerializationUtility.AppendBool(nd, "IsMinorAirport", IsMinorAirport);
                SerializationUtility.AppendOptionalInt(nd, "TerminalsNum", TerminalsNum);
                SerializationUtility.AppendBool(nd, "EndOnEndConnPoint", EndOnEndConnPoint);
                SerializationUtility.AppendOptionalString(nd, "PhoneCode", PhoneCode);
                SerializationUtility.AppendOptionalString(nd, "GeoFeatureID", GeoFeatureID);
                SerializationUtility.AppendOptionalInt(nd, "Popularity", Popularity);
                SerializationUtility.AppendOptionalInt(nd, "Area", Area);
                SerializationUtility.AppendOptionalInt(nd, "Population", Population);
                // The enum is written as its integer value and read back through GetEnumValue,
                // with UNDEFINED passed as the default.
                SerializationUtility.AppendOptionalEnum(nd, "ImmigrationRequirement", (int)ImmigrationRequirement);
                SerializationUtility.AppendOptionalDateTime(nd, "DTLastUpdate", DTLastUpdate);

                // A wrapper element is added only when its getter returns non-null, that is, when
                // the list has items; an empty list writes no Contacts or Addresses element at
                // all.
                if (Contacts != null)
                    SerializationUtility.AppendObjectArray(nd.AppendChild(doc.CreateElement("Contacts")), Contacts, null); // inner types cast picked up @ runtime

                if (Addresses != null)
                    SerializationUtility.AppendObjectArray(nd.AppendChild(doc.CreateElement("Addresses")), Addresses, null); // inner types cast picked up @ runtime
            }
            else
            {
                ExternalID = SerializationUtility.GetStringValue(nd, "ExternalID");
                GeoLocationName = SerializationUtility.GetStringValue(nd, "GeoLocationName");
                ShortGeoLocationName = SerializationUtility.GetStringValue(nd, "ShortGeoLocationName");
                GeoLocationNameEN = SerializationUtility.GetStringValue(nd, "GeoLocationNameEN");
                GeoLocationCityName = SerializationUtility.GetStringValue(nd, "GeoLocationCityName");
                ICAOCityID = SerializationUtility.GetStringValue(nd, "ICAOCityID");
                GeoLocFIPSID = SerializationUtility.GetStringValue(nd, "GeoLocFIPSID");
                GeoLocISOThreeLetterID = SerializationUtility.GetStringValue(nd, "GeoLocISOThreeLetterID");
                AdmDivID = SerializationUtility.GetIntValue(nd, "AdmDivID");
                TimeZoneID = SerializationUtility.GetIntValue(nd, "TimeZoneID");
                CXRAnnualOperations = SerializationUtility.GetIntValue(nd, "CXRAnnualOperations");
                AirportUseType = SerializationUtility.GetStringValue(nd, "AirportUseType");
                // The bools are passed by ref, so GetBool assigns the field directly instead of
                // returning a value.
                SerializationUtility.GetBool(nd, "IsMinorAirport", ref IsMinorAirport);
                TerminalsNum = SerializationUtility.GetIntValue(nd, "TerminalsNum");
                SerializationUtility.GetBool(nd, "EndOnEndConnPoint", ref EndOnEndConnPoint);
                PhoneCode = SerializationUtility.GetStringValue(nd, "PhoneCode");
                GeoFeatureID = SerializationUtility.GetStringValue(nd, "GeoFeatureID");
                Popularity = SerializationUtility.GetIntValue(nd, "Popularity");
                Area = SerializationUtility.GetIntValue(nd, "Area");
                Population = SerializationUtility.GetIntValue(nd, "Population");
                ImmigrationRequirement = (ImmigrationRequirements)SerializationUtility.GetEnumValue(nd, "ImmigrationRequirement", ImmigrationRequirements.UNDEFINED);
                DTLastUpdate = SerializationUtility.GetDateTimeValue(nd, "DTLastUpdate");

                // nd["Contacts"] gives the first child element with that name, or null. An absent
                // wrapper sets the property to null, and the setter turns that into an empty list,
                // which matches what writing an empty list produces.
                Contacts = (nd["Contacts"] == null) ? null : (ContactInfo[])SerializationUtility.DeserializeObjectArray(nd["Contacts"], typeof(ContactInfo)); // inner types cast picked up @ runtime
                Addresses = (nd["Addresses"] == null) ? null : (Address[])SerializationUtility.DeserializeObjectArray(nd["Addresses"], typeof(Address)); // inner types cast picked up @ runtime
            }
        }

        public Address[] Addresses
        {
            get
            {
                // Returns a new array on each call, so changing the returned array does not change
                // the stored list. An empty list comes back as null rather than as a zero-length
                // array.
                if (_addresses.Count > 0)
                    return _addresses.ToArray();

                return null;
            }

            set
            {
                // Setting replaces the whole list; null leaves it empty, and the getter then
                // reports it as null.
                _addresses.Clear();

                if (value != null)
                    _addresses.AddRange(value);
            }

        }

        [XmlArrayItem("ContactLine")] // override the constructor name, which is our concatenation magic and not actually the tag (which comes from the #text inside a ContactLine tag)
        public ContactInfo[] Contacts
        {
            // Same contract as Addresses: a fresh array copy, or null when there are no contacts.
            get
            {
                if (_conInfo.Count > 0)
                    return _conInfo.ToArray();

                return null;
            }

            set
            {
                _conInfo.Clear();

                if (value != null)
                    _conInfo.AddRange(value);
            }
        }


    }
}
