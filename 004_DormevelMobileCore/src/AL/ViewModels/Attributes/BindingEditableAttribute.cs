using System;

namespace Dormevel.Mobile.Core.AL.ViewModels.Attributes
{
	/// <summary>
	/// Marks whether a view model's values may be edited through bindings.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, Inherited = true)]
	public class BindingEditableAttribute : Attribute
	{
		public bool IsEditable { get; }

		public BindingEditableAttribute(bool isEditable)
		{
			IsEditable = isEditable;
		}
	}
}
