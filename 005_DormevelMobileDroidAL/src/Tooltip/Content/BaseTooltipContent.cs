/*
 * A template for tooltip content. The constructor inflates the layout with no parent. GetView
 * first looks up child views and then binds data, in that fixed order, and returns the inflated
 * view. Each call to GetView repeats both steps.
 */
using Android.Content;
using Android.Views;

namespace Dormevel.Mobile.Droid.AL.Tooltip.Content
{
    public abstract class BaseTooltipContent
    {
        protected View _contentView;

        public BaseTooltipContent(Context context, int layoutId)
        {
            var inflater = context.GetSystemService(Context.LayoutInflaterService) as LayoutInflater;
            _contentView = inflater.Inflate(layoutId, null);
        }

        public View GetView()
        {
            InitViewItems();
            BindData();
            return _contentView;
        }

        protected abstract void InitViewItems();

        protected abstract void BindData();
    }
}
