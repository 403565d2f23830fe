using System.Collections.Generic;
using Privevex.Noah.JournalModule.Infrastructure;

using System.Windows.Threading;

using JournalModule.Modules.ViewModel;

namespace JournalModule.Modules.Implementation
{
	public class SaveDataViaDialog
	{
		#region Fields

		private Dispatcher _dispatcher;
		#endregion Fields

		#region Methods

		/// <summary>
		/// Does nothing when no settings control is given; otherwise passes only OTPO settings to
		/// check.
		/// </summary>
		public void AskAndSaveAnyUnsavedData(ISettings settingsControl, IModuleAPIService moduleAPIService)
		{
			if (settingsControl != null)
			{
				List<SettingType> setting = new List<SettingType>();
				setting.Add(SettingType.OTPO);

				//Check for any pending settings changed which are not saved, ask for dialog and save if required.
				settingsControl.PreSaveSettings(setting, ref moduleAPIService);
			}
		}

		#endregion Methods
	}
}
