using System.Runtime.CompilerServices;

namespace LorroTra
{
	/// <summary>
	/// Window type with no behaviour of its own beyond AppWindow.
	/// </summary>
	public class ZALTATROAppWindow : AppWindow
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ZALTATROAppWindow()
		{
		}
	}
}
