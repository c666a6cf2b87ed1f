/*
 * Carries a keyboard key and whether it is now pressed as the payload of a WPF routed event; both
 * values are set once at construction and exposed only through read-only properties.
 */
using System.Windows;
namespace LorroTra
{
    public class IsKeyPressedChangedEventArgs : RoutedEventArgs
    {
        private bool isPressed = false;
        private KeyboardKey key = null;
        public bool IsPressed
        {
[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return isPressed;
            }
        }
        public KeyboardKey Key
        {
[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return key;
            }
        }
/// <summary>
/// Stores both arguments as given, with no null check on key, so Key returns null if null was
/// passed.
/// </summary>
[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public IsKeyPressedChangedEventArgs(KeyboardKey key, bool isPressed)
        {
            this.isPressed = false;
            this.key = null;
            this.isPressed = isPressed;
            this.key = key;
        }
    }
}
