using System.Xml.Serialization;

using LorroTra.X;

namespace LorroTra
{
	public class DocViewerModuleDefinition
	{
		#region Constructors and destructors

		/// <summary>
		/// A new definition has no title or path and opens at actual size.
		/// </summary>
		public DocViewerModuleDefinition()
		{
			this._title = null;
			this._filePath = null;
			this._initSize = DocInitSize.ActualSize;
		}

		#endregion

		#region Fields

		private TextDictionary _title;
		private TextDictionary _filePath;
		private DocInitSize _initSize;

		#endregion

		#region Properties

		/// <summary>
		/// Title of the document.
		/// </summary>
		public TextDictionary Title
		{
			// Lazily creates an empty dictionary so callers can read Title.Value without a null
			// check; a null set is replaced on the next read.
			get
			{
				if (this._title == null) this._title = new TextDictionary();
				return this._title;
			}
			set { this._title = value; }
		}

		/// <summary>
		/// File name or Url of the document to show.
		/// </summary>
		public TextDictionary FilePath
		{
			get
			{
				if (this._filePath == null) this._filePath = new TextDictionary();
				return this._filePath;
			}
			set { this._filePath = value; }
		}

		/// <summary>
		/// Initial size of the document.
		/// </summary>
		public DocInitSize InitSize
		{
			get { return this._initSize; }
			set { this._initSize = value; }
		}

		#endregion
	}
}
