namespace BRIRIBEX.Carriers.Models.Enums
{
    /// <summary> Resource Attribute Type </summary>
    public enum HtmlElementType
    {
        /// <summary>
        /// Zero is the default, so an unset attribute type reads as UNDEFINED.
        /// </summary>
        UNDEFINED    = 0,
        Id           = 1,
        Class        = 2
    }
}
