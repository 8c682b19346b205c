namespace Dormevel.Mobile.Core.AL.Calendar.Models
{
    /// <summary>
    /// Device calendar as shown to the user; an instance is serialized to local storage as the
    /// chosen calendar.
    /// </summary>
    public class Calendar
    {
        /// <summary>
        /// Gets or sets the calendar identifier.
        /// </summary>
        /// <value>The calendar identifier.</value>
        public string Id { get; set; }

        /// <summary>
        /// Gets or sets the name of the calendar.
        /// </summary>
        /// <value>The name of the calendar.</value>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the color of the calendar.
        /// </summary>
        /// <value>The color of the calendar.</value>
        public string Color { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is can edit calendar.
        /// </summary>
        /// <value><c>true</c> if this instance is can edit calendar; otherwise, <c>false</c>.</value>
        public bool IsCanEditCalendar { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is can edit events.
        /// </summary>
        /// <value><c>true</c> if this instance is can edit events; otherwise, <c>false</c>.</value>
        public bool IsCanEditEvents { get; set; }
    }
}
