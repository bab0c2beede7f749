/*
 * Holds two strings and a nested child of the same type, raising PropertyChanged with the property
 * name after each assignment.
 */
using System.ComponentModel;

namespace UIT.Sample
{
	public class CustomObject : INotifyPropertyChanged
	{
		string prop1;
		string prop2;
		CustomObject child;

		public string Prop1
		{
			get { return prop1; }
			set { prop1 = value; OnPropertyChanged("Prop1"); }
		}

		public string Prop2
		{
			get { return prop2; }
			set { prop2 = value; OnPropertyChanged("Prop2"); }
		}

		public CustomObject Child
		{
			get { return child; }
			set { child = value; OnPropertyChanged("Child"); }
		}

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Sends this object as sender, so listeners on a nested Child can tell which instance
		/// changed.
		/// </summary>
		void OnPropertyChanged(string propertyName)
		{
			// Does nothing when no handler is attached; setters raise it even when the assigned
			// value equals the old one.
			if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}
	}
}
