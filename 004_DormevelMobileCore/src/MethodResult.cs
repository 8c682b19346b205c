
/*
 * Holds a current and a previous value of any type as a settable result model.
 */
namespace Dormevel.Mobile.Core
{
	public class MethodResult<T> : IResultModel<T>
	{
		public T CurrentValue
		{
			get { return _currentValue; }
			set
			{
				_currentValue = value;
			}
		}

		public T OldValue
		{
			get { return _oldValue; }
			set
			{
				_oldValue = value;
			}
		}

		private T _currentValue;
		private T _oldValue;
	}
}
