// Stand-in of the Android runtime (org.json) for running without a device: a small working JSON
// object and array held in managed memory.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Android.Runtime;

namespace Org.Json
{
	[Register ("org/json/JSONException", DoNotGenerateAcw = true)]
	public class JSONException : Java.Lang.Exception
	{
		public JSONException (string message) : base (message)
		{
		}
	}

	[Register ("org/json/JSONObject", DoNotGenerateAcw = true)]
	public class JSONObject : Java.Lang.Object
	{
		readonly Dictionary<string, Java.Lang.Object> values = new Dictionary<string, Java.Lang.Object> ();

		public JSONObject ()
		{
		}

		protected JSONObject (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		public virtual JSONObject Put (string name, Java.Lang.Object value)
		{
			if (name == null)
				throw new JSONException ("Names must be non-null");
			if (value == null)
				values.Remove (name);
			else
				values [name] = value;
			return this;
		}

		public virtual Java.Lang.Object Get (string name)
			=> name != null && values.TryGetValue (name, out var value) ? value : throw new JSONException ("No value for " + name);

		public virtual string GetString (string name) => Get (name).ToString ();

		public override string ToString ()
			=> "{" + string.Join (",", values.Select (p => Json.Quote (p.Key) + ":" + Json.Write (p.Value))) + "}";
	}

	[Register ("org/json/JSONArray", DoNotGenerateAcw = true)]
	public class JSONArray : Java.Lang.Object
	{
		readonly List<Java.Lang.Object> values = new List<Java.Lang.Object> ();

		public JSONArray ()
		{
		}

		protected JSONArray (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		public virtual JSONArray Put (Java.Lang.Object value)
		{
			values.Add (value);
			return this;
		}

		/// <summary>
		/// An out-of-range index gets this null-value message here, where Android's JSONArray
		/// reports the index as out of range.
		/// </summary>
		public virtual Java.Lang.Object Get (int index)
			=> index >= 0 && index < values.Count && values [index] != null ? values [index] : throw new JSONException ("Value at " + index + " is null.");

		public virtual int Length () => values.Count;

		public override string ToString () => "[" + string.Join (",", values.Select (Json.Write)) + "]";
	}

	static class Json
	{
		internal static string Write (Java.Lang.Object value)
		{
			switch (value) {
			case null: return "null";
			case JSONObject _:
			case JSONArray _:
			case Java.Lang.Number _:
			case Java.Lang.Boolean _:
				return value.ToString ();
			default:
				return Quote (value.ToString ());
			}
		}

		internal static string Quote (string text)
		{
			var sb = new StringBuilder ("\"");
			foreach (var c in text) {
				switch (c) {
				case '"': sb.Append ("\\\""); break;
				case '\\': sb.Append ("\\\\"); break;
				case '\b': sb.Append ("\\b"); break;
				case '\f': sb.Append ("\\f"); break;
				case '\n': sb.Append ("\\n"); break;
				case '\r': sb.Append ("\\r"); break;
				case '\t': sb.Append ("\\t"); break;
				// A forward slash is written as it is here, where Android's org.json writes it as
				// \/.
				default:
					if (c < ' ')
						sb.Append ("\\u").Append (((int) c).ToString ("x4", CultureInfo.InvariantCulture));
					else
						sb.Append (c);
					break;
				}
			}
			return sb.Append ('"').ToString ();
		}
	}
}
