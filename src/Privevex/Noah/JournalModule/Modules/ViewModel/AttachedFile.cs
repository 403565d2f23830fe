/*
 * Represents one file attached to a journal entry, holding its bare name, its bytes and the
 * NoahAction that saving the entry applies to it. An instance is built either from a disk file,
 * which marks it for adding, or from an action alone, with name and bytes set afterwards. The
 * parent AttachedFilesViewModel is kept so that delete can take the entry off its list. Lazily
 * built commands let the view delete, open or export the file. Open writes the bytes to the temp
 * folder and starts the shell's program for them, while export hands the bytes to the app service
 * as an output-to-file print.
 */
using System;
using System.Windows.Input;
using Privevex.Noah.JournalModule.Infrastructure;
using System.IO;
using Privevex.Noah.JournalModule.Business;
using Privevex.Noah.AppService;

namespace Privevex.Noah.JournalModule.Modules.ViewModel
{
	public class AttachedFile
	{
		#region Fields

		private string _fileName;
		private byte[] _data;
		private AttachedFilesViewModel _attachedFilesViewModel;
		/// <summary>
		/// Used with AttachedFileFormat as the command and format codes when the file is exported.
		/// </summary>
		public static readonly short AttachedFileCode = ModuleInfo.AttachedFileCode;

		public static readonly short AttachedFileFormat = ModuleInfo.AttachedFileFormat;

		private NoahAction fileAction;

		#endregion Fields

		#region Constructors

		// Constructor
		public AttachedFile(string fileName, AttachedFilesViewModel parent)
		{
			// Only the name without directory is kept; the bytes are read at once, so a missing or
			// locked file throws here. A file read from disk is new to the entry: saving adds it.
			_fileName = Path.GetFileName(fileName);
			Data = File.ReadAllBytes(fileName);
			FileAction = NoahAction.AddFile;
			AttachedFiles = parent;

		}

		/// <summary>
		/// FileName and Data stay null here until the caller sets them.
		/// </summary>
		public AttachedFile(NoahAction action, AttachedFilesViewModel parent)
		{
			FileAction = action;
			AttachedFiles = parent;
		}
		#endregion Constructors
		#region Commands

		#region DeleteFileCommand

		#region RelayCommand
		private ICommand _DeleteFileCommand;

		public ICommand DeleteFileCommand
		{
			get
			{
				// The command is built on first read, so every later read and binding gets the
				// same instance.
				if (_DeleteFileCommand == null)
					_DeleteFileCommand = new RelayCommand(this.OnDeleteFileCommand);
				return _DeleteFileCommand;
			}
		}
		#endregion RelayCommand

		#endregion DeleteFileCommand

		#endregion Commands

		public AttachedFilesViewModel AttachedFiles
		{
			get { return _attachedFilesViewModel; }
			set { _attachedFilesViewModel = value; }
		}

		public Guid ID
		{
			get;
			set;
		}

		/// <summary>
		/// Noah's id of the stored file; 0 for one not saved yet.
		/// </summary>
		public int ActionId { get; set; }

		public string FileName
		{
			get
			{
				return _fileName;
			}
			set { _fileName = value; }
		}

		public byte[] Data
		{
			get { return _data; }
			set { _data = value; }
		}

		private ICommand _OpenFileCommand;

		public ICommand OpenFileCommand
		{
			get
			{
				if (_OpenFileCommand == null) _OpenFileCommand = new RelayCommand
					((o) =>
					{
						OnOpenFileCommand(o);
					}
					);
				return _OpenFileCommand;
			}
		}

		private ICommand _SaveAsFileCommand;

		public ICommand SaveAsFileCommand
		{
			get
			{
				if (_SaveAsFileCommand == null) _SaveAsFileCommand = new RelayCommand
					((o) =>
					{
						OnSaveAsFileCommand(o);
					}
					);
				return _SaveAsFileCommand;
			}
		}

		public NoahAction FileAction
		{
			get { return fileAction; }
			set { fileAction = value; }
		}

