using System.Collections.Generic;
using LorroTra.X;
using System.ComponentModel;

namespace LorroTra
{
	/// <summary>
	/// Information below relates to adding WebFavorites menu button to side panels.
	/// </summary>
	[LicenseProvider(typeof(Protection.LicenseProvider))]
	public class WebFavorites
	{
		static WebFavorites()
		{
			LicenseManager.Validate(typeof(WebFavorites));
		}
		private bool FEnabled;
		/// <summary>
		/// Indicates whether the functionality is enabled or not.
		/// </summary>
		public bool Enabled
		{
			get
			{
				return FEnabled;
			}
			set
			{
				FEnabled = value;
			}
		}
		private List<WebFavoriteItem> FItems;
		/// <summary>
		/// Bookmark storage.
		/// </summary>
		public List<WebFavoriteItem> Items
		{
			get
			{
				// Lazy creation keeps Items non-null, so HasActiveItems and GetUserFiles need no
				// null check.
				if (FItems == null) FItems = new List<WebFavoriteItem>();
				return FItems;
			}
			set
			{
				FItems = value;
			}
		}
		/// <summary>
		/// Returns true, if there are enabled bookmarks.
		/// </summary>
		public bool HasActiveItems
		{
			get
			{
				// The feature switch overrides the items: when it is off, nothing counts as active
				// even with enabled bookmarks.
				if (!Enabled) return false;
				if (Items.Count == 0) return false;
				bool itemFound = false;
				// Stops at the first enabled bookmark; if all are disabled the list counts as
				// inactive.
				foreach (WebFavoriteItem item in Items)
				{
					if (item.Enabled)
					{
						itemFound = true;
						break;
					}
				}
				return itemFound;
			}
		}
		/// <summary>
		/// Returns a list of file specifications in the user area that depend on this bookmark list.
		/// </summary>
		public List<string> GetUserFiles()
		{
			List<string> result = new List<string>();
			// Collected from every bookmark, whether or not it or the list is enabled.
			foreach (WebFavoriteItem item in Items) result.AddRange(item.GetUserFiles());
			return result;
		}
	}
}
