using System;
using Android.Runtime;

namespace Showcaseview.Target
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='showcaseview.target']/interface[@name='Target']"
	[global::Android.Runtime.Register ("showcaseview/target/Target", DoNotGenerateAcw=true)]
	public partial interface ITarget : global::Android.Runtime.IJavaObject {
	}
}
