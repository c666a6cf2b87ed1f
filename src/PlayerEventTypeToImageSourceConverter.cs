/*
 * Maps a PlayerEventType value to its icon for WPF data binding, one PNG per listed event type;
 * conversion works one way only.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media.Imaging;

namespace LorroTra
{

	internal class PlayerEventTypeToImageSourceConverter : IValueConverter
	{
#region Methods
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// A null binding value gives no image; any other value must unbox to PlayerEventType,
			// or the cast throws.
			if (value == null) return null;

			switch ((PlayerEventType)value)
			{
				case PlayerEventType.ChangeBackground:
					// A new BitmapImage is built from the pack URI on every call; the images are
					// loaded from the LorroTra.Core assembly resources.
					return new BitmapImage(new Uri("pack://application:,,,/LorroTra.Core;component/Images/EventTypes/ChangeBackground.png"));
				case PlayerEventType.PlaySound:
					return new BitmapImage(new Uri("pack://application:,,,/LorroTra.Core;component/Images/EventTypes/PlaySound.png"));
				case PlayerEventType.PlayVideo:
					return new BitmapImage(new Uri("pack://application:,,,/LorroTra.Core;component/Images/EventTypes/PlayVideo.png"));
				case PlayerEventType.ShowImage:
					return new BitmapImage(new Uri("pack://application:,,,/LorroTra.Core;component/Images/EventTypes/ShowImage.png"));
				case PlayerEventType.ShowText:
					return new BitmapImage(new Uri("pack://application:,,,/LorroTra.Core;component/Images/EventTypes/ShowText.png"));
				case PlayerEventType.ShowWebPage:
					return new BitmapImage(new Uri("pack://application:,,,/LorroTra.Core;component/Images/EventTypes/ShowWebPage.png"));
				case PlayerEventType.ShowFlash:
					return new BitmapImage(new Uri("pack://application:,,,/LorroTra.Core;component/Images/EventTypes/ShowFlash.png"));
			}
			// An enum value with no case above falls through to here, so the bound image stays
			// empty.
			return null;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// Icons cannot be turned back into event types, so any binding using this converter
			// must be one-way.
			throw new NotSupportedException();
		}
		#endregion // Methods
	}
}
