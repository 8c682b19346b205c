/*
 * Holds one postal address with its type flags, loaded from a prefixed DataRow, from explicit
 * values or from an XML node, and written back to or read from XML. Equality is checked by ID, by
 * field values, or through CompareTo, which returns a bit set of mismatching fields that IsMatch
 * narrows to the address lines. The cleansing methods turn Street1 into a title-cased street text
 * with noise words, punctuation, numbers, city and country code removed, plus a separate string of
 * the numbers found. They use the instance's Zip, City and CountryID while stripping. Cleansed
 * street, number and zip are cached in private fields at the first request and returned from there
 * afterwards.
 */
using Dormevel.Mobile.Core.BRIRIBEXCommon;
using Dormevel.Mobile.Core.Utils.Converters;
using Dormevel.Mobile.Core.Utils.Extentions;
using Dormevel.Mobile.Core.Utils.Extentions.Monads;
using Dormevel.Mobile.Core.Utils.Serialization;
using System;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;

namespace Dormevel.Mobile.Core.ATPCOCommon
{
    /// <summary>
    /// An <see cref="Address"/> class contains information about a location.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("AddressType = {AddressType}, Attn = {Attn}, Street1 = {Street1}, ExternalID = {ExternalID}")]
    public class Address : BRIRIBEXEntity, IDeepCloneable<Address>, IXORSerializeEx
    {

        #region Static Data

        // regex patterns for cleasing an address.
        static Regex poBoxRegex = new Regex(@"(?<poBox>P[\.\s]*O[\.\s]+(box)?[\s:]*\d+)\s+(?<zip>\d+)", RegexOptions.IgnoreCase);

        // noise words to be removed from an address.
        static readonly string[] NoiseWords = { 
                                                  "rd", "road", "street", "st", "boulevard", "blvd", "lane", "ln", "avenue", "ave", "av", 
                                                  "avenida", "s/n","st", "rd", "viale", "via", "calle", "rue", "de", "strasse"
                                              };

        /// <summary>
        /// Each noise word becomes a pattern that needs whitespace on both sides, so a word at the
        /// very start or end of the text, or one followed by a comma, is not removed. Because the
        /// match also consumes the trailing space, adjacent noise words share one space, and only
        /// the first is removed: " Rue de " loses "Rue" but keeps "de".
        /// </summary>
        static readonly string[] NoiseWordsPattern = NoiseWords.Select(w => String.Concat(@"\s+\b", w.Trim(), @"\b\s+")).ToArray();

        // HTML symbols to be removed from an address.
        static readonly string[] HtmlSymbols = { @"&amp;" };

        #endregion

        /// <summary>
        /// Cache for the cleansed street text. It is filled together with addressNumber by
        /// ResetCleanseAddress and stays null when Street1 is empty, so such calls recompute each
        /// time.
        /// </summary>
        private string addressCleaned;
        /// <summary>
        /// Cache for the numbers taken out of Street1, joined with "_", for example "12B_5".
        /// </summary>
        private string addressNumber;
        /// <summary>
        /// Cache for Zip with spaces and dots removed.
        /// </summary>
        private string zipCodeCleaned;

        /// <summary>
        /// Copied by Clone and read or written by the XML Serialize, but not filled from a DataRow
        /// and not compared by EqualByVal or CompareTo.
        /// </summary>
        public string AddressGDSID;

        #region Public Properties

        /// <summary>
        /// Data storage ID.
        /// </summary>
        public string ExternalID { get; set; }


        /// <summary>
        /// Address Type i.e. 1= home, 2= work etc.
        /// </summary>
        public AddressTypes AddressType { get; set; }


        /// <summary>
        /// Preference.
        /// </summary>
        public int PreferenceID { get; set; }


        /// <summary>
        /// Attention line in CustomerContactInfo.
        /// </summary>
        public string Attn { get; set; }


        /// <summary>
        /// Address line 1.
        /// </summary>
        public string Street1 { get; set; }


        /// <summary>
        /// Address line 2.
        /// </summary>
        public string Street2 { get; set; }


        /// <summary>
        /// City
        /// </summary>
        public string City { get; set; }


