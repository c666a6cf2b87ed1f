/*
 * Holds a button count, zero after construction, and can raise PropertyChanged for a named
 * property.
 */
using System.ComponentModel;

namespace LorroTra
{
	public class MenuModuleSettings : INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;

		private int _buttonsCount;

		public int ButtonsCount
		{
			get
			{
				return _buttonsCount;
			}
			set
			{
				_buttonsCount = value;
			}
		}

		protected void OnPropertyChanged(string propertyName)
		{
			// Copying the delegate first keeps the null check and the call on the same handler
			// list.
			PropertyChangedEventHandler handler = PropertyChanged;
			if (handler != null)
			{
				handler(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		public MenuModuleSettings()
		{
			_buttonsCount = 0;
		}
	}
}
