/*
 * Holds the saved description of one module: its type, its identifier and one settings object for
 * each kind of module, so one definition shape can be serialized for every module type. Each
 * settings property is created empty on first read, so a getter never returns null, even when the
 * stored data lacked that section. GetUserFiles collects the file paths referenced by the video,
 * document, photo gallery and list settings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using LorroTra;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Media.Animation;
using LorroTra.X;
using Newtonsoft.Json;

namespace LorroTra
{
    [LicenseProvider(typeof(Protection.LicenseProvider))]
	public class ModuleDefinition
	{
		/// <summary>
		/// Serialized as the enum member name rather than its number, so saved definitions stay
		/// readable and do not depend on the numeric values.
		/// </summary>
		[JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
		public ModuleType Type { get; set; }
		public string ModuleID { get; set; }

		ModulePrinterSettings mPrinter = null;
		/// <summary>
		/// Assigning null resets the section, and the next read replaces it with a fresh default
		/// object. Every other section below follows the same pattern.
		/// </summary>
		public ModulePrinterSettings Printer
		{
			get
			{
				if (mPrinter == null)
					mPrinter = new ModulePrinterSettings();
				return mPrinter;
			}
			set { mPrinter = value; }
		}

		VideoPlayerModuleDefinition mVideoPlayer = null;
		public VideoPlayerModuleDefinition VideoPlayer
		{
			get
			{
				if (mVideoPlayer == null)
					mVideoPlayer = new VideoPlayerModuleDefinition();
				return mVideoPlayer;
			}
			set { mVideoPlayer = value; }
		}

		DocViewerModuleDefinition mDocViewer = null;
		public DocViewerModuleDefinition DocViewer
		{
			get
			{
				if (mDocViewer == null)
					mDocViewer = new DocViewerModuleDefinition();
				return mDocViewer;
			}
			set { mDocViewer = value; }
		}

		PhotoGalleryModuleDefinition mPhotoGallery = null;
		public PhotoGalleryModuleDefinition PhotoGallery
		{
			get
			{
				if (mPhotoGallery == null)
					mPhotoGallery = new PhotoGalleryModuleDefinition();
				return mPhotoGallery;
			}
			set { mPhotoGallery = value; }
		}

		WebExplorerModuleDefinition mWebExplorer = null;
		public WebExplorerModuleDefinition WebExplorer
		{
			get
			{
				if (mWebExplorer == null)
					mWebExplorer = new WebExplorerModuleDefinition();
				return mWebExplorer;
			}
			set { mWebExplorer = value; }
		}

		SendMailModuleDefinition mSendMail = null;
		public SendMailModuleDefinition SendMail
		{
			get
			{
				if (mSendMail == null)
					mSendMail = new SendMailModuleDefinition();
				return mSendMail;
			}
			set { mSendMail = value; }
		}

		ReadMailModuleDefinition mReadMail = null;
		public ReadMailModuleDefinition ReadMail
		{
			get
			{
				if (mReadMail == null)
					mReadMail = new ReadMailModuleDefinition();
				return mReadMail;
			}
			set { mReadMail = value; }
		}

		PostcardsModuleDefinition mPostcards = null;
		public PostcardsModuleDefinition Postcards
		{
			get
			{
				if (mPostcards == null)
					mPostcards = new PostcardsModuleDefinition();
				return mPostcards;
			}
			set { mPostcards = value; }
		}

		ListModuleDefinition mList = null;
		public ListModuleDefinition List
		{
			get
			{
				if (mList == null)
					mList = new ListModuleDefinition();
				return mList;
			}
			set { mList = value; }
		}

		JobOffersModuleDefinition mJobOffers = null;
		public JobOffersModuleDefinition JobOffers
		{
			get
			{
				if (mJobOffers == null)
					mJobOffers = new JobOffersModuleDefinition();
				return mJobOffers;
			}
			set { mJobOffers = value; }
		}

		WebPageModuleDefinition mWebPage = null;
		public WebPageModuleDefinition WebPage
		{
			get
			{
				if (mWebPage == null)
					mWebPage = new WebPageModuleDefinition();
				return mWebPage;
			}
			set { mWebPage = value; }
		}

		SendJobOfferModuleDefinition mSendJobOffer = null;
		public SendJobOfferModuleDefinition SendJobOffer
		{
			get
			{
				if (mSendJobOffer == null)
					mSendJobOffer = new SendJobOfferModuleDefinition();
				return mSendJobOffer;
			}
			set { mSendJobOffer = value; }
		}

		static ModuleDefinition()
		{
			LicenseManager.Validate(typeof(ModuleDefinition));
		}

		public ModuleDefinition()
		{
			UnlockLibLic.InitLicense();
			Type = ModuleType.None;
			// Set to an empty string instead of null, so code reading ModuleID can compare it
			// without a null check.
			ModuleID = "";
		}

		/// <summary>
		/// Chains to the parameterless constructor first, so the defaults are set and then
		/// overwritten by the given type and id.
		/// </summary>
		public ModuleDefinition(ModuleType type, string id) : this()
		{
            UnlockLibLic.InitLicense();
            Type = type;
			ModuleID = id;
		}

		/// <summary>
		/// Reading each section here creates it if it is missing, so calling this on a sparse
		/// definition fills in empty sections as a side effect. Paths are appended in a fixed order
		/// (video, document, gallery folders, then list entries), and duplicates are not removed.
		/// </summary>
		public List<string> GetUserFiles()
		{
			var result = new List<string>();
			result.AddRange(this.VideoPlayer.FilePath.GetUserFiles());
			result.AddRange(this.DocViewer.FilePath.GetUserFiles());
			result.AddRange(this.PhotoGallery.Folder.GetUserFilesFromDirs());
			result.AddRange(this.List.GetUserFiles());
			return result;
		}
	}
}
