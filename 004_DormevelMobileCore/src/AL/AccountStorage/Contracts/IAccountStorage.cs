using Dormevel.Mobile.Core.BL.Data.Models;

namespace Dormevel.Mobile.Core.AL.AccountStorage.Contracts
{
    /// <summary>
    /// Stored objects are addressed by a string key. Save overwrites any earlier value under the
    /// same key.
    /// </summary>
    public interface IAccountStorage
    {
        void Save(Account account, string key);

        void Delete(Account account, string key);

        bool IsAccountStored(string key);

        /// <summary>
        /// T must be a reference type, which the class constraint enforces.
        /// </summary>
        T Get<T>(string key) where T : class;

        /// <summary>
        /// Saves the specified account.
        /// </summary>
        /// <typeparam name="T">The type of stored object should have default constructor, so no non-parameter constructors allowed.</typeparam>
        /// <param name="account">The account.</param>
        /// <param name="key">The key.</param>
        void Save<T>(T account, string key) where T : class;

        /// <summary>
        /// Deletes item with specified key by overriting with empty object.
        /// </summary>
        /// <param name="key">The key.</param>
        void Delete(string key);
    }
}
