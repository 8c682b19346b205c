// Stand-in of the Android runtime (java.lang.Object peer) for running without a device.
using System;
using Android.Runtime;
using Java.Interop;

namespace Java.Lang
{
	public interface IObject : IJavaObject
	{
	}

	public partial class Object : Android.Runtime.IJavaObject, IJavaPeerable, IDisposable
	{
		static readonly JniPeerMembers _members = new XAPeerMembers ("java/lang/Object", typeof (Object));

		IntPtr handle;
		bool handleOnFirstUse;

		public Object ()
		{
			// The Java object of a managed-only instance is made when its handle is first needed.
			handleOnFirstUse = true;
		}

		protected Object (IntPtr javaReference, JniHandleOwnership transfer)
		{
			SetHandle (javaReference, transfer);
		}

		public IntPtr Handle {
			get {
				if (handle == IntPtr.Zero && handleOnFirstUse) {
					handleOnFirstUse = false;
					handle = JNIEnv.NewObjectFor (this);
				}
				return handle;
			}
		}

		public JniObjectReference PeerReference => new JniObjectReference (Handle);

		protected void SetHandle (IntPtr value, JniHandleOwnership transfer)
		{
			handleOnFirstUse = false;
			if (value == IntPtr.Zero) {
				handle = IntPtr.Zero;
				return;
			}
			// A borrowed reference stays the caller's; the peer keeps a reference of its own.
			handle = transfer == JniHandleOwnership.DoNotTransfer ? JNIEnv.NewGlobalRef (value) : value;
			JNIEnv.Bind (handle, this);
		}

		/// <summary>
		/// Always zero in this stub; in Xamarin.Android it gives the Java class handle of the
		/// peer's type.
		/// </summary>
		protected virtual IntPtr ThresholdClass => IntPtr.Zero;

		protected virtual Type ThresholdType => typeof (Object);

		public virtual JniPeerMembers JniPeerMembers => _members;

		public static T GetObject<T> (IntPtr handle, JniHandleOwnership transfer) where T : class
			=> JNIEnv.GetPeer<T> (handle, transfer);

		public static T GetObject<T> (IntPtr jnienv, IntPtr handle, JniHandleOwnership transfer) where T : class
			=> JNIEnv.GetPeer<T> (handle, transfer);

		public override string ToString ()
		{
			var value = JNIEnv.GetValue (handle);
			return value != null ? value.ToString () : base.ToString ();
		}

		public static implicit operator Object (string value) => value == null ? null : new String (value);

		public static implicit operator Object (int value) => new Integer (value);

		public static explicit operator int (Object value) => ((Number) value).IntValue ();

		public void Dispose ()
		{
			Dispose (true);
			if (handle != IntPtr.Zero)
				JNIEnv.Unbind (handle);
			handle = IntPtr.Zero;
			GC.SuppressFinalize (this);
		}

		protected virtual void Dispose (bool disposing)
		{
		}
	}
}