		public string FileNameForList
		{
			// The two tabs pad the name for display in the file list.
			get { return this.FileName + "\t\t"; }
		}

		#region Methods
		/// <summary>
		/// Clears the entry (FileName empty, Data null, ID all zeros) and takes it off the parent
		/// list; ActionId stays, so saving the journal entry removes the file from Noah.
		/// </summary>
		private void OnDeleteFileCommand(object obj)
		{
			_fileName = "";

			Data = null;

			ID = new Guid();

			// Marked deleted: saving the journal entry removes the file from Noah.
			FileAction = NoahAction.DeleteFile;
			AttachedFiles.RemoveFile(this);
		}

		private void OnSaveAsFileCommand(object obj)
		{
			// Exports through the app service as a print action with output to file, passing the
			// raw bytes and the module's attached-file codes.
			AppServiceECR.PrintFile(new PrintParameter(this.Data) { Action = NoahAction.Print, Command = NoahCommand.OutputToFile, OutputToFile = true, CmdCode = AttachedFileCode, FormatCode = AttachedFileFormat, NoahServiceClient = NoahService.GetNoahService() });
		}

		private void OnOpenFileCommand(object obj)
		{
			// Only the exact endings .pdf and .PDF are excluded, so for those files opening does
			// nothing.
			if (this.FileName.EndsWith(".pdf") == false && this.FileName.EndsWith(".PDF") == false)
			{
				if (Data != null)
				{
					// A unique name is built from the stem and a new Guid. For example,
					// "report.txt" becomes "report_<guid>.txt" in the temp folder.
					string fileName = Path.GetFileNameWithoutExtension(this.FileName) + '_' + Guid.NewGuid();
					string fileExtension = Path.GetExtension(this.FileName);

					string filePath = Path.Combine(PathRequest.GetTempPath(), fileName + fileExtension);

					try
					{
						// Launch then writes and opens its own copy under the plain file name.
						File.WriteAllBytes(filePath, Data);

						FileInfo existingFile = new FileInfo(filePath);

						Launch();
					}
					catch (Exception ex)
					{
						// Failures are shown to the user and not passed on.
						System.Windows.Forms.MessageBox.Show(ex.Message);
					}
				}
			}
		}

		/// <summary>
		/// A write failure reaches the caller.
		/// </summary>
		public void SaveAs(string filePath)
		{
				try
				{
					// After a delete, Data is null, so this write throws.
					File.WriteAllBytes(filePath, this.Data);
				}
				catch (Exception)
				{
					throw;
				}
		}

		public void Launch()
		{
			try
			{
				// The copy uses the bare file name, so a second launch of the same name overwrites
				// the earlier temp file.
				string filePath = Path.Combine(PathRequest.GetTempPath(), this.FileName);

				File.WriteAllBytes(filePath, Data);

				FileInfo existingFile = new FileInfo(filePath);

				System.Diagnostics.Process process = new System.Diagnostics.Process();

				process.StartInfo.FileName = existingFile.FullName;
				// Shell execute with the Open verb lets Windows pick the program associated with
				// the extension.
				process.StartInfo.UseShellExecute = true;
				process.StartInfo.Verb = "Open";
				process.StartInfo.CreateNoWindow = false;

				// Start returns false when no new process was started, and only that case shows
				// the warning below.
				bool started = process.Start();

				// This blocks the calling thread for one second before the result is checked.
				System.Threading.Thread.Sleep(1000);

				if (!started)
				{
					System.Windows.Forms.MessageBox.Show("The file could not be launched. File may not be present or no application is associated with this kind of file.", "Warning", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
				}
			}
			catch (Exception ex)
			{
				// Any failure, such as a missing association or an unwritable temp path, ends up
				// in a message box with its stack trace.
				System.Windows.Forms.MessageBox.Show(ex.Message + " Occured at " + ex.StackTrace);
			}
		}

		private void process_Exited(object sender, EventArgs e)
		{
		}

		#endregion Methods
	}
}
