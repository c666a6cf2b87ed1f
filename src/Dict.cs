/*
 * Keeps one static two-level string map, created empty on first read.
 */
using System.Collections.Generic;
namespace LorroTra
{
	public static partial class Dict
	{
		private static Dictionary<string, Dictionary<string, string>> _Items;

		public static Dictionary<string, Dictionary<string, string>> Items {
			get {
				if (_Items == null) {
					_Items = new Dictionary<string, Dictionary<string, string>> ();
				}
				return _Items;
			}
			// Setting null makes the next read build a new empty map.
			set {
				_Items = value;
			}
		}

	}
}
