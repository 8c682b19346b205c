/*
 * Converts values and object graphs to and from XML elements, reads typed values out of DataRow
 * columns, and wraps BinaryFormatter and Json.NET conversion. The scalar writers and readers share
 * one convention. A type's MinValue, or Guid.Empty or null, means "absent": writers skip it, and
 * readers return it when the element, attribute or column is missing, so values round-trip through
 * optional elements. IXORSerialize objects are written as an element named after their encoded
 * full type name. On reading, that name is decoded, resolved to a Type through assembly-name
 * probing and a shared cache, and the object is then constructed and filled. The typed scalar
 * helpers format numbers, DateTime and DateTimeOffset values with one fixed en-US culture, so the
 * text does not depend on the device's regional settings.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.ComponentModel;
using System.Collections.Generic;
using System.Collections;
using System.Data;
using System.Linq.Expressions;
using System.Collections.Concurrent;
using System.Runtime.Serialization.Formatters.Binary;
using Dormevel.Mobile.Core.Utils.Serialization.Extensions;
using Newtonsoft.Json;
using System.Net;
using Dormevel.Mobile.Core.Utils.Serialization.Attributes;

namespace Dormevel.Mobile.Core.Utils.Serialization
{
    /// <summary>
    /// Static helpers, many callable as XmlNode or DataRow extension methods; the only shared state
    /// is the culture and the two lookup tables declared further down.
    /// </summary>
    public static class SerializationUtility
    {
        /// <summary>
        /// Culture for formatting and parsing numbers and dates, so a value written on one device
        /// parses back the same on another, e.g. 1.5m is always written "1.5", never "1,5".
        /// </summary>
        private readonly static CultureInfo USCultureInfo;

        static SerializationUtility()
        {
            // Built from en-US with the short date pattern pinned to M/d/yyyy; that pattern is the
            // date half of the DateTime text written and parsed by the date helpers.
            USCultureInfo = new CultureInfo("en-US")
            {
                DateTimeFormat = { ShortDatePattern = "M/d/yyyy" },
            };
        }

        #region ------------- Serialization -----------------

        /// <summary>
        /// Adds a child element holding val as its text, and every other Append helper for single
        /// values funnels into it. A null val adds nothing, while an empty string still adds an
        /// empty element, which GetStringValue later reports as null.
        /// </summary>
        public static void AppendOptionalString(this XmlNode nd, string name, string val)
        {
            if (val == null) return;

            XmlNode child = nd.AppendChild(nd.OwnerDocument.CreateElement(name));
            child.InnerText = val;
        }
		
		/// <summary>
		/// Writes one sibling element per entry, all named name, directly under nd. Null entries
		/// are skipped, so DeserializeStringArray returns the rest without gaps. A null or empty
		/// array writes nothing.
		/// </summary>
		public static void AppendStringArray(XmlNode nd, string name, string[] vals)
		{
			int count = (vals == null)? 0: vals.Length;
			for (int i = 0; i < count; i++)
			{
				AppendOptionalString(nd, name, vals[i]);
			}			
		}

        /// <summary>
        /// Takes the element name from the property the lambda reads, e.g. () =&gt; order.Ids
        /// writes one "Ids" element per item. Unlike AppendArray&lt;T&gt;, it adds no wrapper, so
        /// the items sit directly under nd.
        /// </summary>
        public static void AppendArray(XmlNode nd, Expression<Func<int[]>> propertyFunc)
        {
            string name = GetPropertyName<int[]>(propertyFunc);
            AppendIntArray(nd, name, propertyFunc.Compile().Invoke());
        }

        /// <summary>
        /// Each int is written in en-US form; int.MinValue entries are written as they are, because
        /// this path does not apply the absent-value rule.
        /// </summary>
        public static void AppendIntArray(XmlNode nd, string name, int[] vals)
        {
            int count = (vals == null)? 0: vals.Length;
            for(int i=0; i<count; i++)
            {
                AppendOptionalString(nd, name, vals[i].ToString(USCultureInfo));
            }
        }
		
		/// <summary>
		/// Decimal text keeps the value's scale, e.g. 2.50m is written as "2.50".
		/// </summary>
		public static void AppendDecimalArray(XmlNode nd, string name, decimal[] vals)
		{
			int count = (vals == null)? 0: vals.Length;
			for(int i=0; i<count; i++)
			{
				AppendOptionalString(nd, name, vals[i].ToString(USCultureInfo));
			}			
		}

        /// <summary>
        /// Skips null and IPAddress.None; any other address is written in its standard text form,
        /// such as dotted-quad notation for IPv4.
        /// </summary>
        public static void AppendOptionalIPAddress(XmlNode nd, string name, IPAddress val)
        {
            if (val == null || val == IPAddress.None) return;

            XmlNode child = nd.AppendChild(nd.OwnerDocument.CreateElement(name));
            child.InnerText = val.ToString();
        }

        public static void AppendIPAddressArray(XmlNode nd, string name, IPAddress[] vals)
        {
            int count = (vals == null)? 0: vals.Length;
            for (int i=0; i<count; i++)
            {
                AppendOptionalIPAddress(nd, name, vals[i]);
            }
        }

        /// <summary>
        /// int.MinValue produces no element, and GetIntValue returns int.MinValue for a missing
        /// element, so the sentinel survives the round trip.
        /// </summary>
        public static void AppendOptionalInt(this XmlNode nd, string name, int val)
        {
            if (val == int.MinValue) return;

            AppendOptionalString(nd, name, val.ToString(USCultureInfo));
        }

        /// <summary>
        /// Byte.MinValue is 0, so a zero byte is never written; GetByteValue returns 0 for the
        /// missing element, so the value still reads back as 0.
        /// </summary>
        public static void AppendOptionalByte(XmlNode nd, string name, Byte val)
        {
            if (val == Byte.MinValue) return;

            AppendOptionalString(nd, name, val.ToString(USCultureInfo));
        }

        /// <summary>
        /// SByte.MinValue is -128, so that value is never written; GetSByteValue returns it for the
        /// missing element.
        /// </summary>
        public static void AppendOptionalSByte(XmlNode nd, string name, SByte val)
        {
            if (val == SByte.MinValue) return;

            AppendOptionalString(nd, name, val.ToString(USCultureInfo));
        }

        /// <summary>
        /// Takes any enum value widened to long and omits 0 as well as both integer MinValues, so
        /// an enum's zero member is never written. GetEnumValue on XmlNode then returns the
        /// caller's default in its place.
        /// </summary>
        public static void AppendOptionalEnum(this XmlNode nd, string name, long val)
        {
            if (val == Int32.MinValue ||
                val == Int64.MinValue ||
                val == 0)
                    return;

            AppendOptionalString(nd, name, val.ToString(USCultureInfo));
        }

        /// <summary>
        /// Always writes, including 0 and int.MinValue.
        /// </summary>
        public static void AppendEnum(XmlNode nd, string name, int val)
        {
            AppendOptionalString(nd, name, val.ToString(USCultureInfo));
        }

        /// <summary>
        /// Format "d" writes the underlying integer rather than the member name, e.g. a member
        /// defined as 3 is written "3", and flags 1 and 4 combined are written "5".
        /// </summary>
        public static void AppendEnum<TEnum>(XmlNode nd, string name, TEnum val)
        {
            // TEnum has no enum constraint, so the check happens at run time before anything is
            // written.
            if (!typeof(TEnum).IsEnum) throw new ArgumentException(string.Format("Type {0} is not Enum.", typeof(TEnum).Name));
            AppendOptionalString(nd, name, Enum.Format(typeof(TEnum), val, "d"));
        }

        /// <summary>
        /// Each item becomes an element named "enum" directly under nd, the name
        /// DeserializeEnumArray selects; that reader takes every "enum" child of the node it is
        /// given.
        /// </summary>
        public static void AppendEnumArray<TEnum>(XmlNode nd, TEnum[] vals)
        {
            if (!typeof(TEnum).IsEnum) throw new ArgumentException(string.Format("Type {0} is not Enum.", typeof(TEnum).Name));
            if (vals == null) return;
            int count = vals.Length;
            for(int i=0; i<count; i++)
            {
                AppendEnum(nd, "enum", vals[i]);
            }
        }
        
        /// <summary>
        /// Int64.MinValue means absent; GetLongValue returns it for a missing element.
        /// </summary>
        public static void AppendOptionalLong(this XmlNode nd, string name, long val)
        {
            if (val == Int64.MinValue) return;

            AppendOptionalString(nd, name, val.ToString(USCultureInfo));
        }

        /// <summary>
        /// double.MinValue means absent and is returned by GetDoubleValue when the element is
        /// missing.
        /// </summary>
        public static void AppendOptionalDouble(XmlNode nd, string name, double val)
        {
            if (val == double.MinValue) return;

            AppendOptionalString(nd, name, val.ToString(USCultureInfo));
        }

        /// <summary>
        /// decimal.MinValue means absent and is returned by GetDecimalValue when the element is
        /// missing.
        /// </summary>
        public static void AppendOptionalDecimal(XmlNode nd, string name, decimal val)
        {
            if (val == decimal.MinValue) return;

            AppendOptionalString(nd, name, val.ToString(USCultureInfo));
        }

        /// <summary>
        /// Written in the en-US general format, the M/d/yyyy short date followed by the long time
        /// pattern, so fractions of a second and the DateTimeKind are not kept. DateTime.MinValue
        /// means absent.
        /// </summary>
        public static void AppendOptionalDateTime(this XmlNode nd, string name, DateTime val)
        {
            if (val == DateTime.MinValue) return;

            AppendOptionalString(nd, name, val.ToString(USCultureInfo));
        }
        
        /// <summary>
        /// The default DateTimeOffset text puts the offset after the time, so the offset survives
        /// while sub-second parts are dropped.
        /// </summary>
        public static void AppendOptionalDateTimeOffset(XmlNode nd, string name, DateTimeOffset val)
        {
            if (val == DateTimeOffset.MinValue) return;

            AppendOptionalString(nd, name, val.ToString(USCultureInfo));
        }
        /// <summary>
        /// TimeSpan.ToString() uses the culture-independent constant format, e.g. one day and two
        /// hours become "1.02:00:00", which GetTimeSpanValue parses back.
        /// </summary>
        public static void AppendOptionalTimeSpan(XmlNode nd, string name, TimeSpan val)
        {
            if (val == TimeSpan.MinValue) return;

            AppendOptionalString(nd, name, val.ToString());
        }

        /// <summary>
        /// Writes "True" or "False". There is no absent value, so false is written too.
        /// </summary>
        public static void AppendBool(XmlNode nd, string name, bool val)
        {
            AppendOptionalString(nd, name, val.ToString(USCultureInfo));
        }

        /// <summary>
        /// Guid.Empty means absent; other values are written as 32 hex digits with hyphens.
        /// </summary>
        public static void AppendOptionalGuid(XmlNode nd, string name, Guid val)
        {
            if (val == Guid.Empty) return;

            AppendOptionalString(nd, name, val.ToString());
        }

        /// <summary>
        /// Generic fallback that uses the property name as the element name and val.ToString() as
        /// the text. Only null counts as absent, so value-type sentinels such as int.MinValue are
        /// written. For formattable values ToString() follows the current culture, unlike the typed
        /// helpers. DeserializePropertyVal reads the value back under the same property name.
        /// </summary>
        public static void AppendOptionalProperty<T>(XmlNode nd, Expression<Func<T>> propertyFunc)
        {
            string name = GetPropertyName<T>(propertyFunc);
            // The expression is compiled and run to get the current property value.
            var val = propertyFunc.Compile().Invoke();
            if (val == null) return;
            AppendOptionalString(nd, name, val.ToString());
        }

        #endregion

        #region -------------- Deserialization XmlText ---------------

        /// <summary>
        /// Looks for a child element named name first and falls back to an attribute of that name
        /// only when no such element exists, so an element wins over an attribute. Empty or
        /// whitespace-only text counts as missing and yields null. Non-blank text is returned
        /// untrimmed, e.g. " 5 " stays " 5 ". Every typed XML reader builds on this, so "absent"
        /// and "blank" behave alike for all of them.
        /// </summary>
        public static string GetStringValue(this XmlNode nd, string name)
        {
            if (nd == null) return null;
            XmlNode rootNode = nd != null ? nd[name] : null;
			string val = null;
            if (rootNode != null) val = rootNode != null ? rootNode.InnerText : null;
            else if (nd.Attributes != null && nd.Attributes.Count > 0)
            {				
                rootNode = nd.Attributes[name];
				val = rootNode != null ? rootNode.Value : null; 
            }
			if( val != null && val.Trim() != "" ) return val;
            return null;

        }

        /// <summary>
        /// A missing or blank value returns 0. Any other text must parse as a byte under en-US
        /// rules, or Parse throws.
        /// </summary>
        public static byte GetByteValue(XmlNode nd, string name)
        {
            string val = GetStringValue(nd, name);
            if (val == null) return Byte.MinValue;
            return Byte.Parse(val, USCultureInfo);
        }

        /// <summary>
        /// Like GetByteValue, but a missing value is reported as null, so a stored 0 and no value
        /// can be told apart.
        /// </summary>
        public static byte? GetNullableByteValue(XmlNode nd, string name)
        {
            string val = GetStringValue(nd, name);
            if (val == null) return null;
            return Byte.Parse(val, USCultureInfo);
        }

        public static SByte GetSByteValue(XmlNode nd, string name)
        {
            string val = GetStringValue(nd, name);
            if (val == null) return SByte.MinValue;
            return SByte.Parse(val, USCultureInfo);
        }

        /// <summary>
        /// A missing value returns int.MinValue. Non-numeric text throws FormatException, and text
        /// outside the int range throws OverflowException.
        /// </summary>
        public static int GetIntValue(this XmlNode nd, string name)
        {
            string val = GetStringValue(nd, name);
            if (val == null) return int.MinValue;
            return int.Parse(val, USCultureInfo);
        }

        public static long GetLongValue(this XmlNode nd, string name)
        {
            string val = GetStringValue(nd, name);
            if (val == null) return Int64.MinValue;
            return long.Parse(val, USCultureInfo);
        }

        public static double GetDoubleValue(XmlNode nd, string name)
        {
            string val = GetStringValue(nd, name);
            if (val == null) return double.MinValue;
            return double.Parse(val, USCultureInfo);
        }

        public static decimal GetDecimalValue(XmlNode nd, string name)
        {
            string val = GetStringValue(nd, name);
            if (val == null) return decimal.MinValue;
            return decimal.Parse(val, USCultureInfo);
        }

        /// <summary>
        /// Parses with the en-US culture, so the month-first text written by AppendOptionalDateTime
        /// reads back in the right order.
        /// </summary>
        public static DateTime GetDateTimeValue(this XmlNode nd, string name)
        {
            string val = GetStringValue(nd, name);
            if (val == null) return DateTime.MinValue;
            return DateTime.Parse(val, USCultureInfo);
        }
        
        public static DateTimeOffset GetDateTimeOffsetValue(XmlNode nd, string name)
        {
            string val = GetStringValue(nd, name);
            if (val == null) return DateTimeOffset.MinValue;
            return DateTimeOffset.Parse(val, USCultureInfo);
        }
        
        /// <summary>
        /// A missing value returns TimeSpan.MinValue; present text is expected in the form
        /// AppendOptionalTimeSpan writes.
        /// </summary>
        public static TimeSpan GetTimeSpanValue(XmlNode nd, string name)
        {
            string val = GetStringValue(nd, name);
            if (val == null) return TimeSpan.MinValue;
            return TimeSpan.Parse(val);
        }

        /// <summary>
        /// Leaves val untouched when the value is missing, so the caller's initial value acts as
        /// the default. "0" and "1" map to false and true. Other text goes to bool.Parse, which
        /// accepts true or false in any letter case and throws on anything else, e.g. "yes".
        /// </summary>
        public static void GetBool(XmlNode nd, string name, ref bool val)
        {
            string sbool = GetStringValue(nd, name);
            if (sbool == null) return;
            if (sbool == "0") sbool = "false";
            else if (sbool == "1") sbool = "true";
            val = bool.Parse(sbool);
        }
        /// <summary>
        /// The default is false when the value is missing.
        /// </summary>
        public static bool GetBool(XmlNode nd, string name)
        {
            bool val = false;
            GetBool(nd, name, ref val);
            return val;

        }

        /// <summary>
        /// A missing value returns Guid.Empty. The Guid constructor accepts hyphenated, braced or
        /// plain 32-digit hex text and throws on anything else.
        /// </summary>
        public static Guid GetGuidValue(XmlNode nd, string name)
        {
            string val = GetStringValue(nd, name);
            if (val == null) return Guid.Empty;
            return new Guid(val);
        }

        /// <summary>
        /// Maps the number written by AppendEnum or AppendOptionalEnum onto valDefault's enum type.
        /// A missing element (Int64.MinValue) or Int32.MinValue returns valDefault. Otherwise
        /// Enum.ToObject builds the value and its ToString decides the result. A named member, or a
        /// flags combination that prints as names, is returned. An undefined value prints as
        /// digits, parses as a long and is replaced by valDefault. Example: with members A=1 and
        /// B=2, "2" yields B and "7" yields valDefault; under [Flags], "3" prints "A, B" and is
        /// kept.
        /// </summary>
        public static object GetEnumValue(this XmlNode nd, string name, Enum valDefault)
        {
            long val = GetLongValue(nd, name);
            if (val == Int64.MinValue || val == Int32.MinValue) return valDefault;
            Type enumType = valDefault.GetType();
            object objVal = Enum.ToObject(enumType, val);
            if (long.TryParse(objVal.ToString(), out long resVal)) return valDefault;
            return objVal;
        }

        /// <summary>
        /// The same named-member test, applied to an int already in hand.
        /// </summary>
        public static object GetEnumValue(int val, Enum valDefault)
        {
            if (val == Int32.MinValue || val == Int32.MinValue) return valDefault;
            Type enumType = valDefault.GetType();
            object objVal = Enum.ToObject(enumType, val);
            if (int.TryParse(objVal.ToString(), out int resVal)) return valDefault;
            return objVal;
        }

        /// <summary>
        /// Reads the element or attribute named after the property and converts the text with the
        /// TypeConverter for T, e.g. "42" becomes 42 for an int property. A null node or a blank
        /// value returns default(T), not the MinValue sentinels the typed readers use.
        /// </summary>
        public static T DeserializePropertyVal<T>(XmlNode nd, Expression<Func<T>> propertyFunc)
        {
            if (nd == null) return default(T);
            string name = GetPropertyName<T>(propertyFunc);
            string val = GetStringValue(nd, name);
            if (string.IsNullOrEmpty(val)) return default(T);

            // TypeDescriptor supplies the converter registered for T, such as Int32Converter for
            // int; ConvertFromString throws when the text is not valid for T.
            TypeConverter tc = TypeDescriptor.GetConverter(typeof(T));
            if (tc == null)
                throw new InvalidOperationException(string.Format("Cannot convert to type {0}. Use one of the special methods to deserialize data",
                    new object[0]));
            return (T)tc.ConvertFromString(val);
        }
        #endregion

        #region --------------------- Deserialization DataRow -------------------

        /// <summary>
        /// Returns the column value only when it is a string. A null row, a missing column, DBNull
        /// or a non-string value all give null through the as cast.
        /// </summary>
        public static string GetStringValue(this DataRow dr, string name)
        {
            if (dr == null || !dr.Table.Columns.Contains(name)) return null;
            return dr[name] as string;
        }
        /// <summary>
        /// Every DataRow number reader follows one pattern. A null row, a missing column or DBNull
        /// yields the type's MinValue sentinel, matching the XML readers. Any other value goes
        /// through Convert, which accepts any compatible type as long as the value fits, e.g. an
        /// Int64 column holding 7 reads as 7.0.
        /// </summary>
        public static double GetDoubleValue(DataRow dr, string name)
        {
            object val = (dr == null || !dr.Table.Columns.Contains(name)) ? null : dr[name];
            if ((val == null) || (val == DBNull.Value)) return double.MinValue;
            return Convert.ToDouble(val);
        }
        public static decimal GetDecimalValue(DataRow dr, string name)
        {
            object val = (dr == null || !dr.Table.Columns.Contains(name)) ? null : dr[name];
            if ((val == null) || (val == DBNull.Value)) return decimal.MinValue;
            return Convert.ToDecimal(val);
        }

        /// <summary>
        /// A missing value returns Int32.MinValue; a value outside the int range makes
        /// Convert.ToInt32 throw OverflowException.
        /// </summary>
        public static int GetIntValue(this DataRow dr, string name)
        {
            object val = (dr == null || !dr.Table.Columns.Contains(name))? null: dr[name];
            if ((val == null) || (val == DBNull.Value)) return Int32.MinValue;
            return Convert.ToInt32(val);
        }
        /// <summary>
        /// A missing value returns 0, the same result as a stored 0.
        /// </summary>
        public static Byte GetByteValue(DataRow dr, string name)
        {
            object val = (dr == null || !dr.Table.Columns.Contains(name)) ? null : dr[name];
            if ((val == null) || (val == DBNull.Value)) return Byte.MinValue;
            return Convert.ToByte(val);
        }
        

        public static long GetLongValue(DataRow dr, string name)
        {
            object val = (dr == null || !dr.Table.Columns.Contains(name)) ? null : dr[name];
            if ((val == null) || (val == DBNull.Value)) return Int64.MinValue;
            return Convert.ToInt64(val);
        }

        /// <summary>
        /// A missing value returns Int16.MinValue; GetEnumValue uses this reader for short-based
        /// enums.
        /// </summary>
        public static short GetShortValue(DataRow dr, string name)
        {
            object val = (dr == null || !dr.Table.Columns.Contains(name)) ? null : dr[name];
            if ((val == null) || (val == DBNull.Value)) return Int16.MinValue;
            return Convert.ToInt16(val);
        }

        /// <summary>
        /// Uses a direct cast instead of Convert, so the column must hold a DateTime; any other
        /// stored type throws InvalidCastException.
        /// </summary>
        public static DateTime GetDateTimeValue(this DataRow dr, string name)
        {
            object val = (dr == null || !dr.Table.Columns.Contains(name)) ? null : dr[name];
            if ((val == null) || (val == DBNull.Value)) return DateTime.MinValue;
            return (DateTime)val;
        }

        /// <summary>
        /// Like the XML GetBool, it leaves val unchanged for a missing column or DBNull; a present
        /// value must be a boxed bool.
        /// </summary>
        public static void GetBool(DataRow dr, string name, ref bool val)
        {
            object bit = (dr == null || !dr.Table.Columns.Contains(name)) ? null : dr[name];
            if (!((bit == null) || (bit == DBNull.Value))) { val = (bool)bit; }
        }

        /// <summary>
        /// Uses a direct cast, so the column must hold a Guid; a missing value returns Guid.Empty.
        /// </summary>
        public static Guid GetGuidValue(DataRow dr, string name)
        {
            object val = (dr == null || !dr.Table.Columns.Contains(name)) ? null : dr[name];
            if ((val == null) || (val == DBNull.Value)) return Guid.Empty;
            return (Guid)val;
        }

        /// <summary>
        /// Picks the reader that matches the enum's underlying type, so the column value is
        /// converted to that width before Enum.ToObject. A missing value comes back as that
        /// reader's sentinel. For int-based enums that is Int32.MinValue, which is normally not a
        /// named member and so becomes valDefault. For byte-based enums it is 0, which returns a
        /// member defined as 0 if there is one. In every branch, a result that prints as digits is
        /// replaced by valDefault.
        /// </summary>
        public static object GetEnumValue(this DataRow dataRow, string name, Enum valDefault)
        {
            Type enumType = valDefault.GetType();
            Type enumUnderlyingType = Enum.GetUnderlyingType(enumType);
            if (enumUnderlyingType == typeof(Int32))
            {
                int intVal = GetIntValue(dataRow, name);
                object objIntVal = Enum.ToObject(enumType, intVal);
                if (int.TryParse(objIntVal.ToString(), out int resIntVal)) return valDefault;
                return objIntVal;
            }
            if (enumUnderlyingType == typeof(Int64))
            {
                long longVal = GetLongValue(dataRow, name);
                object objLongVal = Enum.ToObject(enumType, longVal);
                if (long.TryParse(objLongVal.ToString(), out long resLongVal)) return valDefault;
                return objLongVal;
            }
            if (enumUnderlyingType == typeof(Int16))
            {
                short shortVal = GetShortValue(dataRow, name);
                object objShortVal = Enum.ToObject(enumType, shortVal);
                if (short.TryParse(objShortVal.ToString(), out short resShortVal)) return valDefault;
                return objShortVal;
            }
            if (enumUnderlyingType == typeof(Byte))
            {
                byte byteVal = GetByteValue(dataRow, name);
                object objByteVal = Enum.ToObject(enumType, byteVal);
                if (byte.TryParse(objByteVal.ToString(), out byte resByteVal)) return valDefault;
                return objByteVal;
            }
            // Any other underlying type, such as sbyte, ushort, uint or ulong, is read through the
            // long reader.
            long val = GetLongValue(dataRow, name);
            object objVal = Enum.ToObject(enumType, val);
            if (long.TryParse(objVal.ToString(), out long resVal)) return valDefault;
            return objVal;
        }
        /// <summary>
        /// Parses XML text stored in a column and returns its root element. A missing column,
        /// DBNull or a non-string value returns null, and malformed text makes LoadXml throw
        /// XmlException.
        /// </summary>
        public static XmlNode GetXmlNode(DataRow dr, string name)
        {
            object val = (dr == null || !dr.Table.Columns.Contains(name)) ? null : dr[name];
            if ((val == null) || (val == DBNull.Value)||!(val is string)) return null;
            var doc = new XmlDocument();
            // With no resolver, the loader does not fetch external resources, such as DTDs, that
            // the stored text refers to.
            doc.XmlResolver = null;
            doc.LoadXml((string)val);
            return doc.DocumentElement;
        }
        

        #endregion

        #region ----------------- Deserialize objects -------------------

        /// <summary>
        /// Writes obj as a child of nd named after its encoded full type name, which _CreateObject
        /// later decodes to find the type. A nested type such as Ns.Outer+Inner has a '+' that is
        /// not legal in XML names, so EncodeName writes it as _x002B_. A null obj becomes an empty
        /// NullObject element, so it reads back as a null in the same position. The true argument
        /// marks the writing direction of Serialize.
        /// </summary>
        public static void AppendObject(XmlNode nd, IXORSerialize obj, IXORSerializationOptions options = null)
        {
            if (nd == null) return;
            if (obj == null)
            {
                nd.AppendChild(nd.OwnerDocument.CreateElement("NullObject"));
                return;
            }
            XmlNode child = nd.AppendChild(nd.OwnerDocument.CreateElement(XmlConvert.EncodeName(obj.GetType().FullName)));
            // Objects that also implement IXORSerializeEx receive the options; plain IXORSerialize
            // objects get only the node.
            var objEx = obj as IXORSerializeEx;
            if(objEx != null)
            {
                objEx.Serialize(child, true, options);
            } else {
                obj.Serialize(child, true);
            }
        }

        /// <summary>
        /// Appends one element per item under nd, with null items as NullObject elements; a null
        /// sequence writes nothing.
        /// </summary>
        public static void AppendObjectArray(XmlNode nd, IEnumerable<IXORSerialize> objArray, IXORSerializationOptions options = null)
        {
            if (objArray != null)
                foreach (IXORSerialize obj in objArray)
                {
                    AppendObject(nd, obj, options);
                }
        }

        /// <summary>
        /// Writes one "Byte" element per byte holding its decimal value, e.g. {0, 255} becomes two
        /// elements with texts "0" and "255".
        /// </summary>
        public static void AppendByteArray(XmlNode nd, Byte[] byteArray)
        {
            int count = byteArray != null ? byteArray.Length : 0;
            for (int i = 0; i < count; i++)
            {
                XmlElement nn = (XmlElement)nd.AppendChild(nd.OwnerDocument.CreateElement("Byte"));
                nn.InnerText = byteArray[i].ToString(); 
            }
            
        }

        /// <summary>
        /// Wraps the object in a new document under a "root" element and returns that root;
        /// DeserializeObject(root) reads it back because it takes the first element child. A null
        /// obj returns null.
        /// </summary>
        public static XmlNode SerializeObject(IXORSerialize obj, IXORSerializationOptions options = null)
        {
            if (obj == null) return null;
            XmlDocument objDoc = new XmlDocument();
            XmlNode root = objDoc.CreateElement("root");
            objDoc.AppendChild(root);
            AppendObject(root, obj, options);
            return root;
        }

        /// <summary>
        /// An empty sequence gives an empty root, which DeserializeObjectArray turns into null.
        /// </summary>
        public static XmlNode SerializeObjectArray(IEnumerable<IXORSerialize> objArray, IXORSerializationOptions options = null)
        {
            if (objArray == null) return null;
            XmlDocument objDoc = new XmlDocument();
            XmlNode root = objDoc.CreateElement("root");
            objDoc.AppendChild(root);
            AppendObjectArray(root, objArray, options);
            return root;

        }

        /// <summary>
        /// Values that implement IXORSerialize are written as full objects inside each Entry, and
        /// other values as their ToString text. A null dictionary returns null.
        /// </summary>
        public static XmlNode SerializeObjectDictionary<TKey, TVal>(IDictionary<TKey, TVal> dictionary, IXORSerializationOptions options = null)
        {
            if (dictionary == null) return null;
            XmlDocument objDoc = new XmlDocument();
            XmlNode root = objDoc.CreateElement("root");
            // The test uses the declared TVal, so a dictionary declared with object values takes
            // the ToString branch even when its values implement IXORSerialize.
            if (typeof(IXORSerialize).IsAssignableFrom(typeof(TVal)))
            {
                AppendXorSerializableDictionary<TKey>(root,
                    dictionary.Select(p => new KeyValuePair<TKey, IXORSerialize>(p.Key,(IXORSerialize)p.Value)),
                    options);
            }
            else
            {
                AppendObjectDictionary<TKey, TVal>(root, dictionary);
            }
            return root;
        }

        /// <summary>
        /// Writes one Entry per pair, with the key's ToString in a Key attribute and the value's
        /// ToString as the text. DeserializeObjectDictionary converts both back with
        /// Convert.ChangeType, so keys and values need string forms Convert can parse.
        /// </summary>
        public static void AppendObjectDictionary<TKey, TVal>(XmlNode nd, IDictionary<TKey, TVal> dictionary)
        {
            if (dictionary == null) return;

            foreach (KeyValuePair<TKey, TVal> pair in dictionary)
            {
                var child = nd.CreateChild("Entry");
                child.AddAttribute("Key", pair.Key.ToString());
                child.InnerText = pair.Value.ToString();
            }
        }

        /// <summary>
        /// Each Entry holds the Key attribute and one type-named element per array item, the layout
        /// DeserializeObjectArrayDictionary reads. A null or empty array leaves an Entry with no
        /// children, which reads back as an empty array.
        /// </summary>
        public static void AppendXorSerializableArrayDictionary<TKey>(XmlNode nd, 
            IEnumerable<KeyValuePair<TKey, IXORSerialize[]>> dictionary, IXORSerializationOptions options = null)
        {
            if (dictionary == null) return;

            foreach (KeyValuePair<TKey, IXORSerialize[]> pair in dictionary)
            {
                var child = nd.CreateChild("Entry");
                child.AddAttribute("Key", pair.Key.ToString());
                SerializationUtility.AppendObjectArray(child, pair.Value, options);
            }
        }

        /// <summary>
        /// Each Entry holds the Key attribute and a single object element, or NullObject for a null
        /// value; DeserializeObjectDictionary reads the first element child of each Entry.
        /// </summary>
        public static void AppendXorSerializableDictionary<TKey>(XmlNode nd, 
            IEnumerable<KeyValuePair<TKey, IXORSerialize>> dictionary, IXORSerializationOptions options = null)
        {
            if (dictionary == null) return;

            foreach (KeyValuePair<TKey, IXORSerialize> pair in dictionary)
            {
                var child = nd.CreateChild("Entry");
                child.AddAttribute("Key", pair.Key.ToString());
                SerializationUtility.AppendObject(child, pair.Value, options);
            }
        }

        /// <summary>
        /// Adds a wrapper element named after the property and writes the object element inside it,
        /// e.g. () =&gt; Customer gives a Customer element containing the type-named element.
        /// Deserialize&lt;T&gt;(nd, () =&gt; Customer) finds the same wrapper. A null object leaves
        /// a NullObject inside the wrapper.
        /// </summary>
        public static void Append<T>(XmlNode nd, Expression<Func<T>> objectFunc, IXORSerializationOptions options = null) where T : IXORSerialize
        {
            string name = GetPropertyName<T>(objectFunc);
            T obj = objectFunc.Compile().Invoke();
            AppendObject(nd.CreateChild(name), obj, options);
        }

        /// <summary>
        /// Uses the same wrapper layout for arrays. A null array writes no wrapper, and
        /// DeserializeArray&lt;T&gt; then returns an empty array, the same result as for an empty
        /// one.
        /// </summary>
        public static void AppendArray<T>(XmlNode nd, Expression<Func<T[]>> objectFunc, IXORSerializationOptions options = null) where T : IXORSerialize
        {
            string name = GetPropertyName<T[]>(objectFunc);
            var obj = objectFunc.Compile().Invoke();
            if (obj != null)
            {
                // Converting to IXORSerialize[] lets the typed array pass to AppendObjectArray.
                var xorSerializers = obj.Cast<IXORSerialize>().ToArray();
                AppendObjectArray(nd.CreateChild(name), xorSerializers, options);
            }                        
        }

        /// <summary>
        /// Turns an element written by AppendObject back into an object. A decoded name is resolved
        /// once and then kept in _typesCache. Only successful lookups are cached, so an unresolved
        /// name is probed again on every call. A constructor taking the XmlNode is preferred;
        /// otherwise the parameterless constructor runs and Serialize(nd, false) fills the new
        /// object.
        /// </summary>
        private static IXORSerialize _CreateObject(XmlNode nd)
        {
            string name = XmlConvert.DecodeName(nd.Name);
            if( name == "NullObject" ) return null;

            if (!_typesCache.TryGetValue(name, out Type t))
            {
		        // Tries successively shorter dotted prefixes of the full name as the assembly
		        // name, stopping at the first hit or when no dot is left. For "Co.Lib.Item" it
		        // tries "Co.Lib.Item,Co.Lib", then "Co.Lib.Item,Co". Starting each search at pos-1
		        // skips the dot found last time, and a dot at index 0 ends the loop.
		        int pos = name.Length;
		        do
		        {
			        pos = name.LastIndexOf('.', pos-1);
			        if( pos > 0 )
			        {
				        string assemblyName = name.Substring(0, pos);
				        // A prefix listed in dAsemblyMapping is replaced by the mapped assembly
				        // name before the lookup, so a type whose namespace prefix differs from
				        // its assembly name can still resolve.
				        if( dAsemblyMapping.ContainsKey(assemblyName) ) 
					        assemblyName = dAsemblyMapping[assemblyName];

				        t = Type.GetType(name + "," + assemblyName);
			        }
		        }
		        while(t == null && pos > 0);

                if (t != null) _typesCache[name] = t;
	        }

            // Rejects a resolved type that does not implement IXORSerialize before any of its
            // constructors run.
            if (t != null && !typeof(IXORSerialize).IsAssignableFrom(t))
                throw new InvalidOperationException(string.Format("Type {0} does not implement IXORSerialize.", name));

			ConstructorInfo ci = t.GetConstructor(new Type[] {typeof(XmlNode)});
			if( ci != null ) return ci.Invoke(new Object[] {nd}) as IXORSerialize;

            ci = t.GetConstructor(Type.EmptyTypes);
            IXORSerialize newObj = (IXORSerialize)(ci.Invoke(null));
            // false marks the reading direction, the counterpart of the true passed by
            // AppendObject.
            newObj.Serialize(nd, false);
            return newObj;

        }

        /// <summary>
        /// Collects only the "Byte" children, skipping any others, and converts each text with
        /// Convert.ToByte. Returns null when there are none, so an empty array written by
        /// AppendByteArray reads back as null.
        /// </summary>
        public static Byte[] DeserializeByteArray(XmlNode nd)
        {
            if (nd == null) return null;
            int count = nd != null ? nd.ChildNodes.Count : 0;
            
            List<byte> ret = new List<byte>();

            for(int i=0; i<count; i++)
            {
                if (nd.ChildNodes[i].Name != "Byte")
                    continue;
                ret.Add(Convert.ToByte(nd.ChildNodes[i].InnerText));
            }

            return (ret.Count == 0) ? null : ret.ToArray();
        }

        /// <summary>
        /// Collects the text of every direct child named name, in document order, and returns null
        /// when none match. Blank text is kept here, unlike in GetStringValue.
        /// </summary>
        public static string[] DeserializeStringArray(XmlNode nd, string name)
        {
            int count = nd != null ? nd.ChildNodes.Count : 0;
            ArrayList retary = new ArrayList();

            for(int i=0; i<count; i++)
            {
                XmlNode node_i = nd.ChildNodes[i];
                if (node_i == null || node_i.Name != name)
                    continue;

                retary.Add(node_i.InnerText);
            }
            return (retary.Count == 0) ? null : (string[])retary.ToArray(typeof(string));
        }

        /// <summary>
        /// Takes the element name from the property, matching the name AppendArray uses when
        /// writing.
        /// </summary>
        public static T[] DeserializeElementaryTypesArray<T>(XmlNode nd, Expression<Func<T[]>> propertyFunc) where T : IFormattable
        {
            string name = GetPropertyName<T[]>(propertyFunc);
            return DeserializeElementaryTypesArray<T>(nd, name);
        }

        /// <summary>
        /// Sizes the result for every child node as an upper bound, fills only the matching ones,
        /// then trims. With 5 children of which 3 match, the first 3 slots are copied into a new
        /// 3-element array. Conversion uses the invariant culture, which reads plain numbers
        /// written in en-US form the same way.
        /// </summary>
        public static T[] DeserializeElementaryTypesArray<T>(XmlNode nd, string name) where T : IFormattable
        {
            int count = nd != null ? nd.ChildNodes.Count : 0;
            T[] retary = new T[count];
            int j = 0;

            for (int i = 0; i < count; i++)
            {
                XmlNode node_i = nd.ChildNodes[i];
                if (node_i == null || node_i.Name != name)
                    continue;

                retary[j++] = (T)Convert.ChangeType(node_i.InnerText, typeof(T), CultureInfo.InvariantCulture);
            }
            if (j == count)
                return retary;

            T[] newAry = new T[j];
            Array.Copy(retary, newAry, j);
            return newAry;
        }

        /// <summary>
        /// Selects outer elements by the XPath nameOuter and collects the text of each one's
        /// nameInner children. An outer element with no inner ones becomes a null entry, and no
        /// outer elements give null. Two outer elements holding "a","b" and nothing give
        /// [["a","b"], null].
        /// </summary>
        public static string[][] DeserializeStringArrays(XmlNode nd, string nameOuter, string nameInner)
        {
            XmlNodeList nlOuter = nd.SelectNodes(nameOuter);
            int count = nlOuter != null ? nlOuter.Count : 0;
            if (count == 0) return null;

            List<string>[] tmp = new List<string>[count];

            for (int i = 0; i < count; i++)
            {
                tmp[i] = new List<string>();
                XmlNodeList nlInner = nlOuter[i].SelectNodes(nameInner);
                if (nlInner == null || nlInner.Count == 0) continue;
                for (int j = 0; j < nlInner.Count; j++)
                {
                    tmp[i].Add(nlInner[j].InnerText);
                }
            }
            

            string[][] retArray = new string[nlOuter.Count][];
            for (int i = 0; i < count; i++)
            {
                retArray[i] = (tmp[i].Count == 0) ? null : tmp[i].ToArray();
            }
            return retArray;
        }    

        /// <summary>
        /// Returns the object for the first element child of nd, skipping text, whitespace and
        /// comments. It is the inverse of SerializeObject and of each wrapper written by Append. A
        /// node without element children gives null.
        /// </summary>
        public static IXORSerialize DeserializeObject(XmlNode nd)
        {
            if (nd == null) return null;
            int count = nd.ChildNodes.Count;

            for (int i = 0; i < count; i++)
            {                
                if (nd.ChildNodes[i] is XmlElement)
                    return _CreateObject(nd.ChildNodes[i]);
            }
            return null;
        }

        /// <summary>
        /// A NullObject element yields null; a stored type that is not T throws
        /// InvalidCastException.
        /// </summary>
        public static T Deserialize<T>(XmlNode nd) where T : IXORSerialize
        {
            return (T)DeserializeObject(nd);
        }

        public static T Deserialize<T>(XmlNode nd, Expression<Func<T>> objectFunc) where T : IXORSerialize
        {
            string name = GetPropertyName<T>(objectFunc);
            // nd[name] finds the wrapper element written by Append; when it is missing the indexer
            // gives null, and so does the result.
            return Deserialize<T>(nd[name]);
        }

        /// <summary>
        /// Each element child becomes one entry in document order, with NullObject elements as null
        /// entries. No element children give null, not an empty array.
        /// </summary>
        public static IXORSerialize[] DeserializeObjectArray(XmlNode nd)
        {
            if (nd == null) return null;
            int count = nd.ChildNodes.Count;
            var ret = new List<IXORSerialize>();
            for (int i = 0; i < count; i++)
            {
                if (nd.ChildNodes[i] is XmlElement)
                    ret.Add(_CreateObject(nd.ChildNodes[i]));
            }
            return (ret.Count == 0) ? null : ret.ToArray();
        }

        /// <summary>
        /// Copies into an array of elType so callers get a typed array; every item must be
        /// assignable to elType or CopyTo throws.
        /// </summary>
        public static Array DeserializeObjectArray(XmlNode nd, Type elType)
        {
            if (nd == null) return null;
            IXORSerialize[] arObj = DeserializeObjectArray(nd);
            int count = arObj != null ? arObj.Length : 0;
            if (count == 0) return null;
            Array ret = Array.CreateInstance(elType, count);
            arObj.CopyTo(ret, 0);
            return ret;
        }

        /// <summary>
        /// Returns null for a null node but an empty dictionary for a node without children. Each
        /// child is read as an Entry. Its Key attribute is converted to TKey with
        /// Convert.ChangeType, and its element children become the TVal array, an empty one when
        /// there are none. Dictionary.Add throws on a repeated key.
        /// </summary>
        public static IDictionary<TKey, TVal[]> DeserializeObjectArrayDictionary<TKey,TVal>(XmlNode nd)
        {
            var dic = new Dictionary<TKey, TVal[]>();
            if (nd == null) return null;
            int count = nd.ChildNodes.Count;
            if (count == 0) return dic;
            Func<XmlNode, TVal[]> func =
                node => (SerializationUtility.DeserializeObjectArray(node) ?? new IXORSerialize[0]).Cast<TVal>().ToArray();
            
            for(int i=0; i<count; i++)
            {
                var child = nd.ChildNodes[i];
                dic.Add((TKey)Convert.ChangeType(child.Attributes["Key"].Value, typeof(TKey)), func(child));
            }
            return dic;
        }

        /// <summary>
        /// Uses the same Entry layout. IXORSerialize value types are read from each Entry's first
        /// element child, and other types from its text through Convert.ChangeType. For TKey and
        /// TVal both int, an Entry with Key "3" and text "12" becomes 3 mapped to 12.
        /// </summary>
        public static IDictionary<TKey, TVal> DeserializeObjectDictionary<TKey,TVal>(XmlNode nd)
        {
            var dic = new Dictionary<TKey, TVal>();
            if (nd == null) return null;
            int count = nd.ChildNodes.Count;
            if (count == 0) return dic;
            Func<XmlNode, TVal> func = null;
            if (typeof(IXORSerialize).IsAssignableFrom(typeof(TVal)))
            {
                func = node => (TVal)DeserializeObject(node);
            }
            else
            {
                func = node => (TVal)Convert.ChangeType(node.InnerText, typeof(TVal));
            }
            for (int i = 0; i < count; i++)
            {
                var child = nd.ChildNodes[i];
                dic.Add((TKey)Convert.ChangeType(child.Attributes["Key"].Value, typeof(TKey)), func(child));
            }
            return dic;
        }

        /// <summary>
        /// Unlike DeserializeObjectArray, it returns an empty array rather than null when there are
        /// no elements; an element of another type makes the cast to T throw.
        /// </summary>
        public static T[] DeserializeArray<T>(XmlNode nd) where T : IXORSerialize
        {
			var objArry = DeserializeObjectArray(nd);
			if( objArry == null ) 
				return new T[0];
            return objArry.Cast<T>().ToArray();
        }

		public static IEnumerable<T> DeserializeEnumerable<T>(XmlNode nd, string name) where T : IXORSerialize
        {
			// nd[name] selects the wrapper written by AppendArray<T>; a missing wrapper gives an
			// empty sequence.
			return DeserializeArray<T>(nd[name]);
		}
		
		public static IEnumerable<T> DeserializeEnumerable<T>(XmlNode nd, Expression<Func<IEnumerable<T>>> enumerableFunc) where T : IXORSerialize
		{
			string name = GetPropertyName<IEnumerable<T>>(enumerableFunc);
			return DeserializeArray<T>(nd[name]);
		}

        public static T[] DeserializeArray<T>(XmlNode nd, Expression<Func<T[]>> arrayFunc) where T : IXORSerialize
        {			
            string name = GetPropertyName<T[]>(arrayFunc);
            // Reads the wrapper named after the array property, the same name AppendArray<T>
            // writes.
            return DeserializeArray<T>(nd[name]);
        }

        /// <summary>
        /// Reads every "enum" child written by AppendEnumArray. Enum.Parse accepts the numeric text
        /// written there as well as member names, and an undefined number still becomes an enum
        /// value. A null node gives null; no children give an empty array.
        /// </summary>
        public static TEnum[] DeserializeEnumArray<TEnum>(XmlNode nd)
        {
            if (nd == null) return null;
            if (!typeof(TEnum).IsEnum) throw new ArgumentException(string.Format("Type {0} is not Enum.", typeof(TEnum).Name));
            return nd.SelectNodes("enum").Cast<XmlElement>().Select(e => (TEnum)Enum.Parse(typeof(TEnum), e.InnerText)).ToArray();
        }

        #endregion

        #region ----------------- Global private Variables -------------

        /// <summary>
        /// Maps a namespace prefix to the assembly name _CreateObject should try for it; it holds a
        /// single entry.
        /// </summary>
        private static readonly Dictionary<string, string> dAsemblyMapping = new Dictionary<string, string> 
        { 
            {"OTACommon", "ATPCOCommon"}
        };

        /// <summary>
        /// Cache from decoded type names to resolved Types, filled by _CreateObject; the concurrent
        /// implementation lets parallel reads and additions work without extra locking.
        /// </summary>
        private static readonly IDictionary<string, Type> _typesCache = new ConcurrentDictionary<string, Type>();

        #endregion

        /// <summary>
        /// Reads one object graph from the bytes with BinaryFormatter and casts it to T; a result
        /// of another type throws InvalidCastException. The stream is disposed after reading.
        /// </summary>
        public static T DeserializeFromByteArray<T>(byte[] source)
        { 
            var bf = new BinaryFormatter();
            using (var ms = new MemoryStream(source))
            {
                return (T)bf.Deserialize(ms);
            }
        }

        /// <summary>
        /// The as cast gives null, instead of throwing, when the stored graph is not a T[].
        /// </summary>
        public static T[] DeserializeArrayFromByteArray<T>(byte[] source)
        {
            var bf = new BinaryFormatter();
            using (var ms = new MemoryStream(source))
            {
                return bf.Deserialize(ms) as T[];
            }
        }

        #region ---------------------- Cast Methods --------------------


        /// <summary>
        /// Allows to cast from IXORSerialize to the given type without knowing it at compilation time
        /// </summary>
        /// <typeparam name="T">Type we want te results to be casted to</typeparam>
        /// <param name="obj">Object to cast</param>
        /// <returns></returns>
        public static T Cast<T>(IXORSerialize obj)
        {
            return (T)obj;
        }

        /// <summary>
        /// Allows to cast from IXORSerialize to the given type without knowing it at compilation time
        /// </summary>
        /// <typeparam name="T">Type we want te results to be casted to</typeparam>
        /// <param name="obj">Object to cast</param>
        /// <returns></returns>
        public static T[] Cast<T>( IXORSerialize[] obj )
        {
			if( obj == null ) return null;
            T[] retObj = new T[obj.Length];
            for (int i = 0; i < retObj.Length; i++)
            {
                retObj[i] = (T)obj[i];
            }
            return retObj;
        }

        /// <summary>
        /// Allows to cast from IXORSerialize to the given type without knowing it at compilation time
        /// </summary>
        /// <typeparam name="T">Type we want te results to be casted to</typeparam>
        /// <param name="obj">Object to cast</param>
        /// <returns></returns>
        public static T[,] Cast<T>(IXORSerialize[,] obj)
        {
			if( obj == null ) return null;
            // Keeps both dimensions of the source; each element is cast on its own, so one element
            // of the wrong type throws InvalidCastException.
            T[,] retObj = new T[obj.GetLength(0), obj.GetLength(1)];
            for (int i = 0; i < retObj.GetLength(0); i++)
            {
                for (int j = 0; j < retObj.GetLength(1); j++)
                {
                    retObj[i, j] = (T)obj[i, j];
                }
            }
            return retObj;
        }

        /// <summary>
        /// Allows to cast from IXORSerialize to the given type without knowing it at compilation time
        /// </summary>
        /// <typeparam name="T">Type we want te results to be casted to</typeparam>
        /// <param name="obj">Object to cast</param>
        /// <returns></returns>
        public static T[][] Cast<T>(IXORSerialize[][] obj)
        {
			if( obj == null ) return null;
            // Inner arrays go through the one-dimensional overload, so a null inner array stays
            // null.
            T[][] retObj = new T[obj.Length][];
            for (int i = 0; i < retObj.Length; i++)
            {
                retObj[i] = Cast<T>(obj[i]);
            }
            return retObj;
        }

        /// <summary>
        /// Allows to cast from IXORSerialize to the given type without knowing it at compilation time
        /// </summary>
        /// <typeparam name="T">Type we want te results to be casted to</typeparam>
        /// <param name="obj">Object to cast</param>
        /// <returns></returns>
		public static T[][,] Cast<T>(IXORSerialize[][,] obj)
		{
			if( obj == null ) return null;
			// Each rectangular inner array goes through the two-dimensional overload, which keeps
			// a null one null.
			var retObj = new T[obj.Length][,];
			for( int i = 0; i < retObj.Length; i++ )
			{
				retObj[i] = Cast<T>( obj[i] );
			}
			return retObj;
		}

        /// <summary>
        /// Allows to cast from IXORSerialize to the given type without knowing it at compilation time
        /// </summary>
        /// <typeparam name="T">Type we want te results to be casted to</typeparam>
        /// <param name="obj">Object to cast</param>
        /// <returns></returns>
        public static T[,][] Cast<T>(IXORSerialize[,][] obj)
        {
			if( obj == null ) return null;
            // Keeps the outer rectangular shape and converts each jagged cell through the
            // one-dimensional overload.
            T[,][] retObj = new T[obj.GetLength(0), obj.GetLength(1)][];
            for (int i = 0; i < retObj.GetLength(0); i++)
            {
                for (int j = 0; j < retObj.GetLength(1); j++)
                {
                    retObj[i, j] = Cast<T>(obj[i, j]);
                }
            }
            return retObj;
        }

        /// <summary>
        /// Allows to cast from IXORSerialize to the given type without knowing it at compilation time
        /// </summary>
        /// <typeparam name="T">Type we want te results to be casted to</typeparam>
        /// <param name="obj">Object to cast</param>
        /// <returns></returns>
        public static T[,,] Cast<T>(IXORSerialize[,,] obj)
        {
			if( obj == null ) return null;
            // Casts every cell of all three dimensions, keeping each length.
            T[,,] retObj = new T[obj.GetLength(0), obj.GetLength(1), obj.GetLength(2)];
            for (int i = 0; i < retObj.GetLength(0); i++)
            {
                for (int j = 0; j < retObj.GetLength(1); j++)
                {
                    for (int k = 0; k < retObj.GetLength(2); k++)
                    {
                        retObj[i, j, k] = (T)obj[i, j, k];
                    }
                }
            }
            return retObj;
        }

        /// <summary>
        /// Allows to cast from IXORSerialize to the given type without knowing it at compilation time
        /// </summary>
        /// <typeparam name="T">Type we want te results to be casted to</typeparam>
        /// <param name="obj">Object to cast</param>
        /// <returns></returns>
        public static T[][][] Cast<T>(IXORSerialize[][][] obj)
        {
			if( obj == null ) return null;
			// Each element is a jagged array handled by the T[][] overload, which in turn uses the
			// one-dimensional one.
			T[][][] retObj = new T[obj.Length][][];
            for (int i = 0; i < retObj.Length; i++)
            {
                retObj[i] = Cast<T>(obj[i]);
            }
            return retObj;
        }
        #endregion
        #region ---------------------- Parsing methods -----------------
        /// <summary>
        /// Matches names case-insensitively, e.g. "active" finds a member named Active. It returns
        /// defaultValue whenever Enum.Parse throws ArgumentException: for unknown names, empty or
        /// whitespace text, a null string (ArgumentNullException derives from ArgumentException),
        /// or a TEnum that is not an enum. Numeric text such as "42" is accepted even when no
        /// member has that value.
        /// </summary>
        public static TEnum TryParseEnum<TEnum>(string enumValue, TEnum defaultValue) 
        {
            try
            {
                return ((TEnum)Enum.Parse(typeof(TEnum), enumValue, true));
            }
            catch (ArgumentException)
            {
                return defaultValue;
            }
        }
        #endregion
        /// <summary>
        /// Returns the name of the property the lambda reads, e.g. () =&gt; order.Lines gives
        /// "Lines"; writers and readers that use it agree on element names. A body that is not a
        /// member access fails the cast with InvalidCastException. A field access yields no
        /// PropertyInfo and throws the ArgumentException.
        /// </summary>
        private static string GetPropertyName<T>(Expression<Func<T>> propertyFunc)
        {
			var info = ( ( (MemberExpression)propertyFunc.Body ).Member as PropertyInfo );
			if( info == null )
			{
                throw new ArgumentException("The lambda expression 'propertyFunc' should point to a valid Property");
            }

            return info.Name;
        }

        /// <summary>
        /// T must carry the JsonSerializable attribute. The check runs before the input is looked
        /// at, so a missing attribute throws even for empty input; null or empty json then returns
        /// null.
        /// </summary>
        public static T DeserializeJson<T>(string json) where T : class
        {
            CheckAttribute(typeof(T), typeof(JsonSerializable));
            if (string.IsNullOrEmpty(json)) return default(T);
            return JsonConvert.DeserializeObject<T>(json);
        }
        /// <summary>
        /// Applies the same attribute check, and a null source returns null without calling
        /// Json.NET.
        /// </summary>
        public static string SerializeJson<T>(T source) where T : class
        {
            CheckAttribute(typeof(T), typeof(JsonSerializable));
            if (source == null) return null;
            return JsonConvert.SerializeObject(source);
        }
        /// <summary>
        /// Copies through a JSON round trip with Json.NET's default settings and no attribute
        /// check. Only members Json.NET serializes survive, and a null input serializes to "null",
        /// which deserializes to null.
        /// </summary>
        public static T CloneByJsonSerialization<T>(T input) where T : class
        {
            string json = JsonConvert.SerializeObject(input);
            return JsonConvert.DeserializeObject<T>(json);
        }

        /// <summary>
        /// Attribute.GetCustomAttribute also searches base classes, so the attribute on a base type
        /// satisfies the check; a missing attribute throws InvalidOperationException naming both
        /// types.
        /// </summary>
        private static void CheckAttribute(Type type, Type attribute)
        { 
          var attr = Attribute.GetCustomAttribute(type, attribute);
          if (attr == null)
            throw new InvalidOperationException(string.Format("{0} attribute is missing for class {1}", attribute.Name, type.Name));
        }
    }
}
