/*
 * Adds a bubbling UserTextChanged routed event to a TextBox. It is raised on Back, Delete and
 * Return key presses, on text input, on paste, and on text changes while the box has focus. A
 * single keystroke can raise it more than once, for example once from the text-input preview and
 * again from the focused text change. The preview-based raises happen before the text is updated,
 * so a handler that reads Text at that moment sees the old value.
 */
using System.Windows.Controls;
using CefSharp.Wpf;
using System.Windows;
using System.Windows.Markup;
using System.Runtime.CompilerServices;

namespace LorroTra
{
	public class TextBoxEx : TextBox
	{
		public static readonly RoutedEvent UserTextChangedEvent = System.Windows.EventManager.RegisterRoutedEvent("UserTextChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(TextBoxEx));

		public event RoutedEventHandler UserTextChanged
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			add
			{
				this.AddHandler(UserTextChangedEvent, value);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			remove
			{
				this.RemoveHandler(UserTextChangedEvent, value);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TextBoxEx()
		{
			// Paste goes through this handler, so pasting also counts as a user edit.
			System.Windows.DataObject.AddPastingHandler(this, DataObjectPastingEventHandler);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void RaiseUserChanged()
		{
			RoutedEventArgs newEventArgs = new RoutedEventArgs(UserTextChangedEvent, this);
			RaiseEvent(newEventArgs);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void OnPreviewKeyDown(System.Windows.Input.KeyEventArgs e)
		{
			base.OnPreviewKeyDown(e);

			// These keys can change text without producing text input. Return raises the event
			// even when the box accepts no newlines.
			if (e.Key == System.Windows.Input.Key.Back || e.Key == System.Windows.Input.Key.Delete || e.Key == System.Windows.Input.Key.Return)
				RaiseUserChanged();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void OnPreviewTextInput(System.Windows.Input.TextCompositionEventArgs e)
		{
			base.OnPreviewTextInput(e);
			RaiseUserChanged(); 
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void OnTextChanged(TextChangedEventArgs e)
		{
			base.OnTextChanged(e);

			// Text set from code while the box is unfocused does not raise the event.
			if (this.IsFocused)
				RaiseUserChanged();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void DataObjectPastingEventHandler(object sender, DataObjectPastingEventArgs e)
		{
			RaiseUserChanged();
		}
	}
}
