namespace BRIRIBEX.Web.ApiMessaging.Models.Content
{
    /// <summary>
    ///     Topic content model.
    /// </summary>
    public class MobileTopicModel
    {
        /// <summary>
        ///     Topic uniquie key.
        /// </summary>
        public string Key { get; set; }

        /// <summary>
        ///     Content specified language.
        /// </summary>
        public SupportedLanguages Language { get; set; }

        /// <summary>
        ///     Topic content.
        /// </summary>
        public string Content { get; set; }
    }
}
