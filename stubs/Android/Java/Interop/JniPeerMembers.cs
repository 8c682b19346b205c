// Stand-in of the Android runtime (Java.Interop peer members) for running without a device: calls by
// "name.signature" go to the same JNI emulation as JNIEnv.
using System;
using Android.Runtime;

namespace Java.Interop
{
	public interface IJavaPeerable : IDisposable
	{
		JniObjectReference PeerReference { get; }

		JniPeerMembers JniPeerMembers { get; }
	}

	public struct JniObjectReference
	{
		public JniObjectReference (IntPtr handle)
		{
			Handle = handle;
		}

		public IntPtr Handle { get; }
	}

	public sealed class JniType
	{
		readonly string name;
		IntPtr handle;

		internal JniType (string name)
		{
			this.name = name;
		}

		public JniObjectReference PeerReference => new JniObjectReference (JNIEnv.FindClass (name, ref handle));
	}

	public partial class JniPeerMembers
	{
		public JniPeerMembers (string jniPeerTypeName, Type managedPeerType)
		{
			JniPeerTypeName = jniPeerTypeName;
			ManagedPeerType = managedPeerType;
			JniPeerType = new JniType (jniPeerTypeName);
			InstanceMethods = new JniInstanceMethods (this);
			StaticMethods = new JniStaticMethods (this);
			StaticFields = new JniStaticFields (this);
		}

		public string JniPeerTypeName { get; }

		public Type ManagedPeerType { get; }

		public JniType JniPeerType { get; }

		public JniInstanceMethods InstanceMethods { get; }

		public JniStaticMethods StaticMethods { get; }

		public JniStaticFields StaticFields { get; }

		internal static string Split (string encodedMember, out string signature)
		{
			int dot = encodedMember.IndexOf ('.');
			signature = encodedMember.Substring (dot + 1);
			return encodedMember.Substring (0, dot);
		}

		internal unsafe object Invoke (IntPtr self, string encodedMember, bool isStatic, JniArgumentValue* parameters)
		{
			var name = Split (encodedMember, out var signature);
			return JNIEnv.Invoke (self, JNIEnv.MemberId (JniPeerTypeName, name, signature, isStatic), (JValue*) parameters);
		}

		public sealed class JniInstanceMethods
		{
			readonly JniPeerMembers members;

			internal JniInstanceMethods (JniPeerMembers members)
			{
				this.members = members;
			}

			/// <summary>
			/// This stub ignores the constructor signature and arguments: the object is made by
			/// JNIEnv.NewObject with null, and FinishCreateInstance below does nothing, whereas
			/// Java.Interop runs the Java constructor matching the signature with these arguments.
			/// </summary>
			public unsafe JniObjectReference StartCreateInstance (string constructorSignature, Type declaringType, JniArgumentValue* parameters)
				=> new JniObjectReference (JNIEnv.NewObject (declaringType == members.ManagedPeerType ? members.JniPeerTypeName : JNIEnv.ClassNameOf (declaringType), null));

			public unsafe void FinishCreateInstance (string constructorSignature, IJavaPeerable self, JniArgumentValue* parameters)
			{
			}

			unsafe object Call (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
				=> members.Invoke (self.PeerReference.Handle, encodedMember, false, parameters);

			public unsafe void InvokeVirtualVoidMethod (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => Call (encodedMember, self, parameters);

			public unsafe JniObjectReference InvokeVirtualObjectMethod (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => new JniObjectReference (JNIEnv.ToHandle (Call (encodedMember, self, parameters)));

			public unsafe int InvokeVirtualInt32Method (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => Call (encodedMember, self, parameters) is int v ? v : 0;

			public unsafe bool InvokeVirtualBooleanMethod (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => Call (encodedMember, self, parameters) is bool v && v;

			public unsafe void InvokeAbstractVoidMethod (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => Call (encodedMember, self, parameters);

			public unsafe JniObjectReference InvokeAbstractObjectMethod (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => InvokeVirtualObjectMethod (encodedMember, self, parameters);

			public unsafe int InvokeAbstractInt32Method (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => InvokeVirtualInt32Method (encodedMember, self, parameters);

			public unsafe bool InvokeAbstractBooleanMethod (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => InvokeVirtualBooleanMethod (encodedMember, self, parameters);
		}

		public sealed class JniStaticMethods
		{
			readonly JniPeerMembers members;

			internal JniStaticMethods (JniPeerMembers members)
			{
				this.members = members;
			}

			unsafe object Call (string encodedMember, JniArgumentValue* parameters)
				=> members.Invoke (members.JniPeerType.PeerReference.Handle, encodedMember, true, parameters);

			public unsafe JniObjectReference InvokeObjectMethod (string encodedMember, JniArgumentValue* parameters) => new JniObjectReference (JNIEnv.ToHandle (Call (encodedMember, parameters)));

			public unsafe bool InvokeBooleanMethod (string encodedMember, JniArgumentValue* parameters) => Call (encodedMember, parameters) is bool v && v;
		}

		public sealed class JniStaticFields
		{
			readonly JniPeerMembers members;

			internal JniStaticFields (JniPeerMembers members)
			{
				this.members = members;
			}

			/// <summary>
			/// Only the field name reaches ReadStaticField; the type signature after the dot is
			/// dropped, while Java.Interop looks the static field up by both name and signature.
			/// </summary>
			public JniObjectReference GetObjectValue (string encodedMember)
				=> new JniObjectReference (JNIEnv.ToHandle (JNIEnv.ReadStaticField (members.JniPeerTypeName, Split (encodedMember, out _))));
		}
	}
}
