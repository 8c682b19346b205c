// Stand-in for Google Play services Tasks (Android.Gms.Tasks, Android.Gms.Extensions): a task that is already complete and carries its result.
using System.Runtime.CompilerServices;
using Android.App;
using Android.OS;

namespace Android.Gms.Tasks
{
	public interface IOnSuccessListener
	{
		void OnSuccess(Java.Lang.Object result);
	}

	public class Task : Java.Lang.Object
	{
		public Task(Java.Lang.Object result)
		{
			Result = result;
		}

		public Java.Lang.Object Result { get; }

		/// <summary>The listener gets the result on the main thread once the caller has returned, as with a task that completes later.</summary>
		public Task AddOnSuccessListener(Activity activity, IOnSuccessListener listener)
		{
			new Handler(Looper.MainLooper).Post(() => listener.OnSuccess(Result));
			return this;
		}
	}
}

namespace Android.Gms.Extensions
{
	public static class TasksExtensions
	{
		public static System.Threading.Tasks.Task<TResult> AsAsync<TResult>(this Android.Gms.Tasks.Task task) where TResult : Java.Lang.Object
		{
			return System.Threading.Tasks.Task.FromResult((TResult)task.Result);
		}

		public static TaskAwaiter<Java.Lang.Object> GetAwaiter(this Android.Gms.Tasks.Task task)
		{
			return task.AsAsync<Java.Lang.Object>().GetAwaiter();
		}
	}
}
