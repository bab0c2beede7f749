using System.ComponentModel;

namespace UIT.Sample
{
    public class CustomObject : INotifyPropertyChanged
    {
        private string prop1;

        public string Prop1
        {
            get { return prop1; }
            // Raised on every set, even an unchanged one; the name must match the property for
            // bindings to update.
            set { prop1 = value; OnPropertyChanged("Prop1"); }
        }

        private string prop2;

        public string Prop2
        {
            get { return prop2; }
            set { prop2 = value; OnPropertyChanged("Prop2"); }
        }

        private CustomObject child;

        public CustomObject Child
        {
            get { return child; }
            set { child = value; OnPropertyChanged("Child"); }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            // With no subscribers the event is null, and invoking it would throw.
            if(PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
