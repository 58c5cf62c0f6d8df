// Stand-in for the maker's MVVM library TS.MvvmLight (not served by any registry): it hands on to
// the MVVM Light Toolkit (NuGet MvvmLightLibs), which does the same work.
namespace TS.MvvmLight
{
    /// <summary>Base of bindable objects: INotifyPropertyChanged with RaisePropertyChanged.</summary>
    public class BindBase : GalaSoft.MvvmLight.ObservableObject
    {
    }

    /// <summary>Base of view models; its IsInDesignModeStatic tells whether a designer hosts it.</summary>
    public class ViewModelBase : GalaSoft.MvvmLight.ViewModelBase
    {
    }
}
