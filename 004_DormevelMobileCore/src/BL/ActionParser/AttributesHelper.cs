/*
 * Reads attributes placed on the field whose name matches the content model's Type value, using
 * reflection. GetAction builds the factory class that the attribute names and passes the model to
 * its constructor. GetAnalyticType returns the attribute's analytics string.
 */
using System;
using System.Linq;
using System.Reflection;
using Dormevel.Mobile.Core.BL.ActionParser.Attributes;
using Dormevel.Mobile.Core.BL.ActionParser.ContentModels;
using Dormevel.Mobile.Core.BL.ActionParser.Contracts;

namespace Dormevel.Mobile.Core.BL.ActionParser
{
	internal static class AttributesHelper
	{
		internal static IActionFactory GetAction(this BaseContentModel pushPayloadModel)
		{
			IActionFactory action = null;

			// If no public field has the value's string name, GetRuntimeField returns null and the
			// method returns null.
			var field = pushPayloadModel.Type.GetType().GetRuntimeField(pushPayloadModel.Type.ToString());
			if (field != null)
			{
				var attrib = (ActionFactoryAttribute)field.GetCustomAttributes(typeof(ActionFactoryAttribute), false).FirstOrDefault();
				if (attrib != null)
				{
					// The factory type needs a constructor that takes the model as its only
					// argument; otherwise Activator throws.
					action = (IActionFactory)Activator.CreateInstance(attrib.FactoryType, pushPayloadModel);
				}
			}

			return action;
		}

		internal static string GetAnalyticType(this BaseContentModel pushPayloadModel)
		{
			// Callers get an empty string, never null, when the field or attribute is missing.
			string result = string.Empty;

			var field = pushPayloadModel.Type.GetType().GetRuntimeField(pushPayloadModel.Type.ToString());
			if (field != null)
			{
				var attrib = (AnalyticPushTypeAttribute)field.GetCustomAttributes(typeof(AnalyticPushTypeAttribute), false).FirstOrDefault();
				if (attrib != null)
				{
					result = attrib.Type;
				}
			}

			return result;
		}
	}
}