        /// <summary>
        /// Zip Code
        /// </summary>
        public string Zip { get; set; }


        /// <summary>
        /// State code
        /// </summary>
        public string StateID { get; set; }


        /// <summary>
        /// Country code
        /// </summary>
        public string CountryID { get; set; }


        /// <summary>
        /// The last time an address was updated.
        /// </summary>
        public DateTime DTLastUpdate { get; set; }

        #endregion


        #region Construction

        /// <summary>
        ///  Default constructor.
        /// </summary>
        public Address() : base()
        {
        }


        /// <summary>
        /// Constructor; Build instance from DataRow.
        /// </summary>
        public Address(DataRow row, string prefix) : this()
        {
            // Column names differ from property names: AddressID feeds ExternalID, COFullName
            // feeds Attn, and Address1 and Address2 feed the street lines. Every column name is
            // prefixed so one row can carry several addresses.
            ExternalID = row.GetStringValue(prefix + "AddressID");
            // A missing or unreadable type falls back to UNKNOWN instead of failing.
            AddressType = (AddressTypes)row.GetEnumValue(prefix + "AddressType", AddressTypes.UNKNOWN);
            PreferenceID = row.GetIntValue(prefix + "PreferenceID");
            Attn = row.GetStringValue(prefix + "COFullName");
            Street1 = row.GetStringValue(prefix + "Address1");
            Street2 = row.GetStringValue(prefix + "Address2");
            City = row.GetStringValue(prefix + "City");
            Zip = row.GetStringValue(prefix + "Zip");
            StateID = row.GetStringValue(prefix + "StateID");
            CountryID = row.GetStringValue(prefix + "CountryID");
            DTLastUpdate = row.GetDateTimeValue(prefix + "DTLastUpdate");
        }


        /// <summary>
        /// Constructor; Build instance from explicit data.
        /// </summary>
        public Address(string externalId, AddressTypes addressType, int prefId, 
                       string coFullname, string address1, string address2, string city, 
                       string zip, string countryId, DateTime dtLastUpdate, string admDivFipsId)
            : this()
        {
            // The parameter order differs from the property order: countryId comes before
            // dtLastUpdate, and the last parameter, admDivFipsId, becomes StateID.
            this.ExternalID = externalId;
            this.AddressType = addressType;
            this.PreferenceID = prefId;
            this.Attn = coFullname;
            this.Street1 = address1;
            this.Street2 = address2;
            this.City = city;
            this.Zip = zip;
            this.CountryID = countryId;
            this.DTLastUpdate = dtLastUpdate;
            this.StateID = admDivFipsId;
        }


        /// <summary>
        ///  Creates an Address instance from an XmlNode.
        /// </summary>
        public Address(XmlNode nd) : this()
        {
            // Passing false makes Serialize read the fields from the node rather than write them.
            Serialize(nd, false);
        }
        
        /// <summary>
        /// Flag values can be combined, for example Billing | Home is 17. Bits 9 and 10 are not
        /// used. Type comparisons in this class test the whole combined value, not single bits.
        /// </summary>
        [Flags]
        public enum AddressTypes
        {
            /// <summary>
            /// An unknown address type.
            /// </summary>
            UNKNOWN     = 0,

            /// <summary>
            /// Address is for billing.
            /// </summary>
            Billing     = 1 << 0,         // (1)

            /// <summary>
            /// Address is for shipping.
            /// </summary>
            Shipping    = 1 << 1,         // (2)

            /// <summary>
            /// Address is for mailing.
            /// </summary>
            Mailing     = 1 << 2,         // (4)

            /// <summary>
            /// Address is a PO Box.
            /// </summary>
            POBox       = 1 << 3,         // (8)

            /// <summary>
            /// Address is a home.
            /// </summary>
            Home        = 1 << 4,       // (16)

            /// <summary>
            /// Address is a work address.
            /// </summary>
            Work        = 1 << 5,       // (32)

            /// <summary>
            /// Address is military.
            /// </summary>
            Military     = 1 << 6,      // (64)

            /// <summary>
            /// Address is a business address.
            /// </summary>
            Business    = 1 << 7,      // (128)

