/*
 * Stores a tutorial package per type and language as JSON text in Tutorial, plus a content hash
 * and an images-loaded flag. Model gives a cached object view of that JSON; it is excluded from
 * both JSON and the table. Changes made through Model reach the Tutorial column only after
 * SaveModel serializes the cached model back, so call it before saving the entity.
 */
using Dormevel.Mobile.Core.AL.ViewModels.Entities.Tutorial;
using Newtonsoft.Json;
using SQLite;
using BRIRIBEX.Web.Models.MobileContent.UserTutorial;

namespace Dormevel.Mobile.Core.DAL.Entities
{
    public sealed class TutorialEntity : BaseEntity
    {
        private UserTutorialDomainModel _model;

        /// <summary>
        /// Tutorial package type
        /// </summary>
        public TutorialType TutorialType { get; set; }

        /// <summary>
        /// Tutorial language id
        /// </summary>
        public string LanguageId { get; set; }

        /// <summary>
        /// JSON of the <see cref="UserTutorialDomainModel" />.
        /// </summary>
        public string Tutorial { get; set; }
        public int ContentHashKey { get; set; }
        public bool ImagesLoaded { get; set; }

        /// <summary>
        /// Cached <see cref="UserTutorialDomainModel" />.
        /// </summary>
        [JsonIgnore, Ignore]
        public UserTutorialDomainModel Model
        {
            // Deserializes once, treating null text as an empty string, then reuses the cached
            // object. Assigning Tutorial directly afterwards is not seen while a model is cached.
            get { return _model ?? (_model = Deserialize<UserTutorialDomainModel>(Tutorial ?? "")); }
            set { _model = value; }
        }

        internal void SaveModel()
        {
            Tutorial = Serialize(_model);
        }
    }
}
