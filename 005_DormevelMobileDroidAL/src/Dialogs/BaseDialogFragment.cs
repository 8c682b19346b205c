/*
 * A base for dialog fragments that receive their view model through SetViewModel. NewInstance
 * creates a fragment with its parameterless constructor and passes it the view model before
 * returning it. The generic subclass adds a typed ViewModel field.
 */
using AndroidX.Fragment.App; 
using Dormevel.Mobile.Core.AL.ViewModels.Dialogs.Common; 
namespace Dormevel.Mobile.Droid.AL.Dialogs 
{ 
    public abstract class BaseDialogFragment : DialogFragment 
    { 
        public abstract void SetViewModel(BaseDialogViewModel viewModel); 
        public static BaseDialogFragment NewInstance<TFragment>(BaseDialogViewModel viewModel) where TFragment : BaseDialogFragment, new() 
        { 
            var fragment = new TFragment(); 
            fragment.SetViewModel(viewModel); 
            return fragment; 
        } 
    } 
    public abstract class BaseDialogFragment<T> : BaseDialogFragment where T : BaseDialogViewModel 
    { 
        protected T ViewModel; 
    } 
}
