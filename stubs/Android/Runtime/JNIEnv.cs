// Stand-in of the Android runtime (JNI environment) for running without a device: a Java object is a
// plain managed record reached through handles; its methods act by name and JNI signature.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace Android.Runtime
{
	public static partial class JNIEnv
	{
		// A Java object: its class, the value it wraps (string, array, list, boxed number), what its
		// setters and fields stored, and the managed peer bound to it.
		internal sealed class JavaObject
		{
			public string Class;
			public string Named;    // set when the object is a class: the class it stands for
			public object Value;
			public readonly Dictionary<string, object> Values = new Dictionary<string, object> ();
			public IJavaObject Peer;
			public IntPtr PeerHandle;
		}

		sealed class Member
		{
			public string Class, Name, Signature, Return;
			public string [] Params;
			public bool IsStatic;
		}

		const string InstanceKey = "getInstance()";

		// Java methods of library classes that do more than the rules below, by "class.name(signature)"
		static readonly Dictionary<string, Func<JavaObject, object [], object>> javaMethods = CalendarLibrary.Methods ();

		static long last = 0x10000;
		static readonly object sync = new object ();
		internal static object Sync => sync;
		static readonly Dictionary<IntPtr, JavaObject> refs = new Dictionary<IntPtr, JavaObject> ();
		static readonly Dictionary<IntPtr, Member> members = new Dictionary<IntPtr, Member> ();
		static readonly Dictionary<string, IntPtr> memberIds = new Dictionary<string, IntPtr> ();
		static readonly Dictionary<string, JavaObject> classes = new Dictionary<string, JavaObject> ();

		// Handles

		static IntPtr NewRef (JavaObject o)
		{
			if (o == null)
				return IntPtr.Zero;
			lock (sync) {
				var h = (IntPtr) (++last);
				refs [h] = o;
				return h;
			}
		}

		/// <summary>
		/// A handle that was never issued or was already deleted gives null here, where JNI's
		/// behaviour for a bad reference is undefined.
		/// </summary>
		internal static JavaObject Get (IntPtr h)
		{
			if (h == IntPtr.Zero)
				return null;
			lock (sync)
				return refs.TryGetValue (h, out var o) ? o : null;
		}

		static JavaObject ClassObject (string name)
		{
			lock (sync) {
				if (!classes.TryGetValue (name, out var c))
					classes [name] = c = new JavaObject { Class = "java/lang/Class", Named = name };
				return c;
			}
		}

		internal static IntPtr NewObject (string className, object value) => NewRef (new JavaObject { Class = className, Value = value });

		internal static object GetValue (IntPtr h) => Get (h)?.Value;

		internal static IntPtr NewObjectFor (IJavaObject peer)
		{
			var h = NewObject (ClassNameOf (peer.GetType ()), null);
			Bind (h, peer);
			return h;
		}

		internal static void Bind (IntPtr h, IJavaObject peer)
		{
			lock (sync) {
				var o = Get (h);
				if (o != null && o.Peer == null) {
					o.Peer = peer;
					o.PeerHandle = h;
				}
			}
		}

		internal static void Unbind (IntPtr h)
		{
			lock (sync) {
				var o = Get (h);
				if (o == null)
					return;
				if (o.PeerHandle == h) {
					o.Peer = null;
					o.PeerHandle = IntPtr.Zero;
				}
				refs.Remove (h);
			}
		}

		/// <summary>
		/// A handle bound to a managed peer survives DeleteLocalRef and DeleteGlobalRef here and
		/// only Unbind removes it, where JNI deletes any reference it is given.
		/// </summary>
		static void Delete (IntPtr h)
		{
			lock (sync) {
				var o = Get (h);
				if (o != null && o.PeerHandle != h)
					refs.Remove (h);
			}
		}

		public static void DeleteLocalRef (IntPtr jobject) => Delete (jobject);

		public static void DeleteGlobalRef (IntPtr jobject) => Delete (jobject);

		/// <summary>
		/// Each call adds a new handle to the same record. Unlike JNI, local and global handles are
		/// alike here, and none is freed when a native frame returns.
		/// </summary>
		public static IntPtr NewGlobalRef (IntPtr jobject) => NewRef (Get (jobject));

		public static IntPtr ToLocalJniHandle (IJavaObject value) => value == null ? IntPtr.Zero : NewRef (Get (value.Handle));

		// Classes and members

		public static IntPtr FindClass (string classname) => NewRef (ClassObject (classname));

		/// <summary>
		/// Any class name succeeds here and each uncached lookup makes a new handle, where JNI's
		/// FindClass throws NoClassDefFoundError for an unknown class.
		/// </summary>
		public static IntPtr FindClass (string className, ref IntPtr cachedJniClassHandle)
		{
			if (cachedJniClassHandle == IntPtr.Zero)
				cachedJniClassHandle = FindClass (className);
			return cachedJniClassHandle;
		}

		public static IntPtr GetObjectClass (IntPtr jobject)
		{
			var o = Get (jobject);
			return o == null ? IntPtr.Zero : NewRef (ClassObject (o.Class));
		}

		public static string GetClassNameFromInstance (IntPtr jobject) => Get (jobject)?.Class?.Replace ('/', '.');

		/// <summary>
		/// The class is ignored, so any live object counts as an instance of every class, where JNI
		/// checks the class.
		/// </summary>
		public static bool IsInstanceOf (IntPtr obj, IntPtr clazz) => Get (obj) != null;

		public static string GetJniName (Type type) => ClassNameOf (type);

		static string ClassOfHandle (IntPtr jclass) => Get (jclass)?.Named;

		internal static string GetClassName (IntPtr jclass) => ClassOfHandle (jclass);

		internal static IntPtr MemberId (string cls, string name, string sig, bool isStatic)
		{
			var key = (isStatic ? "static " : "") + cls + "." + name + sig;
			lock (sync) {
				if (memberIds.TryGetValue (key, out var id))
					return id;
				id = (IntPtr) (++last);
				var ps = ParseSignature (sig, out var ret);
				members [id] = new Member { Class = cls, Name = name, Signature = sig, Params = ps, Return = ret, IsStatic = isStatic };
				memberIds [key] = id;
				return id;
			}
		}

		/// <summary>
		/// Any name and signature yield an id here, where JNI throws NoSuchMethodError for a method
		/// the class lacks. Field ids are kept apart from method ids by a leading dot on the
		/// signature.
		/// </summary>
		public static IntPtr GetMethodID (IntPtr kls, string name, string signature) => MemberId (ClassOfHandle (kls), name, signature, false);

		public static IntPtr GetStaticMethodID (IntPtr jclass, string name, string signature) => MemberId (ClassOfHandle (jclass), name, signature, true);

		public static IntPtr GetFieldID (IntPtr jclass, string name, string sig) => MemberId (ClassOfHandle (jclass), name, "." + sig, false);

		public static IntPtr GetStaticFieldID (IntPtr jclass, string name, string sig) => MemberId (ClassOfHandle (jclass), name, "." + sig, true);

		// Fields keep what was written to them, by field name.

		public static IntPtr GetObjectField (IntPtr jobject, IntPtr jfieldID) => NewRef (ReadField (Get (jobject), jfieldID) as JavaObject);

		/// <summary>
		/// This reads only what was stored on the class object, so a static field that was never
		/// set, such as a Java constant, gives null here.
		/// </summary>
		public static IntPtr GetStaticObjectField (IntPtr jclass, IntPtr jfieldID) => NewRef (ReadField (ClassObject (ClassOfHandle (jclass) ?? ""), jfieldID) as JavaObject);

		/// <summary>
		/// Only the field name is kept, so same-named fields of different classes share one slot on
		/// an object. A missing object or unknown id is ignored without error.
		/// </summary>
		public static void SetField (IntPtr jobject, IntPtr jfieldID, IntPtr val)
		{
			var o = Get (jobject);
			Member f;
			lock (sync) {
				if (o == null || !members.TryGetValue (jfieldID, out f))
					return;
				o.Values [f.Name] = Get (val);
			}
		}

		static object ReadField (JavaObject o, IntPtr jfieldID)
		{
			lock (sync) {
				if (o == null || !members.TryGetValue (jfieldID, out var f))
					return null;
				return o.Values.TryGetValue (f.Name, out var v) ? v : null;
			}
		}

		internal static object ReadStaticField (string cls, string name)
		{
			var c = ClassObject (cls);
			lock (sync)
				return c.Values.TryGetValue (name, out var v) ? v : null;
		}

		internal static IntPtr ToHandle (object value) => NewRef (value as JavaObject);

		// Creating objects

		public static unsafe IntPtr StartCreateInstance (IntPtr jclass, IntPtr constructorId, JValue* constructorParameters) => NewObject (ClassOfHandle (jclass), null);

		/// <summary>
		/// Every overload ignores the constructor id and arguments, so the new object carries only
		/// its class. FinishCreateInstance does nothing, so no Java constructor runs.
		/// </summary>
		public static unsafe IntPtr StartCreateInstance (IntPtr jclass, IntPtr constructorId, params JValue [] constructorParameters) => NewObject (ClassOfHandle (jclass), null);

		public static unsafe IntPtr StartCreateInstance (Type type, string jniCtorSignature, JValue* constructorParameters) => NewObject (ClassNameOf (type), null);

		public static unsafe IntPtr StartCreateInstance (Type type, string jniCtorSignature, params JValue [] constructorParameters) => NewObject (ClassNameOf (type), null);

		public static unsafe IntPtr StartCreateInstance (string jniClassName, string jniCtorSignature, JValue* constructorParameters) => NewObject (jniClassName, null);

		public static unsafe IntPtr StartCreateInstance (string jniClassName, string jniCtorSignature, params JValue [] constructorParameters) => NewObject (jniClassName, null);

		public static unsafe void FinishCreateInstance (IntPtr instance, IntPtr jclass, IntPtr constructorId, JValue* constructorParameters) { }

		public static unsafe void FinishCreateInstance (IntPtr instance, IntPtr jclass, IntPtr constructorId, params JValue [] constructorParameters) { }

		public static unsafe void FinishCreateInstance (IntPtr instance, string jniCtorSignature, JValue* constructorParameters) { }

		public static unsafe void FinishCreateInstance (IntPtr instance, string jniCtorSignature, params JValue [] constructorParameters) { }

		// Calls. A one-argument setX stores its argument and getX()/isX() returns it; a method that
		// returns its own class returns the receiver; a static getInstance returns one object per
		// class; a no-argument method returning another class of the library returns one object of
		// that class per receiver; anything else returns the default.

		internal static unsafe object Invoke (IntPtr self, IntPtr methodId, JValue* args)
		{
			Member java = null;
			Func<JavaObject, object [], object> body = null;
			lock (sync)
				if (members.TryGetValue (methodId, out var called) && javaMethods.TryGetValue (called.Class + "." + called.Name + called.Signature, out body))
					java = called;
			if (java != null && Get (self) is JavaObject receiver) { // a library method whose Java side does more (run outside the lock: it may call the app)
				var given = new object [java.Params.Length];
				for (int n = 0; n < given.Length; n++)
					given [n] = args == null ? null : Read (args [n], java.Params [n]);
				return body (receiver, given);
			}
			lock (sync) {
				if (!members.TryGetValue (methodId, out var m))
					return null;
				var target = Get (self);
				if (target == null)
					return null;
				var values = new object [m.Params.Length];
				for (int n = 0; n < values.Length; n++)
					values [n] = args == null ? null : Read (args [n], m.Params [n]);

				var retClass = m.Return.Length > 2 && m.Return [0] == 'L' ? m.Return.Substring (1, m.Return.Length - 2) : null;
				if (retClass != null && m.IsStatic && m.Name == "getInstance")
					return One (ClassObject (retClass), InstanceKey, retClass);
				if (retClass != null && m.IsStatic && retClass == m.Class && !retClass.StartsWith ("java/") && !retClass.StartsWith ("android/"))
					return Made (retClass, m.Params, values);

				string key;
				if (values.Length == 1 && Property (m.Name, "set", out key))
					target.Values [key] = values [0];
				else if (values.Length == 0 && m.Return != "V" && (Property (m.Name, "get", out key) || Property (m.Name, "is", out key)))
					return Result (target.Values.TryGetValue (key, out var stored) ? stored : null, m.Return);

				if (retClass == null)
					return Result (null, m.Return);
				if (!m.IsStatic && (retClass == m.Class || retClass == target.Class))
					return target;
				if (!m.IsStatic && values.Length == 0 && !retClass.StartsWith ("java/") && !retClass.StartsWith ("android/"))
					return One (target, m.Name + "()", retClass);
				return null;
			}
		}

		// A static factory of a library class (from(Date)) makes a new object that keeps its object
		// arguments under their parameter types' names, so getDate() returns the Date it was made
		// from; a Calendar argument also gives its Date.
		static JavaObject Made (string cls, string [] ps, object [] values)
		{
			var made = new JavaObject { Class = cls };
			for (int n = 0; n < values.Length; n++) {
				if (!(values [n] is JavaObject a))
					continue;
				made.Values [ps [n].Substring (ps [n].LastIndexOf ('/') + 1).TrimEnd (';')] = a;
				if (a.Peer is Java.Util.Calendar c)
					made.Values ["Date"] = Get (c.Time.Handle);
			}
			return made;
		}

		static JavaObject One (JavaObject holder, string key, string cls)
		{
			if (!(holder.Values.TryGetValue (key, out var v) && v is JavaObject one))
				holder.Values [key] = one = new JavaObject { Class = cls };
			return one;
		}

		static bool Property (string name, string prefix, out string key)
		{
			key = null;
			if (name.Length <= prefix.Length || !name.StartsWith (prefix, StringComparison.Ordinal) || !char.IsUpper (name [prefix.Length]))
				return false;
			key = name.Substring (prefix.Length);
			return true;
		}

		static object Read (JValue a, string type)
		{
			switch (type [0]) {
			case 'Z': return a.z;
			case 'B': return a.b;
			case 'C': return a.c;
			case 'S': return a.s;
			case 'I': return a.i;
			case 'J': return a.j;
			case 'F': return a.f;
			case 'D': return a.d;
			default: return Get (a.l);
			}
		}

		static object Result (object value, string type)
		{
			Type t;
			switch (type [0]) {
			case 'V': return null;
			case 'Z': t = typeof (bool); break;
			case 'B': t = typeof (sbyte); break;
			case 'C': t = typeof (char); break;
			case 'S': t = typeof (short); break;
			case 'I': t = typeof (int); break;
			case 'J': t = typeof (long); break;
			case 'F': t = typeof (float); break;
			case 'D': t = typeof (double); break;
			default:
				if (value == null || value is JavaObject)
					return value;
				return new JavaObject { Class = type.Substring (1, type.Length - 2), Value = value };
			}
			if (value is IConvertible) {
				try {
					return Convert.ChangeType (value, t);
				} catch (InvalidCastException) {
				}
			}
			return Activator.CreateInstance (t);
		}

		static string [] ParseSignature (string sig, out string ret)
		{
			var ps = new List<string> ();
			int i = sig.IndexOf ('(') + 1;
			ret = "V";
			if (i == 0) {
				ret = sig.TrimStart ('.');
				return ps.ToArray ();
			}
			while (i < sig.Length && sig [i] != ')')
				ps.Add (NextType (sig, ref i));
			i++;
			if (i < sig.Length)
				ret = NextType (sig, ref i);
			return ps.ToArray ();
		}

		static string NextType (string sig, ref int i)
		{
			int start = i;
			while (sig [i] == '[')
				i++;
			if (sig [i] == 'L')
				i = sig.IndexOf (';', i);
			i++;
			return sig.Substring (start, i - start);
		}

		static T Prim<T> (object value) => value is T t ? t : default;

		public static unsafe IntPtr CallObjectMethod (IntPtr jobject, IntPtr jmethod, JValue* parms) => NewRef (Invoke (jobject, jmethod, parms) as JavaObject);
		public static unsafe IntPtr CallObjectMethod (IntPtr jobject, IntPtr jmethod, params JValue [] parms) { fixed (JValue* p = parms) return CallObjectMethod (jobject, jmethod, p); }
		/// <summary>
		/// The class argument is ignored and the call dispatches as a normal one, where JNI runs
		/// that class's own implementation.
		/// </summary>
		public static unsafe IntPtr CallNonvirtualObjectMethod (IntPtr jobject, IntPtr jclass, IntPtr jmethod, JValue* parms) => CallObjectMethod (jobject, jmethod, parms);
		public static unsafe IntPtr CallNonvirtualObjectMethod (IntPtr jobject, IntPtr jclass, IntPtr jmethod, params JValue [] parms) { fixed (JValue* p = parms) return CallObjectMethod (jobject, jmethod, p); }
		/// <summary>
		/// A static call passes the class object as the receiver, so static setters and getters
		/// store their values on it.
		/// </summary>
		public static unsafe IntPtr CallStaticObjectMethod (IntPtr jclass, IntPtr jmethod, JValue* parms) => CallObjectMethod (jclass, jmethod, parms);
		public static unsafe IntPtr CallStaticObjectMethod (IntPtr jclass, IntPtr jmethod, params JValue [] parms) { fixed (JValue* p = parms) return CallObjectMethod (jclass, jmethod, p); }

		public static unsafe void CallVoidMethod (IntPtr jobject, IntPtr jmethod, JValue* parms) => Invoke (jobject, jmethod, parms);
		public static unsafe void CallVoidMethod (IntPtr jobject, IntPtr jmethod, params JValue [] parms) { fixed (JValue* p = parms) Invoke (jobject, jmethod, p); }
		public static unsafe void CallNonvirtualVoidMethod (IntPtr jobject, IntPtr jclass, IntPtr jmethod, JValue* parms) => Invoke (jobject, jmethod, parms);
		public static unsafe void CallNonvirtualVoidMethod (IntPtr jobject, IntPtr jclass, IntPtr jmethod, params JValue [] parms) { fixed (JValue* p = parms) Invoke (jobject, jmethod, p); }
		public static unsafe void CallStaticVoidMethod (IntPtr jclass, IntPtr jmethod, JValue* parms) => Invoke (jclass, jmethod, parms);
		public static unsafe void CallStaticVoidMethod (IntPtr jclass, IntPtr jmethod, params JValue [] parms) { fixed (JValue* p = parms) Invoke (jclass, jmethod, p); }

		public static unsafe bool CallBooleanMethod (IntPtr jobject, IntPtr jmethod, JValue* parms) => Prim<bool> (Invoke (jobject, jmethod, parms));
		public static unsafe bool CallBooleanMethod (IntPtr jobject, IntPtr jmethod, params JValue [] parms) { fixed (JValue* p = parms) return CallBooleanMethod (jobject, jmethod, p); }
		public static unsafe bool CallNonvirtualBooleanMethod (IntPtr jobject, IntPtr jclass, IntPtr jmethod, JValue* parms) => CallBooleanMethod (jobject, jmethod, parms);
		public static unsafe bool CallNonvirtualBooleanMethod (IntPtr jobject, IntPtr jclass, IntPtr jmethod, params JValue [] parms) { fixed (JValue* p = parms) return CallBooleanMethod (jobject, jmethod, p); }

		public static unsafe int CallIntMethod (IntPtr jobject, IntPtr jmethod, JValue* parms) => Prim<int> (Invoke (jobject, jmethod, parms));
		public static unsafe int CallIntMethod (IntPtr jobject, IntPtr jmethod, params JValue [] parms) { fixed (JValue* p = parms) return CallIntMethod (jobject, jmethod, p); }
		public static unsafe int CallNonvirtualIntMethod (IntPtr jobject, IntPtr jclass, IntPtr jmethod, JValue* parms) => CallIntMethod (jobject, jmethod, parms);
		public static unsafe int CallNonvirtualIntMethod (IntPtr jobject, IntPtr jclass, IntPtr jmethod, params JValue [] parms) { fixed (JValue* p = parms) return CallIntMethod (jobject, jmethod, p); }
		public static unsafe int CallStaticIntMethod (IntPtr jclass, IntPtr jmethod, JValue* parms) => CallIntMethod (jclass, jmethod, parms);
		public static unsafe int CallStaticIntMethod (IntPtr jclass, IntPtr jmethod, params JValue [] parms) { fixed (JValue* p = parms) return CallIntMethod (jclass, jmethod, p); }

		public static unsafe long CallLongMethod (IntPtr jobject, IntPtr jmethod, JValue* parms) => Prim<long> (Invoke (jobject, jmethod, parms));
		public static unsafe long CallLongMethod (IntPtr jobject, IntPtr jmethod, params JValue [] parms) { fixed (JValue* p = parms) return CallLongMethod (jobject, jmethod, p); }
		public static unsafe long CallNonvirtualLongMethod (IntPtr jobject, IntPtr jclass, IntPtr jmethod, JValue* parms) => CallLongMethod (jobject, jmethod, parms);
		public static unsafe long CallNonvirtualLongMethod (IntPtr jobject, IntPtr jclass, IntPtr jmethod, params JValue [] parms) { fixed (JValue* p = parms) return CallLongMethod (jobject, jmethod, p); }

		// Strings and arrays round-trip their managed values.

		public static IntPtr NewString (string text) => text == null ? IntPtr.Zero : NewObject ("java/lang/String", text);

		public static string GetString (IntPtr value, JniHandleOwnership transfer)
		{
			var o = Get (value);
			if (transfer == JniHandleOwnership.TransferLocalRef || transfer == JniHandleOwnership.TransferGlobalRef)
				Delete (value);
			return o?.Value as string;
		}

		public static IntPtr NewArray<T> (T [] array)
		{
			if (array == null)
				return IntPtr.Zero;
			if (typeof (T).IsPrimitive || typeof (T) == typeof (string))
				return NewObject ("[", array.Clone ());
			return NewObject ("[", Array.ConvertAll (array, e => ToJava (e)));
		}

		public static Array GetArray (IntPtr array_ptr, JniHandleOwnership transfer, Type element_type)
		{
			var source = Get (array_ptr)?.Value as Array;
			if (transfer == JniHandleOwnership.TransferLocalRef || transfer == JniHandleOwnership.TransferGlobalRef)
				Delete (array_ptr);
			if (source == null)
				return null;
			var copy = Array.CreateInstance (element_type, source.Length);
			for (int i = 0; i < source.Length; i++)
				copy.SetValue (FromJava (source.GetValue (i), element_type), i);
			return copy;
		}

		public static T [] GetArray<T> (IntPtr array_ptr) => (T []) GetArray (array_ptr, JniHandleOwnership.DoNotTransfer, typeof (T));

		public static void CopyArray<T> (IntPtr src, T [] dest)
		{
			if (dest != null && Get (src)?.Value is Array source)
				for (int i = 0; i < Math.Min (source.Length, dest.Length); i++)
					dest [i] = (T) FromJava (source.GetValue (i), typeof (T));
		}

		public static void CopyArray<T> (T [] src, IntPtr dest)
		{
			if (src != null && Get (dest)?.Value is Array target)
				for (int i = 0; i < Math.Min (src.Length, target.Length); i++)
					target.SetValue (ToJava (src [i]), i);
		}

		internal static IntPtr NewCollection (string className, System.Collections.IEnumerable items)
		{
			if (items == null)
				return IntPtr.Zero;
			var list = new List<object> ();
			foreach (var e in items)
				list.Add (ToJava (e));
			return NewObject (className, list);
		}

		internal static List<T> GetCollection<T> (IntPtr handle, JniHandleOwnership transfer)
		{
			var source = Get (handle)?.Value as System.Collections.IEnumerable;
			if (transfer == JniHandleOwnership.TransferLocalRef || transfer == JniHandleOwnership.TransferGlobalRef)
				Delete (handle);
			if (source == null)
				return null;
			var list = new List<T> ();
			foreach (var e in source)
				list.Add ((T) FromJava (e, typeof (T)));
			return list;
		}

		// Elements held by Java are Java objects; managed elements come back as their peers.
		static object ToJava (object e) => e is IJavaObject j ? Get (j.Handle) : e;

		static object FromJava (object e, Type type) => type == typeof (string) && e is JavaObject s ? s.Value as string : e is JavaObject o ? GetPeer (NewRef (o), JniHandleOwnership.TransferLocalRef, type) : e;

		// Managed peers

		/// <summary>Java calling a method of an object: a managed peer (an app class implementing a library interface or overriding
		/// a library method) runs through the marshal method its binding registered, as the Java callable wrapper does; a plain Java object does nothing.</summary>
		internal static void CallPeer (JavaObject o, string name, string signature, params object [] args)
		{
			IJavaObject peer;
			IntPtr handle;
			lock (sync) {
				peer = o?.Peer;
				handle = o?.PeerHandle ?? IntPtr.Zero;
			}
			if (peer == null)
				return;
			var types = peer.GetType ().GetInterfaces ().ToList ();
			for (var t = peer.GetType (); t != null; t = t.BaseType)
				types.Add (t);
			foreach (var t in types)
				foreach (var m in t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					var r = m.GetCustomAttribute<RegisterAttribute> (false);
					if (r == null || r.Name != name || r.Signature != signature || string.IsNullOrEmpty (r.Connector))
						continue;
					var connector = r.Connector.Split (':');
					var declaring = connector.Length > 1 ? t.Assembly.GetType (connector [1].Split (',') [0].Trim (), true) : t;
					var marshal = (Delegate) declaring.GetMethod (connector [0], BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Invoke (null, null);
					try {
						// The JNI environment argument of the marshal method is IntPtr.Zero here.
						// The search stops after the first registered method that matches, with
						// interfaces searched before the class chain.
						marshal.DynamicInvoke (new object [] { IntPtr.Zero, handle }.Concat (args.Select (a => a is JavaObject j ? NewRef (j) : a)).ToArray ());
					} catch (TargetInvocationException e) when (e.InnerException != null) {
						System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture (e.InnerException).Throw ();
					}
					return;
				}
		}

		internal static T GetPeer<T> (IntPtr handle, JniHandleOwnership transfer) where T : class
			=> (T) GetPeer (handle, transfer, typeof (T));

		static object GetPeer (IntPtr handle, JniHandleOwnership transfer, Type target)
		{
			var o = Get (handle);
			if (o == null)
				return null;
			IJavaObject peer;
			lock (sync)
				peer = o.Peer;
			if (peer != null && target.IsInstanceOfType (peer)) {
				if (handle != o.PeerHandle && (transfer == JniHandleOwnership.TransferLocalRef || transfer == JniHandleOwnership.TransferGlobalRef))
					Delete (handle);
				return peer;
			}
			var type = PeerType (o, target);
			return Activator.CreateInstance (type, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object [] { handle, transfer }, null);
		}

		static Type PeerType (JavaObject o, Type target)
		{
			if (o.Value is string && target.IsAssignableFrom (typeof (Java.Lang.String)))
				return typeof (Java.Lang.String);
			var registered = TypeOfClass (o.Class);
			if (registered != null && target.IsAssignableFrom (registered) && !registered.IsAbstract)
				return registered;
			if (!target.IsInterface && !target.IsAbstract)
				return target;
			var connector = target.GetCustomAttribute<RegisterAttribute> (false)?.Connector;
			var invoker = string.IsNullOrEmpty (connector) ? null : target.Assembly.GetType (connector);
			return invoker ?? target.Assembly.GetType (target.FullName + "Invoker") ?? throw new InvalidCastException ("No managed type for Java class " + o.Class);
		}

		static readonly Dictionary<string, Type> registeredTypes = new Dictionary<string, Type> ();
		static readonly HashSet<Assembly> scanned = new HashSet<Assembly> ();

		// The managed type registered for a Java class, from the [Register] names of loaded bindings.
		static Type TypeOfClass (string cls)
		{
			lock (registeredTypes) {
				var self = typeof (JNIEnv).Assembly;
				foreach (var a in AppDomain.CurrentDomain.GetAssemblies ()) {
					if (!scanned.Add (a) || (a != self && !a.GetReferencedAssemblies ().Any (n => n.Name == self.GetName ().Name)))
						continue;
					Type [] types;
					try {
						types = a.GetTypes ();
					} catch (ReflectionTypeLoadException e) {
						types = e.Types;
					}
					foreach (var t in types) {
						if (t == null || !t.IsClass)
							continue;
						var r = t.GetCustomAttribute<RegisterAttribute> (false);
						if (r != null && !registeredTypes.ContainsKey (r.Name))
							registeredTypes [r.Name] = t;
					}
				}
				return cls != null && registeredTypes.TryGetValue (cls, out var type) ? type : null;
			}
		}

		internal static string ClassNameOf (Type type)
		{
			var r = type.GetCustomAttribute<RegisterAttribute> (false);
			return r?.Name ?? type.FullName.Replace ('.', '/');
		}
	}
}