            /// <summary>
            /// Address is a bank address.
            /// </summary>
            Bank        = 1 << 8,      // (256)

            /// <summary>
            /// Address is a primary address.
            /// </summary>
            Primary      = 1 << 11,     // (2048) 

            /// <summary>
            /// Address is a secondary address.
            /// </summary>
            Secondary    = 1 << 12,     // (4096)

            /// <summary>
            /// Address is a branch address.
            /// </summary>
            Branch       = 1 << 13,     // (8192)

        }


        /// <summary>
        /// Identical (1) is set only when no mismatch bit is set. AddressMismatch is the mask 126
        /// and covers the street, city, zip, state, country and attention bits, but not
        /// AddressTypeMismatch or CannotCompare.
        /// </summary>
        [Flags]
        public enum CompareOutcome
        {
            /// <summary>
            /// Unknown.
            /// </summary>
            UNKNOWN = 0,

            /// <summary>
            /// Addresses are identical.
            /// </summary>
            Identical = 1,

            /// <summary>
            /// Street addressee line mismatch.
            /// </summary>
            StreetMismatch      = 1 << 1,

            /// <summary>
            /// City line mismatch.
            /// </summary>
            CityMismatch        = 1 << 2,

            /// <summary>
            /// Zip code mismatch.
            /// </summary>
            ZipMismatch         = 1 << 3,

            /// <summary>
            /// State line mismatch.
            /// </summary>
            StateMismatch       = 1 << 4,

            /// <summary>
            /// Country line mismatch.
            /// </summary>
            CountryMismatch     = 1 << 5,
            
            /// <summary>
            /// Attention line mismatch.
            /// </summary>
            AttnMismatch        = 1 << 6,

            /// <summary>
            /// Address type mithmatch.
            /// </summary>
            AddressTypeMismatch = 1 << 7,

            /// <summary>
            /// Can't compare.
            /// </summary>
            CannotCompare       = 1 << 8,

            /// <summary>
            /// Any address line is mismatched.
            /// </summary>
            AddressMismatch = StreetMismatch | CityMismatch | ZipMismatch | 
                              StateMismatch | CountryMismatch | AttnMismatch,
        }

        #endregion


        #region Operators

        /// <summary>
        /// Two addresses that both have a null ExternalID count as equal here, since string
        /// equality treats two nulls as equal.
        /// </summary>
        public bool EqualById(Address other)
        {
            if (other == null)
                return false;

            return this.ExternalID == other.ExternalID;
        }


        /// <summary>
        /// The deep flag is not used. ExternalID and AddressGDSID are left out. Strings are
        /// compared exactly, so a case or whitespace difference makes the result false.
        /// </summary>
        public bool EqualByVal(Address other, bool deep)
        {
            if (other == null)
                return false;

            if (this.AddressType != other.AddressType) return false;
            if (!Object.Equals(this.PreferenceID, other.PreferenceID)) return false;
            if (!Object.Equals(this.Attn, other.Attn)) return false;
            if (!Object.Equals(this.Street1, other.Street1)) return false;
            if (!Object.Equals(this.Street2, other.Street2)) return false;
            if (!Object.Equals(this.City, other.City)) return false;
            if (!Object.Equals(this.Zip, other.Zip)) return false;
            if (!Object.Equals(this.StateID, other.StateID)) return false;
            if (!Object.Equals(this.CountryID, other.CountryID)) return false;
            if (!Object.Equals(this.DTLastUpdate, other.DTLastUpdate)) return false;

            return true;
        }


        /// <summary>
        /// Copies all fields, including ExternalID.
        /// </summary>
        public Address Clone()
        {
            return Clone(true, true);
        }


        /// <summary>
        /// With clonePKs false the copy has a null ExternalID but still carries AddressGDSID. The
        /// cleansing caches are not copied, so the clone computes its own values on first use.
        /// </summary>
        public Address Clone(bool deep, bool clonePKs)
        {
            Address a = new Address();

            if (clonePKs)
                a.ExternalID = this.ExternalID;

            a.AddressGDSID = this.AddressGDSID;

            a.AddressType = this.AddressType;
            a.PreferenceID = this.PreferenceID;
            a.Attn = this.Attn;
            a.Street1 = this.Street1;
            a.Street2 = this.Street2;
            a.City = this.City;
            a.Zip = this.Zip;
            a.StateID = this.StateID;
            a.CountryID = this.CountryID;
            a.DTLastUpdate = this.DTLastUpdate;

            return a;
        }

