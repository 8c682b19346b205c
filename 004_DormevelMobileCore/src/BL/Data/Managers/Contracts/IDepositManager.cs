using Dormevel.Mobile.Core.DAL.Entities;

namespace Dormevel.Mobile.Core.BL.Data.Managers.Contracts
{
    /// <summary>
    /// Use for smaller tables only. Unsecure: secure data at app level.
    /// </summary>
    public interface IDepositManager
    {
        /// <summary>
        /// String stored under a label.
        /// </summary>
        string Get(string label);

        /// <summary>
        /// Value under a label, converted to T.
        /// </summary>
        T Get<T>(string label);

        void Set(string label, string data);

        /// <summary>
        /// Finds an entry by label and data.
        /// </summary>
        DepositEntity GetByData(string label, string data);

        void SetByData(string label, string data);
    }
}
