/*
 * Passes objects between activities by serializing them to JSON strings stored as intent extras
 * under keys the caller chooses. RetrieveData reads them back with the same serializer. The id
 * given to TransferData must match the one given to RetrieveData, and T must match the serialized
 * shape.
 */
using Android.Content;
using AndroidX.AppCompat.App;
using Dormevel.Mobile.Core.Utils.Serialization.Contracts;
using IJsonSerializer = Dormevel.Mobile.Core.Utils.Serialization.Contracts.IJsonSerializer;

namespace Dormevel.Mobile.Droid.AL.Utils
{
    public class DataTransferUtils
    {
        private readonly IJsonSerializer _serializer;

        public DataTransferUtils(IJsonSerializer serializer)
        {
            _serializer = serializer;
        }

        public T RetrieveData<T>(Intent intent, string id)
        {
            var json = intent.GetStringExtra(id);
            // A missing or empty extra returns default(T) without calling the serializer, for
            // example null for reference types.
            if (string.IsNullOrEmpty(json)) return default;
            var data = _serializer.Deserialize<T>(json);
            return data;
        }

        public Intent TransferData<TActivity>(Context context, string id, object data) where TActivity : AppCompatActivity
        {
            var intent = new Intent(context, typeof(TActivity));
            var json = _serializer.Serialize(data);
            intent.PutExtra(id, json);
            return intent;
        }

        public Intent TransferData<TActivity>(Context context, string id1, object data1, string id2, object data2) where TActivity : AppCompatActivity
        {
            var intent = new Intent(context, typeof(TActivity));
            var json = _serializer.Serialize(data1);
            var json2 = _serializer.Serialize(data2);
            intent.PutExtra(id1, json);
            // If id2 equals id1, this overwrites the first extra.
            intent.PutExtra(id2, json2);
            return intent;
        }
    }
}