        #endregion

        /// <summary>
        /// Delegates with no options, so no bulk session IDs are written.
        /// </summary>
        public override void Serialize(XmlNode nd, bool output)
        {
            Serialize(nd, output, null);
        }
        /// <summary>
        /// Serializes this Address instance.
        /// </summary>
        public void Serialize(XmlNode nd, bool output, IXORSerializationOptions options)
        {
            if (output)
            {
                (options as OrderSerializationOptions).If(r => r.PutBulkSessionIds).Do(r => r.ApplyBulkSession(nd));
                // The XML element names here must match the ones read back below. Attn is written
                // as COFullName on both sides.
                nd.AppendOptionalString("ExternalID", ExternalID);
                nd.AppendOptionalString("AddressGDSID", AddressGDSID);
                nd.AppendOptionalEnum("AddressType", (int)AddressType);
                nd.AppendOptionalInt("PreferenceID", PreferenceID);
                nd.AppendOptionalString("COFullName", Attn);
                nd.AppendOptionalString("Street1", Street1);
                nd.AppendOptionalString("Street2", Street2);
                nd.AppendOptionalString("City", City);
                nd.AppendOptionalString("Zip", Zip);
                nd.AppendOptionalString("StateID", StateID);
                nd.AppendOptionalString("CountryID", CountryID);

                nd.AppendOptionalDateTime("DTLastUpdate", DTLastUpdate);
            }
            else
            {
                ExternalID = nd.GetStringValue("ExternalID");
                // Unlike the DataRow constructor, the XML path also restores AddressGDSID. A
                // missing AddressType element gives UNKNOWN.
                AddressGDSID = nd.GetStringValue("AddressGDSID");
                AddressType = (AddressTypes)nd.GetEnumValue("AddressType", AddressTypes.UNKNOWN);
                PreferenceID = nd.GetIntValue("PreferenceID");
                Attn = nd.GetStringValue("COFullName");
                Street1 = nd.GetStringValue("Street1");
                Street2 = nd.GetStringValue("Street2");
                City = nd.GetStringValue("City");
                Zip = nd.GetStringValue("Zip");
                StateID = nd.GetStringValue("StateID");
                CountryID = nd.GetStringValue("CountryID");
                DTLastUpdate = nd.GetDateTimeValue("DTLastUpdate");
            }
        }

        /// <summary>
        /// Unlike the DataRow constructor, this overload unboxes AddressType and PreferenceID
        /// directly. A DBNull value or a non-Int32 column there throws InvalidCastException, while
        /// DBNull in a string column becomes null through "as". DTLastUpdate and AddressGDSID are
        /// not set.
        /// </summary>
        public void Serialize(DataRow dr, String prefix)
        {
            ExternalID = dr[prefix + "AddressID"] as string;
            AddressType = (AddressTypes)(Int32)dr[prefix + "AddressType"];
            PreferenceID = (Int32)dr[prefix + "PreferenceID"];
            Attn = dr[prefix + "COFullName"] as String;
            Street1 = dr[prefix + "Address1"] as String;
            Street2 = dr[prefix + "Address2"] as String;
            City = dr[prefix + "City"] as String;
            Zip = dr[prefix + "Zip"] as String;
            StateID = dr[prefix + "StateID"] as String;
            CountryID = dr[prefix + "CountryID"] as String;
        }

        public string CleanseCity()
        {
            if (String.IsNullOrEmpty(City))
                return null;

            // Drops everything from the first "(" on, turns hyphens into slashes and trims. "Paris
            // (Orly)" becomes "Paris", and "Saint-Denis" becomes "Saint/Denis". The result is not
            // cached.
            return Regex.Replace(City, @"\(.*", String.Empty).Replace("-","/").Trim();
        }

