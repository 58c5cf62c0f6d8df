/*
 * Base for view models: OnPropertyChanged raises PropertyChanged with the given property name, and
 * does nothing while no handler is subscribed.
 */
using System.ComponentModel;

namespace IxdeNia.ViewModels
{
    /// <summary>
    /// 视图模型基类：属性改变时通知绑定的界面
    /// </summary>
    public class ContextBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
