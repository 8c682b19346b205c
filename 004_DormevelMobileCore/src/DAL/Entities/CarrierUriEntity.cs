/*
 * Persists a carrier URI resource: carrier id, resource type, data and HTTP request type. The
 * entity is marked UserlessEntity, and its property list is kept as JSON text in
 * SerializedProperties. The Properties view converts to and from that string, so only the string
 * column reaches SQLite.
 */
using BRIRIBEX.Carriers.Models;
using BRIRIBEX.Carriers.Models.Enums;
using System.Collections.Generic;
using System.Linq;
using Dormevel.Mobile.Core.DAL.Entities.Common;

namespace Dormevel.Mobile.Core.DAL.Entities
{
    [UserlessEntity]
    public class CarrierUriEntity : BaseEntity
    {
        private string _serializedProperties;

        /// <summary>
        /// JSON text of <see cref="Properties"/> as stored in the database.
        /// </summary>
        public string SerializedProperties
        {
            get { return _serializedProperties; }
            set { _serializedProperties = value; }
        }

        public string CarrierId { get; set; }
        public CarrierUriResourceType ResourceType { get; set; }
        public string Data { get; set; }
        public HttpRequestType HttpRequestType { get; set; }

        /// <summary>
        /// The getter deserializes a fresh collection on every read, so editing the returned items
        /// does not persist; assign the collection back to store changes.
        /// </summary>
        [SQLite.Ignore]
        public IEnumerable<CarrierUriPropModel> Properties
        {
	        get
	        {
				// An empty or null string reads back as an empty array, never null.
				return string.IsNullOrEmpty(_serializedProperties)
					? new CarrierUriPropModel[0]
					: Deserialize<IEnumerable<CarrierUriPropModel>>(_serializedProperties);
			}
	        set
	        {
				// Null or an empty sequence is stored as string.Empty, which the getter turns back
				// into an empty array.
				_serializedProperties = value != null && value.Any() 
					? Serialize(value) 
					: string.Empty;
			}
        }

        public CarrierUriEntity()
        {
        }

        public CarrierUriEntity(CarrierUriModel dto)
        {
            // A null dto leaves every field at its default.
            if (dto != null)
            {
                CarrierId = dto.CarrierId;
                ResourceType = dto.ResourceType;
                Data = dto.Data;
                HttpRequestType = dto.HttpRequestType;
                Properties = dto.Properties;
            }
        }
    }
}
