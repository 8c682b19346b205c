/*
 * Keeps an order as text under a unique OrderId index. Its best UTC arrival date and reservation
 * status are stored as separate columns so they can be queried without reading the order text.
 */
using BRIRIBEX.Web.Models.Enums;
using SQLite;
using System;

namespace Dormevel.Mobile.Core.DAL.Entities
{
    public class OrderEntity : BaseEntity
    {
        [Indexed(Name = nameof(OrderId), Order = 1, Unique = true)]
        public string OrderId { get; set; }
        public string Order { get; set; }
        public DateTime ArrivalDateBestUtc { get; set; }
        public ReservationStatusEnum OrderReservationStatus { get; set; }
    }
}
