using System.IO;
using Microsoft.Win32;

namespace Privevex.Noah.AppService
{
    public static class AppServiceECR
    {
        /// <summary>
        /// With output to file the data is written to a file the user chooses.
        /// </summary>
        public static void PrintFile(PrintParameter parameter)
        {
            SaveFileDialog dialog = new SaveFileDialog();
            if (parameter.OutputToFile && dialog.ShowDialog() == true)
                File.WriteAllBytes(dialog.FileName, parameter.Data);
        }
    }
}
