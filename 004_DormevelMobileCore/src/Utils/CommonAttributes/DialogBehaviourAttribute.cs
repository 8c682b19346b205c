/*
 * Attribute that carries a DialogBehaviour value, which is Regular when the constructor argument
 * is omitted.
 */
using System;

namespace Dormevel.Mobile.Core.Utils.CommonAttributes
{
    public class DialogBehaviourAttribute : Attribute
    {
        public DialogBehaviour DialogType { get; }

        public DialogBehaviourAttribute(DialogBehaviour dialogType = DialogBehaviour.Regular)
        {
            DialogType = dialogType;
        }
    }
}