        public string CleanseAddress()
        {
            // A non-null cache is returned as is. ResetCleanseAddress fills both this value and
            // addressNumber.
            if (addressCleaned != null)
                return addressCleaned;

            ResetCleanseAddress();

            return addressCleaned;
        }

        public string CleanseAddressNumber()
        {
            // Shares the single cleansing pass with CleanseAddress, so calling either one fills
            // both caches.
            if (addressNumber != null)
                return addressNumber;

            ResetCleanseAddress();

            return addressNumber;
        }

        public string CleanseZipCode()
        {
            if (zipCodeCleaned != null)
                return zipCodeCleaned;

            zipCodeCleaned = GetCleaneseZipCode();

            return zipCodeCleaned;
        }

        /// <summary>
        /// Each differing field adds its bit, and Street1 and Street2 share StreetMismatch.
        /// PreferenceID, DTLastUpdate and the IDs are not compared. If only City and AddressType
        /// differ, the result is 4 | 128 = 132, and Identical is not set.
        /// </summary>
        public CompareOutcome CompareTo(Address b)
        {
            CompareOutcome res = CompareOutcome.UNKNOWN;

            if (b == null)
                return CompareOutcome.CannotCompare;

            if (AddressType != b.AddressType)
                res |= CompareOutcome.AddressTypeMismatch;

            if (!Street1.IsEqualTo(b.Street1, true, true))
                res |= CompareOutcome.StreetMismatch;

            if (!Street2.IsEqualTo(b.Street2, true, true))
                res |= CompareOutcome.StreetMismatch;

            if (!City.IsEqualTo(b.City, true, true))
                res |= CompareOutcome.CityMismatch;

            if (!Zip.IsEqualTo(b.Zip, true, true))
                res |= CompareOutcome.ZipMismatch;

            if (!StateID.IsEqualTo(b.StateID, true, true))
                res |= CompareOutcome.StateMismatch;

            if (!CountryID.IsEqualTo(b.CountryID, true, true))
                res |= CompareOutcome.CountryMismatch;

            if (!Attn.IsEqualTo(b.Attn, true, true))
                res |= CompareOutcome.AttnMismatch;

            if (res == CompareOutcome.UNKNOWN)
                res |= CompareOutcome.Identical;

            return res;
        }

        public bool IsMatch(Address other)
        {
            // Only the address-line bits count, so a type-only difference (128 & 126 = 0) still
            // matches, while 132 & 126 = 4 does not. A null other gives 256, which lies outside
            // the mask, so the method returns true.
            int compareRes = (int)CompareTo(other);

            int flags =
                (int) CompareOutcome.AddressMismatch;

            return (compareRes & flags) == 0;
        }

         public static bool IsContaisPoBox(string address)
         {
             // The address has to hold a PO-box number followed by whitespace and a second number.
             // "P.O. Box 123 45678" matches, but "PO Box 123" on its own does not.
             if (String.IsNullOrEmpty(address))
                 return false;

             return poBoxRegex.IsMatch(address);
         }

        public void Update(Address b)
        {
            // Copies the address lines, the type and the attention line only. ExternalID,
            // PreferenceID, DTLastUpdate and AddressGDSID keep their current values. A null b
            // throws.
            Attn = b.Attn;
            AddressType = b.AddressType;
            Street1 = b.Street1;
            Street2 = b.Street2;
            StateID = b.StateID;
            City = b.City;
            Zip = b.Zip;
            CountryID = b.CountryID;
        }

