using System;
using Android.Runtime;

namespace Showcaseview.Shape
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='showcaseview.shape']/interface[@name='Shape']"
	[global::Android.Runtime.Register ("showcaseview/shape/Shape", DoNotGenerateAcw=true)]
	public partial interface IShape : global::Android.Runtime.IJavaObject {
	}
}
