/*
 * Attribute that carries a color code string, readable through ColorCode.
 */
using System;

namespace Dormevel.Mobile.Core.Utils.CommonAttributes
{
    public class ColorAttribute : Attribute
    {
        public string ColorCode { get; }

        public ColorAttribute(string code)
        {
            ColorCode = code;
        }
    }
}
