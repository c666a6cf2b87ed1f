/*
 * Shows one job offer, parsed from an XML string, as a modal dialog, and can print the offer or
 * pass it on as a mail message. The constructor fills each result text block from a named XML
 * element, builds the multi-part contact, employer and salary texts, and then shows or collapses
 * each caption/result pair from the module definition's ShowingFields flags. Printing uses a
 * PrintDocument whose page handler draws a header, as many of 14 fixed items as fit, and a footer.
 * The progress field carries the position in that item list from one page to the next, and
 * BeginPrint resets it for each job. The mail text is built from the captions and results that are
 * visible when the mail button is clicked.
 */
using System;
using System.Text;
using System.Drawing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace LorroTra
{
	public partial class JobOfferDetailsWindow : AppDialog
	{
		/// <summary>
		/// Count of print items finished in the current job, from 0 to 14. printItems only raises
		/// it; BeginPrint sets it back to 0, and the page handler stops paging when it reaches 14.
		/// </summary>
		private int progress; //printing progress
		/// <summary>
		/// Created anew on each Print click, so each job gets its own handlers and event state.
		/// </summary>
		private PrintDocument printDoc;
		/// <summary>
		/// True until the first page of a job has computed the layout values below; BeginPrint sets
		/// it back to true.
		/// </summary>
		private bool firstTime = true;
		/// <summary>
		/// True at the top of each page until the first item is drawn, so the separator line goes
		/// only between items and never above the first item on a page.
		/// </summary>
		private bool nl = true;
		/// <summary>
		/// Layout values shared by the print handlers. left and top are the drawing position, c is
		/// the content width, metka is the y where the footer line goes, and printLinesHeight is
		/// the usable height between header and footer.
		/// </summary>
		private float left, top, c, metka, headerHeight, footerHeight, printLinesHeight;
		/// <summary>
		/// Set only by the detailed constructor from its job_id argument; used in the mail title.
		/// </summary>
		private string positionID;

		/// <summary>
		/// Holds the ShowingFields, SendMailEnabled and Printing settings. The print handlers
		/// dereference it, so it must be set before printing.
		/// </summary>
		public JobOffersModuleDefinition ModuleDefinition { get; set; }

		public JobOfferDetailsWindow()
		{
			// Both constructors pass through here, so the controls exist and the captions are set
			// before the detailed constructor writes any results.
			this.progress = 0;
			this.printDoc = null;
			this.firstTime = true;
			this.nl = true;
			this.positionID = null;
			this.ModuleDefinition = null;
			InitializeComponent();
			// setAppText writes into controls, so it must run after InitializeComponent.
			this.setAppText();
		}
		/// <summary>
		/// Runs the parameterless constructor first, then fills the result blocks from offerXml.
		/// The print button depends on printEnabled and the mail button depends on the module
		/// definition. tradeEnabled controls whether the trade value is read.
		/// </summary>
		public JobOfferDetailsWindow( string offerXml, JobOffersModuleDefinition moduleDefinition, bool printEnabled, bool tradeEnabled, String job_id): this()
		{
			this.ModuleDefinition = moduleDefinition;
			// Only this constructor stores the job id; the parameterless one leaves it null.
			positionID = job_id;

			// A failure anywhere below, such as malformed XML, is reported and the window still
			// opens. Results filled before the failure are kept, and the visibility and button
			// steps after it are skipped.
			try 
			{
				string tmp;
				bool doSeparator;
				
				XmlDoc xmlDoc = new XmlDoc();
				xmlDoc.LoadXml( offerXml );

				// Each single-value result has its line breaks folded into spaces by
				// processMultiline before display.
				tbAplikowanieResult.Text = this.processMultiline( xmlDoc.Root.GetString( "appRecruitingProc" ) );
				tbWymaganeDokumentyResult.Text = this.processMultiline( xmlDoc.Root.GetString( "docsDemanded" ) );
				tbDataRozpoczeciaResult.Text = this.processMultiline( xmlDoc.Root.GetString( "entryDate" ) );
				tbDataWygasnieciaResult.Text = this.processMultiline( xmlDoc.Root.GetString( "expiryDate" ) );
				tbIdentyfikatorResult.Text = this.processMultiline( xmlDoc.Root.GetString( "identifikator" ) );
				tbMiejsceWykonywaniaResult.Text = this.processMultiline( xmlDoc.Root.GetString( "jobPlace" ) );
				tbPrzeznaczenieResult.Text = this.processMultiline( xmlDoc.Root.GetString( "offerAssignation" ) );
				tbRodzajZatrudnieniaResult.Text = this.processMultiline( xmlDoc.Root.GetString( "offerEmployeeType" ) );
				tbStanowiskoOferowaneResult.Text = this.processMultiline( xmlDoc.Root.GetString( "offerPosition" ) );
				// The position id goes into Tag rather than Text. printItems reads it back as the
				// second print item.
				tbStanowiskoOferowaneResult.Tag = this.processMultiline( xmlDoc.Root.GetString( "positionId" ) );

				tbWyksztalcenieResult.Text = this.processMultiline( xmlDoc.Root.GetString( "wymaganeWyksztalcenie" ) );
				tbZakresObowiazkowResult.Text = this.processMultiline( xmlDoc.Root.GetString( "offerDutyList" ) );
				tbInneWymaganiaResult.Text = this.processMultiline( xmlDoc.Root.GetString( "demandsNotes" ) );

				// The work-dimension value decides between the full-time and part-time wording.
				string sWorkDim = this.processMultiline( xmlDoc.Root.GetString( "offerWorkDim" ) );
				// An empty value, or one that starts with ">", shows the full-time text. Any other
				// value, for example "1/2", shows the part-time text followed by " : 1/2".
				if( String.IsNullOrWhiteSpace( sWorkDim ) || sWorkDim.StartsWith( ">" ) )
					tbWymiarEtatuResult.Text = App.AppEnumText<WymiarZatrudnienia>( WymiarZatrudnienia.Full );
				else
					tbWymiarEtatuResult.Text = string.Format( "{0} : {1}", App.AppEnumText<WymiarZatrudnienia>( WymiarZatrudnienia.Part ), sWorkDim );
				
				// When trade is disabled, the trade value is never read and the trade row is
				// collapsed.
				if( tradeEnabled )
				{
    				tbBranzaResult.Text = this.processMultiline( xmlDoc.Root.GetString( "offerTrade" ) );
				}
				else
				{
					// The ShowingFields assignments further down set tbBranza and tbBranzaResult
					// again, so their final visibility follows ShowingFields.Branza. Only
					// borderBranza keeps the collapsed state from here.
					tbBranza.Visibility = Visibility.Collapsed;
					tbBranzaResult.Visibility = Visibility.Collapsed;
					borderBranza.Visibility = Visibility.Collapsed;
				}
				//tbKontaktPracodawcaResult
				tmp = "";
				// doSeparator records whether an e-mail line was written, so that the homepage can
				// follow it on the same line.
				doSeparator = false;
				tmp = xmlDoc.Root.GetString( "employerContactName" );
				// Name and surname form one piece separated by a space. Only a present name
				// assigns Text; a present surname then appends to whatever is there.
				if ( !LorroTra.X.String.IsEmpty( tmp ) ) tbKontaktPracodawcaResult.Text = tmp + " ";
				tmp = xmlDoc.Root.GetString( "employerContactSurname" );
				if ( !LorroTra.X.String.IsEmpty( tmp ) ) tbKontaktPracodawcaResult.Text += tmp;
				tmp = xmlDoc.Root.GetString( "employerContactPosition" );
				// The position joins the name with "; ", for example "Name Surname; Position".
				// With no name part, the position stands alone.
				if ( !LorroTra.X.String.IsEmpty( tmp ) )
				{
					if ( !LorroTra.X.String.IsEmpty( tbKontaktPracodawcaResult.Text ) ) tbKontaktPracodawcaResult.Text += "; ";
					tbKontaktPracodawcaResult.Text += tmp;
				}

				// The address and each later contact part start on a new line, but only when
				// something was already written, so there is no leading break.
				tmp = xmlDoc.Root.GetString( "employerContactAdress" );
				if ( !LorroTra.X.String.IsEmpty( tmp ) )
				{
					if ( !LorroTra.X.String.IsEmpty( tbKontaktPracodawcaResult.Text ) )
						tbKontaktPracodawcaResult.Text += System.Environment.NewLine;
					tbKontaktPracodawcaResult.Text += tmp;
				}
				tmp = xmlDoc.Root.GetString( "employerContactTel" );
				if ( !LorroTra.X.String.IsEmpty( tmp ) )
				{
					if ( !LorroTra.X.String.IsEmpty( tbKontaktPracodawcaResult.Text ) )
						tbKontaktPracodawcaResult.Text += System.Environment.NewLine;
					// Phone, fax and e-mail are prefixed with their localized label, for example
					// "Phone: 123".
					tbKontaktPracodawcaResult.Text += String.Format( "{0}: {1}", 
						App.AppText( AppText.Phone ), tmp );
				}
				tmp = xmlDoc.Root.GetString( "employerContactFax" );
				if ( !LorroTra.X.String.IsEmpty( tmp ) )
				{
					if ( !LorroTra.X.String.IsEmpty( tbKontaktPracodawcaResult.Text ) )
						tbKontaktPracodawcaResult.Text += System.Environment.NewLine;
					tbKontaktPracodawcaResult.Text += String.Format( "{0}: {1}",
						App.AppText( AppText.Fax ), tmp );
				}
				tmp = xmlDoc.Root.GetString( "employerContactEmail" );
				if ( !LorroTra.X.String.IsEmpty( tmp ) )
				{
					doSeparator = true;
					if ( !LorroTra.X.String.IsEmpty( tbKontaktPracodawcaResult.Text ) )
						tbKontaktPracodawcaResult.Text += System.Environment.NewLine;
					tbKontaktPracodawcaResult.Text += String.Format( "{0}: {1}",
						App.AppText( AppText.Email ), tmp );
				}
				
				// The homepage follows the e-mail on the same line after ", "; without an e-mail
				// it goes on a new line.
				tmp = xmlDoc.Root.GetString( "employerContactHomepage" );
				if ( !LorroTra.X.String.IsEmpty( tmp ) )
				{
					if ( doSeparator )
						tbKontaktPracodawcaResult.Text += ", ";
					else
						tbKontaktPracodawcaResult.Text += System.Environment.NewLine;
					tbKontaktPracodawcaResult.Text += String.Format( "{0}: {1}",
						App.AppText( AppText.Homepage ), tmp );
				}

				//tbKontaktPUPResult
				tmp = "";
				// The office contact is built the same way: list and address are joined by a
				// space, and the phone goes on its own line with the phone label.
				tmp = xmlDoc.Root.GetString( "owcdScorList" );
				if ( !LorroTra.X.String.IsEmpty( tmp ) )
					tbKontaktPUPResult.Text = tmp + " ";
				tmp = xmlDoc.Root.GetString( "owcdScorAddress" );
				if ( !LorroTra.X.String.IsEmpty( tmp ) )
					tbKontaktPUPResult.Text += tmp;
				tmp = xmlDoc.Root.GetString( "owcdScorPhone" );
				if ( !LorroTra.X.String.IsEmpty( tmp ) )
				{
					if ( !LorroTra.X.String.IsEmpty( tbKontaktPUPResult.Text ) )
						tbKontaktPUPResult.Text += System.Environment.NewLine;
					tbKontaktPUPResult.Text += String.Format( "{0}: {1}",
						App.AppText( AppText.Phone ), tmp );
				}

				//tbPracodawcaResult
				tmp = "";
				doSeparator = false;
				// Employer name first, then the address on a new line when both exist.
				tmp = xmlDoc.Root.GetString( "employerName" );
				if ( !LorroTra.X.String.IsEmpty( tmp ) )
					tbPracodawcaResult.Text = tmp;

				tmp = xmlDoc.Root.GetString( "employerAddress" );
				if ( !LorroTra.X.String.IsEmpty( tmp ) )
				{
					if ( !LorroTra.X.String.IsEmpty( tbPracodawcaResult.Text ) )
						tbPracodawcaResult.Text += System.Environment.NewLine;
					tbPracodawcaResult.Text += tmp;
				}
				
				//tbWynagrodzenieResult
				tmp = "";
				doSeparator = false;
				// The salary text is built the same way. salaryFrom comes first, the note goes on
				// a new line, and the payment system follows the note after "; " or starts a new
				// line when there is no note.
				tmp = xmlDoc.Root.GetString( "salaryFrom" );
				if ( !LorroTra.X.String.IsEmpty( tmp ) )
					tbWynagrodzenieResult.Text = tmp;

				tmp = xmlDoc.Root.GetString( "salaryNote" );
				if ( !LorroTra.X.String.IsEmpty( tmp ) )
				{
					doSeparator = true;
					if ( !LorroTra.X.String.IsEmpty( tbWynagrodzenieResult.Text ) )
						tbWynagrodzenieResult.Text += System.Environment.NewLine;
					tbWynagrodzenieResult.Text += tmp;
				}
				tmp = xmlDoc.Root.GetString( "paymentSystem" );
				if ( !LorroTra.X.String.IsEmpty( tmp ) )
				{
					if ( doSeparator )
						tbWynagrodzenieResult.Text += "; ";
					else
						tbWynagrodzenieResult.Text += System.Environment.NewLine;
					tbWynagrodzenieResult.Text += tmp;
				}
				
				//elements visibility
				tbAplikowanie.Visibility = moduleDefinition.ShowingFields.Aplikowanie ? Visibility.Visible : Visibility.Collapsed;
				// Each caption and its result share one ShowingFields flag, so a pair is always
				// shown or hidden together.
				tbAplikowanieResult.Visibility = moduleDefinition.ShowingFields.Aplikowanie ? Visibility.Visible : Visibility.Collapsed;

				tbBranza.Visibility = moduleDefinition.ShowingFields.Branza ? Visibility.Visible : Visibility.Collapsed;
				tbBranzaResult.Visibility = moduleDefinition.ShowingFields.Branza ? Visibility.Visible : Visibility.Collapsed;

				tbDataRozpoczecia.Visibility = moduleDefinition.ShowingFields.DataRozpoczecia ? Visibility.Visible : Visibility.Collapsed;
				tbDataRozpoczeciaResult.Visibility = moduleDefinition.ShowingFields.DataRozpoczecia ? Visibility.Visible : Visibility.Collapsed;

				tbDataWygasniecia.Visibility = moduleDefinition.ShowingFields.DataWygasniecia ? Visibility.Visible : Visibility.Collapsed;
				tbDataWygasnieciaResult.Visibility = moduleDefinition.ShowingFields.DataWygasniecia ? Visibility.Visible : Visibility.Collapsed;

				// The execution-date caption has no result block; its text already holds the
				// formatted date from setAppText.
				tbDataWykonania.Visibility = moduleDefinition.ShowingFields.DataWykonania ? Visibility.Visible : Visibility.Collapsed;

				tbIdentyfikator.Visibility = moduleDefinition.ShowingFields.Identyfikator ? Visibility.Visible : Visibility.Collapsed;
				tbIdentyfikatorResult.Visibility = moduleDefinition.ShowingFields.Identyfikator ? Visibility.Visible : Visibility.Collapsed;

				tbInneWymagania.Visibility = moduleDefinition.ShowingFields.InneWymagania ? Visibility.Visible : Visibility.Collapsed;
				tbInneWymaganiaResult.Visibility = moduleDefinition.ShowingFields.InneWymagania ? Visibility.Visible : Visibility.Collapsed;

				tbKontaktPracodawca.Visibility = moduleDefinition.ShowingFields.KontaktPracodawca ? Visibility.Visible : Visibility.Collapsed;
				tbKontaktPracodawcaResult.Visibility = moduleDefinition.ShowingFields.KontaktPracodawca ? Visibility.Visible : Visibility.Collapsed;

				tbKontaktPUP.Visibility = moduleDefinition.ShowingFields.KontaktPUP ? Visibility.Visible : Visibility.Collapsed;
				tbKontaktPUPResult.Visibility = moduleDefinition.ShowingFields.KontaktPUP ? Visibility.Visible : Visibility.Collapsed;

				tbMiejsceWykonywania.Visibility = moduleDefinition.ShowingFields.MiejsceWykonywania ? Visibility.Visible : Visibility.Collapsed;
				tbMiejsceWykonywaniaResult.Visibility = moduleDefinition.ShowingFields.MiejsceWykonywania ? Visibility.Visible : Visibility.Collapsed;

				tbPracodawca.Visibility = moduleDefinition.ShowingFields.Pracodawca ? Visibility.Visible : Visibility.Collapsed;
				tbPracodawcaResult.Visibility = moduleDefinition.ShowingFields.Pracodawca ? Visibility.Visible : Visibility.Collapsed;

				tbPrzeznaczenie.Visibility = moduleDefinition.ShowingFields.Przeznaczenie ? Visibility.Visible : Visibility.Collapsed;
				tbPrzeznaczenieResult.Visibility = moduleDefinition.ShowingFields.Przeznaczenie ? Visibility.Visible : Visibility.Collapsed;

				tbRodzajZatrudnienia.Visibility = moduleDefinition.ShowingFields.RodzajZatrudnienia ? Visibility.Visible : Visibility.Collapsed;
				tbRodzajZatrudnieniaResult.Visibility = moduleDefinition.ShowingFields.RodzajZatrudnienia ? Visibility.Visible : Visibility.Collapsed;

				tbStanowiskoOferowane.Visibility = moduleDefinition.ShowingFields.StanowiskoOferowane ? Visibility.Visible : Visibility.Collapsed;
				tbStanowiskoOferowaneResult.Visibility = moduleDefinition.ShowingFields.StanowiskoOferowane ? Visibility.Visible : Visibility.Collapsed;

				tbWyksztalcenie.Visibility = moduleDefinition.ShowingFields.Wyksztalcenie ? Visibility.Visible : Visibility.Collapsed;
				tbWyksztalcenieResult.Visibility = moduleDefinition.ShowingFields.Wyksztalcenie ? Visibility.Visible : Visibility.Collapsed;

				tbWymaganeDokumenty.Visibility = moduleDefinition.ShowingFields.WymaganeDokumenty ? Visibility.Visible : Visibility.Collapsed;
				tbWymaganeDokumentyResult.Visibility = moduleDefinition.ShowingFields.WymaganeDokumenty ? Visibility.Visible : Visibility.Collapsed;

				tbWymiarEtatu.Visibility = moduleDefinition.ShowingFields.WymiarEtatu ? Visibility.Visible : Visibility.Collapsed;
				tbWymiarEtatuResult.Visibility = moduleDefinition.ShowingFields.WymiarEtatu ? Visibility.Visible : Visibility.Collapsed;

				tbWynagrodzenie.Visibility = moduleDefinition.ShowingFields.Wynagrodzenie ? Visibility.Visible : Visibility.Collapsed;
				tbWynagrodzenieResult.Visibility = moduleDefinition.ShowingFields.Wynagrodzenie ? Visibility.Visible : Visibility.Collapsed;

				tbZakresObowiazkow.Visibility = moduleDefinition.ShowingFields.ZakresObowiazkow ? Visibility.Visible : Visibility.Collapsed;
				tbZakresObowiazkowResult.Visibility = moduleDefinition.ShowingFields.ZakresObowiazkow ? Visibility.Visible : Visibility.Collapsed;
				
				//printing and sending
				bool printEnabled0 = App.IsPrinterInstalled ? printEnabled : false;
				btnPrint.Visibility = (printEnabled0 ? Visibility.Visible : Visibility.Collapsed);
				// The mail button depends only on the module definition, not on the caller's
				// flags.
				bool sendMailEnabled = moduleDefinition.SendMailEnabled;
				btnSendMail.Visibility = (sendMailEnabled ? Visibility.Visible : Visibility.Collapsed);
			}
			catch ( Exception ex )
			{
				// Errors are reported, not rethrown, so the caller's ShowWindow still shows the
				// dialog.
				App.ReportException( ex );
			}
		}
		/// <summary>
		/// Sets localized captions for the buttons and labels. These labels are also the captions
		/// copied into the mail text.
		/// </summary>
		private void setAppText()
		{
			this.btnExit.Caption = App.AppText( AppText.Exit );
			this.btnPrint.Caption = App.AppText( AppText.Print );
			this.btnSendMail.Caption = App.AppText( AppText.SendByMail );
			
			this.tbAplikowanie.Text = App.AppText( AppText.Applying );
			this.tbDataRozpoczecia.Text = App.AppText( AppText.DateOfCommencement );
			this.tbIdentyfikator.Text = App.AppText( AppText.ID );
			this.tbKontaktPracodawca.Text = App.AppText( AppText.ContactEmployer );
			this.tbKontaktPUP.Text = App.AppText( AppText.ContactPUP );
			this.tbMiejsceWykonywania.Text = App.AppText( AppText.PlaceOfWork );
			this.tbPracodawca.Text = App.AppText( AppText.Employer );
			this.tbPrzeznaczenie.Text = App.AppText( AppText.Purpose );
			this.tbRodzajZatrudnienia.Text = App.AppText( AppText.EmploymentType );
			this.tbStanowiskoOferowane.Text = App.AppText( AppText.OfferedPosition );
			this.tbWyksztalcenie.Text = App.AppText( AppText.Education );
			this.tbWynagrodzenie.Text = App.AppText( AppText.Salary );
			this.tbZakresObowiazkow.Text = App.AppText( AppText.Responsibilities );
			this.tbInneWymagania.Text = App.AppText( AppText.OtherDemands );
			this.tbWymaganeDokumenty.Text = App.AppText( AppText.RequiredDocuments );
			this.tbDataWygasniecia.Text = App.AppText( AppText.DateOfExpiration );
			this.tbBranza.Text = App.AppText( AppText.Trade );
			this.tbWymiarEtatu.Text = App.AppText( AppText.EmploymentDimension );

			// ExecutionDate is used as a format string with the current long date as {0} and the
			// short time as {1}, fixed when the window is created.
			this.tbDataWykonania.Text = String.Format( App.AppText( AppText.ExecutionDate ), System.DateTime.Now.ToLongDateString(), System.DateTime.Now.ToShortTimeString() );
		}
		/// <summary>
		/// Draws one caption/body item at x1, y1 and moves y1 past it, returning true. It returns
		/// false without drawing when the item does not fit above maxY, so the caller stops and the
		/// next page retries the same item.
		/// </summary>
		private bool printLine( System.Drawing.Graphics gr, string head, string body, float x1, ref float y1, PageSettings ps, float maxY, float width )
		{
			// A body that is blank after trimming is counted as done by raising progress. The
			// caller still stops filling this page, so the next page resumes at the following
			// item.
			if ( string.IsNullOrEmpty( body.Trim() ) )
			{
				++this.progress;
				return false;
			}

			// Line breaks and tabs become spaces, so the body is wrapped only by MeasureString and
			// DrawString within the given width.
			string s2 = body.Trim();
			s2 = s2.Replace( '\r', ' ' );
			s2 = s2.Replace( '\n', ' ' );
			s2 = s2.Replace( '\t', ' ' );

			// Both parts are measured wrapped to the content width. The total height includes one
			// extra unit for the separator line when lines are printed.
			SizeF sHead = gr.MeasureString( head, this.ModuleDefinition.Printing.CaptionFont, (int)width );
			SizeF sBody = gr.MeasureString( s2, this.ModuleDefinition.Printing.ItemFont, (int)width );
			// The clamp limits the height to the usable page height. An item taller than that can
			// still pass the fit test on a fresh page instead of being refused on every page.
			float height = sHead.Height + sBody.Height + ( this.ModuleDefinition.Printing.PrintLines ? 1 : 0 );
			if ( height > this.printLinesHeight )
				height = this.printLinesHeight;
			if ( ( y1 + height ) > maxY )
				return false;

			if ( this.ModuleDefinition.Printing.PrintLines )
			{
				// The separator line is drawn only when an item was already printed on this page,
				// since nl is true only before the first one.
				if ( !this.nl )
				{
					gr.DrawLine( System.Drawing.Pens.Black, new System.Drawing.PointF( x1, y1 ), new System.Drawing.PointF( ps.PrintableArea.Right - this.ModuleDefinition.Printing.Margins.Right, y1 ) );
					y1 += 1f;
				}
				else
				{
					this.nl = false;
				}
			}
			// The caption is drawn in the caption font, then the body directly below it in the
			// item font. y1 ends at the bottom of the body.
			gr.DrawString( head, this.ModuleDefinition.Printing.CaptionFont, System.Drawing.Brushes.Black, new System.Drawing.RectangleF( x1, y1, sHead.Width, sHead.Height ) );
			y1 += sHead.Height;
			gr.DrawString( s2, this.ModuleDefinition.Printing.ItemFont, System.Drawing.Brushes.Black, new System.Drawing.RectangleF( x1, y1, sBody.Width, sBody.Height ) );
			y1 += sBody.Height;
			return true;
		}
		
		/// <summary>
		/// Returns the text with each Environment.NewLine replaced by a space; input that the
		/// emptiness check rejects is returned unchanged.
		/// </summary>
		private string processMultiline( string sInput )
		{
			if ( !LorroTra.X.String.IsEmpty( sInput ) )
				return sInput.Replace( System.Environment.NewLine, " " );
			else
				return sInput;			
		}
		
		private void Window_MouseDown( object sender, MouseButtonEventArgs e )
		{
			// DragMove is called only for the left button, so the borderless dialog can be dragged
			// by its body.
			if ( e.ChangedButton == MouseButton.Left )
				DragMove();
		}
		/// <summary>
		/// Wires the three print events to a new PrintDocument and starts printing right away. The
		/// pages are produced by printDoc_PrintPage.
		/// </summary>
		private void btnPrint_Click( object sender, RoutedEventArgs e )
		{
			this.printDoc = new PrintDocument();
			this.printDoc.PrintPage += this.printDoc_PrintPage;
			this.printDoc.BeginPrint += this.printDoc_BeginPrint;
			this.printDoc.EndPrint += this.printDoc_EndPrint;
			System.Windows.Forms.PrintDialog printDialog = new System.Windows.Forms.PrintDialog();
			printDialog.Document = this.printDoc;
    		printDialog.Document.Print();
		}

		private void btnExit_Click( object sender, RoutedEventArgs e )
		{
			this.Close();
		}

		/// <summary>
		/// Resets the job state, so a second print from the same window starts again at the first
		/// item and recomputes the layout on its first page.
		/// </summary>
		private void printDoc_BeginPrint( object sender, PrintEventArgs e )
		{
			this.progress = 0;
			this.firstTime = true;
			this.left = 0f;
			this.top = 0f;
			this.c = 0f;
			this.footerHeight = 0f;
			this.metka = 0f;
		}

		/// <summary>
		/// Draws one page: the header, then items from the current progress, then the footer. It
		/// asks for another page until all 14 items are done.
		/// </summary>
		private void printDoc_PrintPage( object sender, PrintPageEventArgs e )
		{
			// top starts each page at the top margin inside the printable area; nl lets the first
			// item on the page skip its separator.
			this.top = ( (float)this.ModuleDefinition.Printing.Margins.Top + e.PageSettings.PrintableArea.Top );
			this.nl = true;
			// Layout is computed once per job from the first page's settings, and later pages
			// reuse it.
			if ( this.firstTime )
			{
				this.left = ( (float)this.ModuleDefinition.Printing.Margins.Left + e.PageSettings.PrintableArea.Left );
				// The content width is the printable width minus the left and right margins.
				this.c = ( e.PageSettings.PrintableArea.Width - this.ModuleDefinition.Printing.Margins.Horizontal );
				this.headerHeight = 0f;
				this.footerHeight = 0f;
				if ( this.ModuleDefinition.Printing.FooterEnabled && !string.IsNullOrEmpty( this.ModuleDefinition.Printing.FooterText.Value ) )
				{
					SizeF sizeF = e.Graphics.MeasureString( this.ModuleDefinition.Printing.FooterText.Value, this.ModuleDefinition.Printing.FooterFont, (int)this.c );
					// The footer and header heights each include one unit for their rule line.
					this.footerHeight = sizeF.Height + 1f;
				}
				if ( this.ModuleDefinition.Printing.HeaderEnabled && !string.IsNullOrEmpty( this.ModuleDefinition.Printing.HeaderText.Value ) )
				{
					SizeF sizeF = e.Graphics.MeasureString( this.ModuleDefinition.Printing.HeaderText.Value, this.ModuleDefinition.Printing.HeaderFont, (int)this.c );
					this.headerHeight = sizeF.Height + 1f;
				}
				// metka is the y of the footer line and the lower limit for items. For example, a
				// printable bottom of 1100, a bottom margin of 50 and a footer height of 21 give
				// 1029.
				this.metka = ( (float)e.PageSettings.PrintableArea.Bottom - this.ModuleDefinition.Printing.Margins.Bottom - this.footerHeight );
				// This is the usable height for items. printLine clamps item heights to it.
				this.printLinesHeight = ( (float)e.PageSettings.PrintableArea.Height - this.footerHeight - this.headerHeight - (float)this.ModuleDefinition.Printing.Margins.Vertical );
				this.firstTime = false;
			}
			if ( this.ModuleDefinition.Printing.HeaderEnabled && !string.IsNullOrEmpty( this.ModuleDefinition.Printing.HeaderText.Value ) )
			{
				// The placeholder {printDate} in the header text is replaced by today's short
				// date.
				string s = this.ModuleDefinition.Printing.HeaderText.Value.Replace( "{printDate}", System.DateTime.Now.ToShortDateString() );
				e.Graphics.DrawString( s, this.ModuleDefinition.Printing.HeaderFont, System.Drawing.Brushes.Black, this.left, this.top );
				SizeF sizeF = e.Graphics.MeasureString( s, this.ModuleDefinition.Printing.HeaderFont );
				this.top += sizeF.Height;
				// A rule line under the header runs from the left edge to the right margin, and
				// top then moves one unit below it.
				e.Graphics.DrawLine( System.Drawing.Pens.Black, new System.Drawing.PointF( this.left, this.top ), new System.Drawing.PointF( (float)e.PageSettings.PrintableArea.Right - this.ModuleDefinition.Printing.Margins.Right, this.top ) );
				this.top += 1f;
			}
			this.printItems( e );
			if ( this.ModuleDefinition.Printing.FooterEnabled && !string.IsNullOrEmpty( this.ModuleDefinition.Printing.FooterText.Value ) )
			{
				// The footer is placed at metka on every page, however far the items reached.
				this.top = this.metka;
				e.Graphics.DrawLine( System.Drawing.Pens.Black, new System.Drawing.PointF( this.left, this.top ), new System.Drawing.PointF( (float)e.PageSettings.PrintableArea.Right - this.ModuleDefinition.Printing.Margins.Right, this.top ) );
				this.top += 1f;
				string s = this.ModuleDefinition.Printing.FooterText.Value.Replace( "{printDate}", System.DateTime.Now.ToShortDateString() );
				e.Graphics.DrawString( s, this.ModuleDefinition.Printing.FooterFont, System.Drawing.Brushes.Black, new System.Drawing.RectangleF( this.left, this.top, this.c, this.footerHeight - 1f ) );
			}
			// The job ends only when all 14 stages are finished. Any page that stops early leaves
			// progress lower, and another page is requested.
			e.HasMorePages = !( this.progress == 14 );
		}

		// prints the remaining items; stops at the first one that does not fit on the page
		private void printItems( PrintPageEventArgs e )
		{
			// Each stage runs only while progress is below its number. A stage that is disabled in
			// Printing, empty, or printed sets progress to its number. A stage that does not fit
			// returns early and leaves progress unchanged, so the same stage is tried first on the
			// next page. For example, if stage 3 does not fit, the page ends with progress 2 and
			// the next page begins at stage 3.
			if ( this.progress < 1 )
			{
				if ( this.ModuleDefinition.Printing.OfferedPositionEnabled && !string.IsNullOrEmpty( this.tbStanowiskoOferowaneResult.Text ) )
				{
					if ( !printLine( e.Graphics, App.AppText( AppText.OfferedPosition ), this.tbStanowiskoOferowaneResult.Text, this.left, ref this.top, e.PageSettings, this.metka, this.c ) )
						return;
				}
				this.progress = 1;
			}
			if ( this.progress < 2 )
			{
				// The position id comes from the Tag set in the constructor. A Tag that is not a
				// string is treated as missing, and the stage is skipped.
				string tmpStrng = null;
				if ( this.tbStanowiskoOferowaneResult.Tag != null )
				{
					try { tmpStrng = (String)this.tbStanowiskoOferowaneResult.Tag; }
					catch { tmpStrng = null; }
				}
				if ( this.ModuleDefinition.Printing.PositionIDEnabled && !string.IsNullOrEmpty( tmpStrng ) )
				{
					if ( !printLine( e.Graphics, App.AppText( AppText.PositionId), tmpStrng , this.left, ref this.top, e.PageSettings, this.metka, this.c ) )
						return;
				}
				this.progress = 2;
			}
			if ( this.progress < 3 )
			{
				if ( this.ModuleDefinition.Printing.ResponsibilitiesEnabled && !string.IsNullOrEmpty( this.tbZakresObowiazkowResult.Text ) )
				{
					if ( !printLine( e.Graphics, App.AppText( AppText.Responsibilities), this.tbZakresObowiazkowResult.Text, this.left, ref this.top, e.PageSettings, this.metka, this.c ) )
						return;
				}
				this.progress = 3;
			}
			if ( this.progress < 4 )
			{
				if ( this.ModuleDefinition.Printing.DateOfCommencementEnabled && !string.IsNullOrEmpty( this.tbDataRozpoczeciaResult.Text ) )
				{
					if ( !printLine( e.Graphics, App.AppText( AppText.DateOfCommencement), this.tbDataRozpoczeciaResult.Text, this.left, ref this.top, e.PageSettings, this.metka, this.c ) )
						return;
				}
				this.progress = 4;
			}
			if ( this.progress < 5 )
			{
				if ( this.ModuleDefinition.Printing.PurposeEnabled && !string.IsNullOrEmpty( this.tbPrzeznaczenieResult.Text ) )
				{
					if ( !printLine( e.Graphics, App.AppText( AppText.Purpose), this.tbPrzeznaczenieResult.Text, this.left, ref this.top, e.PageSettings, this.metka, this.c ) )
						return;
				}
				this.progress = 5;
			}
			if ( this.progress < 6 )
			{
				if ( this.ModuleDefinition.Printing.EmploymentTypeEnabled && !string.IsNullOrEmpty( this.tbRodzajZatrudnieniaResult.Text ) )
				{
					if ( !printLine( e.Graphics, App.AppText( AppText.EmploymentType), this.tbRodzajZatrudnieniaResult.Text, this.left, ref this.top, e.PageSettings, this.metka, this.c ) )
						return;
				}
				this.progress = 6;
			}
			if ( this.progress < 7 )
			{
				if ( this.ModuleDefinition.Printing.SalaryEnabled && !string.IsNullOrEmpty( this.tbWynagrodzenieResult.Text ) )
				{
					if ( !printLine( e.Graphics, App.AppText( AppText.Salary), this.tbWynagrodzenieResult.Text, this.left, ref this.top, e.PageSettings, this.metka, this.c ) )
						return;
				}
				this.progress = 7;
			}
			if ( this.progress < 8 )
			{
				if ( this.ModuleDefinition.Printing.EmployerEnabled && !string.IsNullOrEmpty( this.tbPracodawcaResult.Text ) )
				{
					if ( !printLine( e.Graphics, App.AppText( AppText.Employer), this.tbPracodawcaResult.Text, this.left, ref this.top, e.PageSettings, this.metka, this.c ) )
						return;
				}
				this.progress = 8;
			}
			if ( this.progress < 9 )
			{
				if ( this.ModuleDefinition.Printing.PlaceOfWorkEnabled && !string.IsNullOrEmpty( this.tbMiejsceWykonywaniaResult.Text ) )
				{
					if ( !printLine( e.Graphics, App.AppText( AppText.PlaceOfWork), this.tbMiejsceWykonywaniaResult.Text, this.left, ref this.top, e.PageSettings, this.metka, this.c ) )
						return;
				}
				this.progress = 9;
			}
			if ( this.progress < 10 )
			{
				if ( this.ModuleDefinition.Printing.EducationEnabled && !string.IsNullOrEmpty( this.tbWyksztalcenieResult.Text ) )
				{
					if ( !printLine( e.Graphics, App.AppText( AppText.Education), this.tbWyksztalcenieResult.Text, this.left, ref this.top, e.PageSettings, this.metka, this.c ) )
						return;
				}
				this.progress = 10;
			}
			if ( this.progress < 11 )
			{
				if ( this.ModuleDefinition.Printing.ApplyingEnabled && !string.IsNullOrEmpty( this.tbAplikowanieResult.Text ) )
				{
					if ( !printLine( e.Graphics, App.AppText( AppText.Applying), this.tbAplikowanieResult.Text, this.left, ref this.top, e.PageSettings, this.metka, this.c ) )
						return;
				}
				this.progress = 11;
			}
			if ( this.progress < 12 )
			{
				if ( this.ModuleDefinition.Printing.ContactPUPEnabled && !string.IsNullOrEmpty( this.tbKontaktPUPResult.Text ) )
				{
					if ( !printLine( e.Graphics, App.AppText( AppText.ContactPUP), this.tbKontaktPUPResult.Text, this.left, ref this.top, e.PageSettings, this.metka, this.c ) )
						return;
				}
				this.progress = 12;
			}
			if ( this.progress < 13 )
			{
				if ( this.ModuleDefinition.Printing.ContactEmployerEnabled && !string.IsNullOrEmpty( this.tbKontaktPracodawcaResult.Text ) )
				{
					if ( !printLine( e.Graphics, App.AppText( AppText.ContactEmployer), this.tbKontaktPracodawcaResult.Text, this.left, ref this.top, e.PageSettings, this.metka, this.c ) )
						return;
				}
				this.progress = 13;
			}
			if ( this.progress < 14 )
			{
				if ( this.ModuleDefinition.Printing.IDEnabled && !string.IsNullOrEmpty( this.tbIdentyfikatorResult.Text ) )
				{
					if ( !printLine( e.Graphics, App.AppText( AppText.ID), this.tbIdentyfikatorResult.Text, this.left, ref this.top, e.PageSettings, this.metka, this.c ) )
						return;
				}
				this.progress = 14;
			}
		}

		/// <summary>
		/// The handler is attached by btnPrint_Click but has no body.
		/// </summary>
		private void printDoc_EndPrint( object sender, PrintEventArgs e )
		{
		}

		/// <summary>
		/// Closes the dialog just like btnExit_Click.
		/// </summary>
		private void btnClose_Click(object sender, RoutedEventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Builds a mail title and body from the offer and opens SendJobOfferWindow modally with
		/// the same owner as this dialog.
		/// </summary>
		private void btnSendMail_Click( object sender, RoutedEventArgs e )
		{
			// The title format gets the offered position as {0} and the stored positionID as {1}.
			string s1 = string.Format( LorroTra.App.AppText( AppText.MailtoJobOfferTitle ), this.tbStanowiskoOferowaneResult.Text, positionID );
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.AppendLine( LorroTra.App.AppText( AppText.MailtoJobOfferHead1 ) );
			stringBuilder.AppendLine( LorroTra.App.AppText( AppText.MailtoJobOfferHead2 ) );
			stringBuilder.AppendLine( "-------------------------------" );
			stringBuilder.AppendLine( LorroTra.App.AppText( AppText.MailtoJobOfferHead3 ) );
			stringBuilder.AppendLine( LorroTra.App.AppText( AppText.MailtoJobPosted ) );
			// The title is passed as the only argument to the fourth heading format.
			stringBuilder.AppendFormat( LorroTra.App.AppText( AppText.MailtoJobOfferHead4 ), s1 );

			// A section goes into the mail only while its caption is visible, so ShowingFields
			// decides the mail content, not the Printing flags. Each section uses MailtoJobFormat
			// with the caption as {0} and the result as {1}.
			if ( this.tbBranza.Visibility == Visibility.Visible )
				stringBuilder.AppendFormat( LorroTra.App.AppText( AppText.MailtoJobFormat ), this.tbBranza.Text, this.tbBranzaResult.Text );
			if ( this.tbStanowiskoOferowane.Visibility == Visibility.Visible )
				stringBuilder.AppendFormat( LorroTra.App.AppText( AppText.MailtoJobFormat ), this.tbStanowiskoOferowane.Text, this.tbStanowiskoOferowaneResult.Text );
			if ( this.tbZakresObowiazkow.Visibility == Visibility.Visible )
				stringBuilder.AppendFormat( LorroTra.App.AppText( AppText.MailtoJobFormat ), this.tbZakresObowiazkow.Text, this.tbZakresObowiazkowResult.Text );
			if ( this.tbDataRozpoczecia.Visibility == Visibility.Visible )
				stringBuilder.AppendFormat( LorroTra.App.AppText( AppText.MailtoJobFormat ), this.tbDataRozpoczecia.Text, this.tbDataRozpoczeciaResult.Text );
			if ( this.tbDataWygasniecia.Visibility == Visibility.Visible )
				stringBuilder.AppendFormat( LorroTra.App.AppText( AppText.MailtoJobFormat ), this.tbDataWygasniecia.Text, this.tbDataWygasnieciaResult.Text );
			if ( this.tbPrzeznaczenie.Visibility == Visibility.Visible )
				stringBuilder.AppendFormat( LorroTra.App.AppText( AppText.MailtoJobFormat ), this.tbPrzeznaczenie.Text, this.tbPrzeznaczenieResult.Text );
			if ( this.tbRodzajZatrudnienia.Visibility == Visibility.Visible )
				stringBuilder.AppendFormat( LorroTra.App.AppText( AppText.MailtoJobFormat ), this.tbRodzajZatrudnienia.Text, this.tbRodzajZatrudnieniaResult.Text );
			if ( this.tbWynagrodzenie.Visibility == Visibility.Visible )
				stringBuilder.AppendFormat( LorroTra.App.AppText( AppText.MailtoJobFormat ), this.tbWynagrodzenie.Text, this.tbWynagrodzenieResult.Text );
			if ( this.tbPracodawca.Visibility == Visibility.Visible )
				stringBuilder.AppendFormat( LorroTra.App.AppText( AppText.MailtoJobFormat ), this.tbPracodawca.Text, this.tbPracodawcaResult.Text );
			if ( this.tbMiejsceWykonywania.Visibility == Visibility.Visible )
				stringBuilder.AppendFormat( LorroTra.App.AppText( AppText.MailtoJobFormat ), this.tbMiejsceWykonywania.Text, this.tbMiejsceWykonywaniaResult.Text );
			if ( this.tbWyksztalcenie.Visibility == Visibility.Visible )
				stringBuilder.AppendFormat( LorroTra.App.AppText( AppText.MailtoJobFormat ), this.tbWyksztalcenie.Text, this.tbWyksztalcenieResult.Text );
			if ( this.tbAplikowanie.Visibility == Visibility.Visible )
				stringBuilder.AppendFormat( LorroTra.App.AppText( AppText.MailtoJobFormat ), this.tbAplikowanie.Text, this.tbAplikowanieResult.Text );
			if ( this.tbWymaganeDokumenty.Visibility == Visibility.Visible )
				stringBuilder.AppendFormat( LorroTra.App.AppText( AppText.MailtoJobFormat ), this.tbWymaganeDokumenty.Text, this.tbWymaganeDokumentyResult.Text );
			if ( this.tbKontaktPUP.Visibility == Visibility.Visible )
				stringBuilder.AppendFormat( LorroTra.App.AppText( AppText.MailtoJobFormat ), this.tbKontaktPUP.Text, this.tbKontaktPUPResult.Text );
			if ( this.tbKontaktPracodawca.Visibility == Visibility.Visible )
				stringBuilder.AppendFormat( LorroTra.App.AppText( AppText.MailtoJobFormat ), this.tbKontaktPracodawca.Text, this.tbKontaktPracodawcaResult.Text );
			if ( this.tbIdentyfikator.Visibility == Visibility.Visible )
				stringBuilder.AppendFormat( LorroTra.App.AppText( AppText.MailtoJobFormat ), this.tbIdentyfikator.Text, this.tbIdentyfikatorResult.Text );
			if ( this.tbInneWymagania.Visibility == Visibility.Visible )
				stringBuilder.AppendFormat( LorroTra.App.AppText( AppText.MailtoJobFormat ), this.tbInneWymagania.Text, this.tbInneWymaganiaResult.Text );
			if ( this.tbWymiarEtatu.Visibility == Visibility.Visible )
				stringBuilder.AppendFormat( LorroTra.App.AppText( AppText.MailtoJobFormat ), this.tbWymiarEtatu.Text, this.tbWymiarEtatuResult.Text );
			// The execution date has no result block, so it uses the single-argument format.
			if ( this.tbDataWykonania.Visibility == Visibility.Visible )
				stringBuilder.AppendFormat( LorroTra.App.AppText( AppText.MailtoJobFormat1 ), this.tbDataWykonania.Text );
			stringBuilder.AppendLine( LorroTra.App.AppText( AppText.MailtoCompanyFooter ) );
			SendJobOfferWindow window = new SendJobOfferWindow( s1, stringBuilder.ToString(), this.Owner );
			window.ShowDialog();
		}
		/// <summary>
		/// Opens the details dialog modally over ownerWindow. button_caption goes to the
		/// constructor's job_id parameter, so it becomes positionID and appears in the mail title.
		/// </summary>
		public static void ShowWindow( string offerXml, Window ownerWindow, JobOffersModuleDefinition moduleDefinition, bool printEnabled, bool tradeEnabled, String button_caption )
		{
			JobOfferDetailsWindow window = new JobOfferDetailsWindow( offerXml, moduleDefinition, printEnabled, tradeEnabled, button_caption);
			window.Owner = ownerWindow;
			window.ShowDialog();
		}
	}
}
