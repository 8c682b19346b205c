// Stand-in of the Android runtime (java.lang.String peer) for running without a device.
using System;
using Android.Runtime;

namespace Java.Lang
{
	[Register ("java/lang/String", DoNotGenerateAcw = true)]
	public sealed partial class String : Object, ICharSequence
	{
		internal String (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		public String () : this ("")
		{
		}

		public String (string value) : base (JNIEnv.NewString (value ?? ""), JniHandleOwnership.TransferLocalRef)
		{
		}

		string Value => JNIEnv.GetValue (Handle) as string ?? "";

		public int Length () => Value.Length;

		public char CharAt (int index) => Value [index];

		/// <summary>
		/// Bad indexes throw .NET ArgumentOutOfRangeException here, not Java's
		/// StringIndexOutOfBoundsException.
		/// </summary>
		public ICharSequence SubSequenceFormatted (int start, int end) => new String (Value.Substring (start, end - start));

		public char [] ToCharArray () => Value.ToCharArray ();

		public override string ToString () => Value;
	}
}
