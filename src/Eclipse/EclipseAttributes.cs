using System;

namespace Eclipse
{
	// Names the property a serialized field is bound to.
	[AttributeUsage(AttributeTargets.Field)]
	public class BindPropertyAttribute : Attribute
	{
		public BindPropertyAttribute(string name) { }
	}

	// Puts a header above the field in the quick editor.
	[AttributeUsage(AttributeTargets.Field)]
	public class QuickEditorHeaderAttribute : Attribute
	{
		public QuickEditorHeaderAttribute(string header) { }
	}
}
