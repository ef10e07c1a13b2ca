/*
 * Starts the WinForms application: it hooks handlers for unhandled exceptions, sets visual-style
 * and message-box defaults and the settings company, then passes the command line to
 * SingleInstanceController, which builds the main form and runs the message loop. Errors that
 * escape Run are logged, and all except a missing startup form are also shown to the user.
 */
using System;
using System.Windows.Forms;
using CalviRo.AppStarter;
using NLog;
using SettingsLib.Enum;
using DevComponents.DotNetBar;

namespace AppStarter
{
	static class Program
	{
		private static Logger logger = LogManager.GetCurrentClassLogger();

		[STAThread]
        static void Main()
        {
            // Attached before any setup so that later failures are reported: UI-thread exceptions
            // get a dialog that can let the app continue, and the rest end it.
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
			Application.ThreadException += Application_ThreadException;

			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);

			MessageBoxEx.ButtonsDividerVisible = false;
			MessageBoxEx.EnableGlass = false;

			SettingsLib.ConfigurationSettings.Company = Company.CALVIRO;
			
            try
            {
	            logger.Info("EasyLab Basic EntryPoint");

                string[] args = Environment.GetCommandLineArgs();

                SingleInstanceController controller = new SingleInstanceController();
                controller.Run(args);
            }
            catch (Microsoft.VisualBasic.ApplicationServices.NoStartupFormException ex)
            {
	            // Only logged; no dialog is shown for this case.
	            logger.FatalException("Main Exception", ex);
            }
            catch (Exception ex)
            {
				logger.FatalException("Main Exception", ex);
                MessageBoxEx.Show("Please contact the developers with the following information:\n\n" + ex.Message + ex.StackTrace, "Exceprion", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
		}

		static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
		{
			try
			{
				var ex = (Exception)e.ExceptionObject;
					
				MessageBoxEx.Show("Please contact the developers with the following information:\n\n" + ex.Message + ex.StackTrace, "Fatal Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				// Placed in finally so the application exits even if showing the dialog throws.
				Application.Exit();
			}
		}

		static void Application_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
		{
			// Starts as Abort so that if the dialog throws, finally still exits; Retry and Ignore
			// keep the application running.
			DialogResult result = DialogResult.Abort;
			try
			{
				result = MessageBoxEx.Show("Please contact the developers with the following information:\n\n" + e.Exception.Message + e.Exception.StackTrace, "Application Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
			}
			finally
			{
				if (result == DialogResult.Abort)
				{
					Application.Exit();
				}
			}
		}
	}
}