        public string GetDescriptor()
        {
            bool addZip = true;
            // US and CA addresses put the zip after the state. Every other country puts it before
            // the city.
            if (!String.IsNullOrEmpty(CountryID) && (CountryID == "US") || (CountryID == "CA"))
                addZip = false;

            // Parts are appended with trailing separators, and the final TrimEnd strips any
            // trailing commas and spaces. A US example gives "1 Main St, Austin, TX 78701, US",
            // while French values give "5 Rue X, 75001 Paris, FR".
            StringBuilder descriptor = new StringBuilder();

            if (!String.IsNullOrEmpty(Attn))
                descriptor.AppendFormat("{0}, ", Attn);

            if (!String.IsNullOrEmpty(Street1))
                descriptor.AppendFormat("{0}, ", Street1);

            if (!String.IsNullOrEmpty(Street2))
                descriptor.AppendFormat("{0}, ", Street2);

            if (addZip && !String.IsNullOrEmpty(Zip))
                descriptor.AppendFormat("{0} ", Zip);

            if (!String.IsNullOrEmpty(City))
                descriptor.AppendFormat("{0}, ", City);

            if (!String.IsNullOrEmpty(StateID))
                descriptor.AppendFormat("{0} ", StateID);

            if (!addZip && !String.IsNullOrEmpty(Zip))
                descriptor.AppendFormat("{0}, ", Zip);
            
            if (!String.IsNullOrEmpty(CountryID))
                descriptor.AppendFormat("{0}", CountryID);

            // TrimEnd removes ',' and ' ' as single characters, so it also strips such characters
            // at the end of the last value written.
            return descriptor.ToString().TrimEnd(", ".ToCharArray());
        }


        /// <summary>
        /// Uses the same zip placement rule as GetDescriptor, without the attention, street and
        /// country parts. For Austin, TX 78701 in the US it gives "Austin, TX 78701".
        /// </summary>
        public string GetCityStateAndZip()
        {
            bool addZip = true;
            if (!String.IsNullOrEmpty(CountryID) && (CountryID == "US") || (CountryID == "CA"))
                addZip = false;

            StringBuilder descriptor = new StringBuilder();

            if (addZip && !String.IsNullOrEmpty(Zip))
                descriptor.AppendFormat("{0} ", Zip);

            if (!String.IsNullOrEmpty(City))
                descriptor.AppendFormat("{0}, ", City);

            if (!String.IsNullOrEmpty(StateID))
                descriptor.AppendFormat("{0} ", StateID);

            if (!addZip && !String.IsNullOrEmpty(Zip))
                descriptor.AppendFormat("{0}, ", Zip);
            
            return descriptor.ToString().TrimEnd(", ".ToCharArray());
        }

        #region Private Methods

        private void ResetCleanseAddress()
        {
            // The nulls set here are overwritten by the call below, which starts by nulling both
            // outputs itself.
            if (String.IsNullOrEmpty(Street1))
            {
                addressCleaned = null;
                addressNumber = null;
            }

            CleanseAddress(Street1, out addressCleaned, out addressNumber);
        }

        private string GetCleaneseZipCode()
        {
            if (String.IsNullOrEmpty(Zip))
                return null;

            // Removes whitespace and dots, so "K1A 0B1" becomes "K1A0B1" and "123.45" becomes
            // "12345".
            return Regex.Replace(Zip, @"[\s\.]", "");
        }


