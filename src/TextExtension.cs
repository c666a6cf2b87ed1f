using System;
using System.Windows.Markup;

namespace LorroTra
{
	/// <summary>
	/// XAML markup extension {local:Text Name=key}: the configuration text of the key
	/// (App.ConfigText).
	/// </summary>
	[MarkupExtensionReturnType(typeof(string))]
	public class TextExtension : MarkupExtension
	{
		public string Name { get; set; }

		public override object ProvideValue(IServiceProvider serviceProvider)
		{
			return App.ConfigText(Name);
		}
	}
}
