/*
 * Describes a web page by two localized addresses, one online and one offline, plus a zoom factor.
 * GetUrl probes the internet connection on every call and records the result. It then picks the
 * online address, the offline one when offline use is enabled, or a shared empty page. Url and
 * IsEmptyUrl go through GetUrl, and MatchUrl relies on the connection state that GetUrl recorded.
 * Runtime-only and derived properties carry JsonIgnore, so only the two dictionaries, the flag and
 * the zoom are serialized.
 */
namespace LorroTra
{
	using System;
	using System.ComponentModel;
	using System.Runtime.CompilerServices;
	using System.Windows;
	using Newtonsoft.Json;
	using Xceed.Wpf.Toolkit.PropertyGrid.Attributes;
   
	[Serializable]
	[LicenseProvider(typeof(Protection.LicenseProvider))]
	public class WebUrl
	{
		TextDictionary online;
		TextDictionary offline;
		bool useOffline;
		double zoom;
		bool isInternetConnection;

		[MethodImpl(MethodImplOptions.NoInlining)]
		static WebUrl()
		{
			LicenseManager.Validate(typeof(WebUrl));
		}
		
		public TextDictionary Online
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { if (online == null) { online = new TextDictionary(); } return online; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { online = value; }
		}
	
		public TextDictionary Offline
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { if (offline == null) { offline = new TextDictionary(); } return offline; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { offline = value; }
		}

		public bool UseOffline
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return useOffline; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { useOffline = value; }
		}

		public double Zoom
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return zoom; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { zoom = value; }
		}

		[JsonIgnore]
		public string Url
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return GetUrl(); }
		}

		[JsonIgnore]
		public bool IsInternetConnection
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return isInternetConnection; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { isInternetConnection = value; }
		}

		[JsonIgnore]
		public bool IsEmptyUrl
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				var url = GetUrl();
				// True for an empty address or for the empty page, for example when offline with
				// UseOffline false. Each read probes connectivity.
				if (X.String.IsEmpty(url)) { return true; }
				if (Object.Equals(url, Constants.EmptyHtml)) { return true; }
				return false;
			}
		}

		[JsonIgnore]
		public string OnlineUrl
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return Online.Value; }
		}

		[JsonIgnore]
		public string OfflineUrl
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return Offline.Value; }
		} 
			
		[MethodImpl(MethodImplOptions.NoInlining)]
		public WebUrl() // empty URL
		{
			online = null;
			offline = null;
			useOffline = false;
			zoom = 1.0f;
			isInternetConnection = true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public WebUrl(WebUrl webUrl)
		{
			online = null;
			offline = null;
			useOffline = false;
			zoom = 1.0f;
			// The connection flag is not taken from the source. The copy counts as connected until
			// its next GetUrl.
			isInternetConnection = true;
			if (webUrl != null)
			{
				Online = new TextDictionary(webUrl.Online);
				Offline = new TextDictionary(webUrl.Offline);
				UseOffline = webUrl.UseOffline;
				Zoom = webUrl.Zoom;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public WebUrl(String url, double zoom = 1.0f) // zero language URL
		{
			online = null;
			offline = null;
			useOffline = false;
			this.zoom = 1.0f;
			isInternetConnection = true;
			Zoom = zoom;
			// The single address goes under Lang.common in the online dictionary, and the offline
			// dictionary stays empty.
			Online.Add(Lang.common, url);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string GetUrl()
		{
			// Assigned on each call, so MatchUrl sees the state from the latest GetUrl, or true if
			// GetUrl has not run yet.
			IsInternetConnection = X.Internet.IsInternetConnection; 
			if (IsInternetConnection)
			{
				return App.GetUrl(Online.Value);
			}
			else
			{
				if (UseOffline) { return App.GetUrl(Offline.Value); }
				// Offline without an enabled offline address gives the empty page, which
				// IsEmptyUrl counts as empty.
				return Constants.EmptyHtml;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool MatchUrl(string url) // for visited URL and related pages
		{
			if (IsInternetConnection)
			{
				// Exact, case-sensitive string comparison against the address for the application
				// language. An online address that resolves to the empty page never matches.
				var online = App.GetUrl(Online.GetValue(App.AppLang, null));
				if (Object.Equals(online, Constants.EmptyHtml)) return false;
				return Object.Equals(online, url);
			}
			else // check web files located in the same directory or below it
			{
				string offline = App.GetUrl(Offline.GetValue(App.AppLang, null));
				// Offline, a match needs the url to be an existing file whose folder starts with
				// the offline page's folder, compared in lowercase. For example, a page in
				// help/sub matches an offline page in help. Both strings must be absolute URIs, or
				// the Uri constructors throw.
				if (X.String.IsEmpty(System.IO.Path.GetExtension(url))) return false; // url is not file path
				var offlineUri = new Uri(offline);
				var urlFileUri = new Uri(url);
				if (!X.IO.FileExists(urlFileUri.AbsolutePath)) return false;
				var offlineDir = System.IO.Path.GetDirectoryName(offlineUri.AbsolutePath).ToLower();
				var urlFileDir = System.IO.Path.GetDirectoryName(urlFileUri.AbsolutePath).ToLower();
				return urlFileDir.StartsWith(offlineDir);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Clear()
		{
			Online.Clear();
			Offline.Clear();
			// IsInternetConnection is left unchanged.
			UseOffline = false;
			Zoom = 1;
		}
 
	}
}
