/*
 * Editor panel for the SendJobOffer part of a ModuleDefinition: the SMTP settings and the target
 * email address. InitializeControl copies those values into the nested smtpServer control and the
 * email text box. UpdateDefinition writes them back in the same shape. Both do nothing for a null
 * definition, but neither checks SendJobOffer itself.
 */
namespace LorroTra
{
	using System.Windows;
	using System.Windows.Controls;
	using LorroTra.X;
	using System.Runtime.CompilerServices;

	public partial class SendJobOfferModuleDefinitionCtrl : UserControl
	{
		public SendJobOfferModuleDefinitionCtrl()
		{
			/*-------------------------------------------------------------------------------
			 * Constructor
			 *------------------------------------------------------------------------------*/
			InitializeComponent();
			InitializeStrings();
        }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void InitializeControl(ModuleDefinition moduleDefinition)
		{
			/*--------------------------------------------------------------------------
			 * Init controls
			 *-------------------------------------------------------------------------*/
			if (moduleDefinition == null)
				return;

			smtpServer.InitControls(moduleDefinition.SendJobOffer.Smtp);
			txtEmail.Text = moduleDefinition.SendJobOffer.Email;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void UpdateDefinition(ModuleDefinition moduleDefinition)
		{
			/*--------------------------------------------------------------------------
			 * Update module definition
			 *-------------------------------------------------------------------------*/
			if (moduleDefinition == null)
				return;

			smtpServer.UpdateSmtpServer(moduleDefinition.SendJobOffer.Smtp);
			moduleDefinition.SendJobOffer.Email = txtEmail.Text;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void InitializeStrings()
		{
			/*--------------------------------------------------------------------------
			 * Initialize localized strings to screen
			 *-------------------------------------------------------------------------*/
			tbSmtp.Text = App.ConfigText("SMTP:");
			tbEmail.Text = App.ConfigText("Email:");
			// The nested SMTP control localizes its own labels, so it must be called along with
			// this control's labels.
			smtpServer.InitializeStrings();
		}
	}
}
