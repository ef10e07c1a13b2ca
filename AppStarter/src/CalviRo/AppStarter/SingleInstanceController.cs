/*
 * Creates the startup UI when the application base runs: it shows two splash forms in turn, gives
 * the main form the visible splash, and reads an optional import file argument.
 */
using System.Windows.Forms;
using Microsoft.VisualBasic.ApplicationServices;

namespace CalviRo.AppStarter
{
	public class SingleInstanceController : WindowsFormsApplicationBase
	{
		public SingleInstanceController()
		{
			// Each launch runs as its own instance.
			IsSingleInstance = false;
		}

		protected override void OnCreateMainForm()
		{
			var importFile = string.Empty;

			global::UI.Splash splash = new global::UI.Splash();

			// show 1st splash
			global::UI.Splash firstSplash = new global::UI.Splash();
			firstSplash.Show();

			// show real splash
			splash.ShowInTaskbar = false;
			splash.Show();

			// close 1st splash
			firstSplash.Close();

			// create main form
			var mainForm = new global::UI.Main();
			mainForm.HSplashScreen = splash;
			MainForm = mainForm;

			// With fewer than two arguments, importFile stays empty.
			if (CommandLineArgs.Count > 1)
			{
				importFile = CommandLineArgs[1];
			}
		}
	}
}
