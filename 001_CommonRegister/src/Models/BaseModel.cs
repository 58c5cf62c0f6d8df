/*
 * Base for bindable models. CallerMemberName fills in the calling property's name, and nothing is
 * raised when no handler is attached.
 */
using System.ComponentModel;

namespace CommonRegister.Models
{
   public class BaseModel:INotifyPropertyChanged
    {
       public event PropertyChangedEventHandler PropertyChanged;
       protected void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
       {
           this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
       }
    }
}
