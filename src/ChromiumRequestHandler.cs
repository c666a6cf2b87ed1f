/*
 * Implements the CefSharp request handler so that navigation decisions go to subscribers of
 * ChromiumBeforeBrowseEvent, while the other callbacks return fixed answers. A subscriber receives
 * the request URL and returns true to let the navigation go on. The handler inverts that answer
 * because returning true from OnBeforeBrowse cancels the navigation. With no subscriber, every
 * navigation proceeds. The static constructor validates the license first.
 */
using CefSharp;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;


namespace LorroTra
{
	[LicenseProvider(typeof(Protection.LicenseProvider))]
	public class ChromiumRequestHandler : IRequestHandler
	{
		/// <summary>
		/// Multicast delegate behind the event; null when no handler is attached.
		/// </summary>
		private ChromiumBeforeBrowseDelegate _beforeBrowse;

		public event ChromiumBeforeBrowseDelegate ChromiumBeforeBrowseEvent
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			add
			{
			// Lock-free add: read the current delegate, build the combined one, and publish it
			// only if the field still holds what was read. If another thread changed the field
			// meanwhile, retry with the new value.
			ChromiumBeforeBrowseDelegate val = _beforeBrowse;
			ChromiumBeforeBrowseDelegate val2;
			do
			{
				val2 = val;
				ChromiumBeforeBrowseDelegate value2 = (ChromiumBeforeBrowseDelegate)Delegate.Combine(val2, value);
				val = System.Threading.Interlocked.CompareExchange<ChromiumBeforeBrowseDelegate>(ref _beforeBrowse, value2, val2);
			}
			while ((object)val != (object)val2);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			remove
			{
			// Same compare-and-retry loop as add, but using Delegate.Remove, which leaves the
			// field null once the last handler is gone.
			ChromiumBeforeBrowseDelegate val = _beforeBrowse;
			ChromiumBeforeBrowseDelegate val2;
			do
			{
				val2 = val;
				ChromiumBeforeBrowseDelegate value2 = (ChromiumBeforeBrowseDelegate)Delegate.Remove(val2, value);
				val = System.Threading.Interlocked.CompareExchange<ChromiumBeforeBrowseDelegate>(ref _beforeBrowse, value2, val2);
			}
			while ((object)val != (object)val2);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool OnBeforeBrowse(IWebBrowser browserControl, IBrowser browser, IFrame frame, IRequest request, bool isRedirect)
		{
			if (_beforeBrowse != null)
			{
				// With several subscribers, only the last one's return value counts, as with any
				// multicast delegate call. For example, a final handler returning false makes this
				// true and blocks the URL.
				return !_beforeBrowse(request.Url);
			}
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool GetAuthCredentials(IWebBrowser browserControl, IBrowser browser, IFrame frame, bool isProxy, string host, int port, string realm, string scheme, IAuthCallback callback)
		{
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool OnBeforePluginLoad(IWebBrowser browserControl, IBrowser browser, string url, string policyUrl, WebPluginInfo info)
		{
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public CefReturnValue OnBeforeResourceLoad(IWebBrowser browserControl, IBrowser browser, IFrame frame, IRequest request, IRequestCallback callback)
		{
			// Every resource load continues at once, without waiting on the callback.
			return CefReturnValue.Continue;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool OnCertificateError(IWebBrowser browserControl, IBrowser browser, CefErrorCode errorCode, string requestUrl, ISslInfo sslInfo, IRequestCallback callback)
		{
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool OnOpenUrlFromTab(IWebBrowser browserControl, IBrowser browser, IFrame frame, string targetUrl, WindowOpenDisposition targetDisposition, bool userGesture)
		{
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnPluginCrashed(IWebBrowser browserControl, IBrowser browser, string pluginPath)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool OnProtocolExecution(IWebBrowser browserControl, IBrowser browser, string url)
		{
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool OnQuotaRequest(IWebBrowser browserControl, IBrowser browser, string originUrl, long newSize, IRequestCallback callback)
		{
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnRenderProcessTerminated(IWebBrowser browserControl, IBrowser browser, CefTerminationStatus status)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnRenderViewReady(IWebBrowser browserControl, IBrowser browser)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnResourceRedirect(IWebBrowser browserControl, IBrowser browser, IFrame frame, IRequest request, ref string newUrl)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ChromiumRequestHandler()
		{
			_beforeBrowse = null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		static ChromiumRequestHandler()
		{
			LicenseManager.Validate(typeof(ChromiumRequestHandler));
		}
	}

}