        /// <summary>
        /// Works on the given text but reads the instance's Zip, City and CountryID. It runs in
        /// this order: zip removal, PO-box normalization, HTML symbols, noise words, punctuation,
        /// number extraction, whitespace collapse, city and country removal, then casing. The order
        /// matters, because noise words are matched before punctuation becomes spaces, so "Street,"
        /// followed by a comma survives.
        /// </summary>
        public void CleanseAddress(string address, out string addressClean, out string number)
        {
            addressClean = null;
            number = null;

            // A null address leaves both outputs null.
            if (address == null)
                return;

            address = Strings.RemoveHtlmTagsAndDoubleSpaces(address);
            address = address.NormalizeApostrophes();
            
            if (!String.IsNullOrEmpty(Zip))
            {
                // The zip text is kept when it directly follows a PO-box marker. Otherwise every
                // occurrence of it is deleted, so with Zip "75001" the text "10 Rue X 75001"
                // becomes "10 Rue X ". Zip goes into the pattern without escaping.
                Match metchZip = Regex.Match(address, String.Format(@"P[\.\s]*O[\.]?\s+(box)?([\b\s\:]*)+({0})", Zip), RegexOptions.IgnoreCase);

                if (!metchZip.Success)
                    address = address.Replace(Zip, String.Empty);
            }

            Match matchPoBox = poBoxRegex.Match(address);

            string poBox = String.Empty;
            string poBoxFrom = String.Empty;
            string zipCode = String.Empty;
            if (matchPoBox.Success)
            {
                poBoxFrom = matchPoBox.Value;
                poBox = matchPoBox.Groups["poBox"].Value;
                // The poBox group holds the marker and box number, and the zip group holds the
                // number after it.
                zipCode = matchPoBox.Groups["zip"].Value;
            }

            if (!String.IsNullOrEmpty(poBox) && !String.IsNullOrEmpty(poBoxFrom))
                address = address.Replace(poBoxFrom, poBox);

            // Rewrites marker variants to one form, so "P.O. Box 12" becomes "PO Box 12". Title
            // casing at the end turns this back into "Po Box", and the last line restores it.
            address = Regex.Replace(address, @"P[\.\s]*O[\.]?\s+(box)?", "PO Box", RegexOptions.IgnoreCase);
            
            string pttrnCharReplace = String.Join("|", HtmlSymbols);
            // Each listed HTML entity is replaced by a space, matched case-insensitively.
            string output1 = Regex.Replace(address, pttrnCharReplace, " ", RegexOptions.IgnoreCase);

            pttrnCharReplace = String.Join("|", NoiseWordsPattern);
            string output2 = Regex.Replace(output1, pttrnCharReplace, " ", RegexOptions.IgnoreCase);

            // Remove non-alphanumerical chars.
            Regex regClean = new Regex(@"[/,.#;:\-\""\?]");
            
            // Slashes, commas, dots, hashes, semicolons, colons, hyphens, quotes and question
            // marks become spaces, so the later whitespace collapse merges them away.
            string address2 = regClean.Replace(output2, " ");

            // remove numbers too to clean up the address.
            Regex regClean2 = new Regex(@"(?<digits>\d+[a-z]?)(\s|$)", RegexOptions.IgnoreCase);

            // A number is digits plus at most one letter, followed by whitespace or the end of the
            // text. "12B Main 5" yields "12B" and "5".
            MatchCollection matches = regClean2.Matches(address2);
            
            // append all numerical values found in the address and remove them an
            // add the ' ' at their position.
            string numbers = null;
            foreach (Match m in matches)
            {
                if (m.Groups["digits"].Success)
                    numbers = numbers + m.Groups["digits"].Value.Trim() + "_";
            }

            if (numbers != null && numbers.EndsWith("_"))
                numbers = numbers.Substring(0, numbers.Length - 1);

            number = numbers;

            if (!String.IsNullOrEmpty(number))
            {
                // Longer numbers are removed first so that a short one does not cut into a longer
                // one. With "5" and "125", removing "5" first would leave "12" behind.
                var sortedIds = number.Split('_').OrderByDescending(s => s.Length);
                addressClean = sortedIds.Aggregate(address2, (current, number1) => current.Replace(number1, " "));
            }

            // When no numbers were found, the punctuation-cleaned text is used as is.
            if (String.IsNullOrEmpty(addressClean))
                addressClean = address2;

            // Collapses the gaps left by the removed words, numbers and punctuation into single
            // spaces.
            addressClean = Regex.Replace(addressClean, @"\s{2,}", " ");

            if (!String.IsNullOrEmpty(City))
            {
                // City is matched literally as a whole word; spaces become \s.
                String pattern2 = String.Format(@"(?<!\w){0}(?!\w)", Regex.Escape(City).Replace(@"\ ", @"\s"));
                Regex regexCity = new Regex(pattern2, RegexOptions.IgnoreCase);

                addressClean = regexCity.Replace(addressClean, String.Empty);
            }

            if (!String.IsNullOrEmpty(CountryID))
            {
                // The country code is inserted without escaping and removed case-insensitively as
                // a whole word. "US" would therefore also remove a standalone "us".
                Regex regExCountryCode = new Regex(String.Format(@"\b{0}\b", CountryID), RegexOptions.IgnoreCase);
                addressClean = regExCountryCode.Replace(addressClean, String.Empty);
            }

            // The text is trimmed, stripped of accents, lowercased and then title-cased, so "MAIN
            // street" ends up as "Main Street".
            addressClean = Strings.ToTitleCase(StandardConverters.RemoveAccents(addressClean.Trim()).ToLower());
            addressClean = addressClean.Replace("Po Box", "PO Box");
        }

        #endregion
    }
}
