/*
 * Builds a printable journal of Noah actions as a WPF FlowDocument, previews it and sends it to a
 * printer. CalculatePrintLayoutDetails measures each action's text and reads its binary PublicData
 * to get three relative column widths. CreateFlowDocument then lays out one single-row table per
 * action, with cells in the order given by PrintCfg.XslSheetLayout. On first activation the
 * document is turned into an in-memory XPS fixed document for the DocumentViewer. The print
 * command asks for a printer, may confirm through PrintMessageBox, prints through PrintIt, and
 * then closes the window or Noah as DidClose decides.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.IO.Packaging;
using System.Windows.Xps.Packaging;
using Microsoft.Practices.Prism.Events;
using Privevex.Noah.InternalComponents.Extentions;
using Privevex.Noah.JournalModule.Business;
using Privevex.Noah.JournalModule.Infrastructure;
using Privevex.Noah.JournalModule.Modules.Receiver;
using Privevex.Noah.JournalModule.Reports;
using Privevex.Noah.InternalComponents.Constants;
using PRIVEVEX.Privevex.Noah.BusinessJournal.Modules.Business;
using Privevex.Noah.JournalModule.Extentions;

namespace Privevex.Noah.JournalModule.Modules.View.Windows
{
    public partial class Noah4JournalPrintActions : Window
    {
        /// <summary>
        /// Set on the first Activated event so the preview is built only once, even though
        /// Activated fires each time the window regains focus.
        /// </summary>
        private bool _firstActivated;
        /// <summary>
        /// Dispatcher of the thread that constructed the window, captured once in the constructor.
        /// </summary>
        private readonly System.Windows.Threading.Dispatcher _dispatcher;
        /// <summary>
        /// Taken from the service locator in the constructor and replaced by PrintIt; used for the
        /// patient address request and to close Noah.
        /// </summary>
        private IModuleAPIService _ModuleApiService;
        private IEventAggregator _eventAggregator;

        /// <summary>
        /// Dialog the last print went through; PrintIt and DummyPrint assign it, and
        /// CommandBinding_Executed treats a non-null value as proof that printing happened.
        /// </summary>
        private System.Windows.Controls.PrintDialog _printDlg;
        private NoahPatientModel _noahPatientModel;
        /// <summary>
        /// Temp JPEG path, created lazily by SignatureImageFilename and then kept for the life of
        /// the window.
        /// </summary>
        private string _signatureImageFilename;
        /// <summary>
        /// Backing store of Actions; PrintIt replaces it with the list it prints, so after a
        /// confirmed first-action-only print it holds just that action.
        /// </summary>
        private List<NoahAction> actions;
        /// <summary>
        /// Backing store of NoahPatient; the PatientName column in CreateFlowDocument reads the
        /// name from this field.
        /// </summary>
        private NoahPatientModel noahPatientModel;
        private int langugeId;
        private bool isOnlyOne;
        private int regionId;
        private InternalComponents.IManufacturerDataAccess manufacturerDataAccess;
        /// <summary>
        /// Backing store of PrintCfg. Print, CreateFlowDocument, CalculatePrintLayoutDetails and
        /// ParseJournalText read this field directly, so PrintCfg must be assigned before any of
        /// them runs.
        /// </summary>
        private InternalComponents.PrintConfig printCfg;
        /// <summary>
        /// Turns an eight-character year-month-day string into day-month-year joined by dashes.
        /// When TryParseExact fails, tmpDate stays at DateTime's default, whose year 1 is below
        /// 1000, so the result is a single space rather than a date.
        /// </summary>
        private string TestForEmptyDate(string date)
        {
            DateTime tmpDate;
            DateTime.TryParseExact(date, "yyyyMMdd", null, System.Globalization.DateTimeStyles.None,
                                   out tmpDate);
            return tmpDate.Year < 1000 ? " " : tmpDate.ToString("dd-MM-yyyy");
        }

        /// <summary>
        /// The event aggregator falls back to the service locator when none is passed; the module
        /// API service is always fetched from the locator here, though PrintIt later replaces it
        /// with the one its caller supplies.
        /// </summary>
        public Noah4JournalPrintActions(IEventAggregator eventAggregator = null)
        {
            _eventAggregator = eventAggregator ?? Infrastructure.ServiceLocator.GetService<IEventAggregator>();
            this._ModuleApiService = Infrastructure.ServiceLocator.GetModuleAPIService(_eventAggregator);
            _dispatcher = System.Windows.Threading.Dispatcher.CurrentDispatcher;
            this.InitializeComponent();
        }

        public int LanguageID
        {
            get { return langugeId; }
            set { langugeId = value; }
        }

        public bool OneAction
        {
            get { return isOnlyOne; }
            set { isOnlyOne = value; }
        }

        /// <summary>
        /// Entry point from the print command. With ConfirmFirst equal to 1, a PrintMessageBox in
        /// the given language asks first; otherwise the whole list goes straight to PrintIt.
        /// </summary>
        public void Print(ref System.Windows.Controls.PrintDialog printDlg, NoahPatientModel noahPatientModel, List<NoahAction> actions, int langugeId, int regionId, InternalComponents.IManufacturerDataAccess manufacturerDataAccess, IModuleAPIService moduleApiService)
        {
            if (printCfg.ConfirmFirst == 1)
            {
                var messageBox = new PrintMessageBox();

                messageBox.LanguageID = langugeId;

                // For a single action only OK prints; any other answer prints nothing.
                if (actions.Count == 1)
                {
                    messageBox.ShowDialog();
                    if (messageBox.MessageBoxResult == MessageBoxResult.OK)
                    {
                        this.PrintIt(ref printDlg, noahPatientModel, actions, langugeId, regionId, manufacturerDataAccess, moduleApiService);
                    }
                }
                else
                {
                    messageBox.ShowDialog();
                    if (messageBox.MessageBoxResult == MessageBoxResult.OK)
                    {
                        // With several actions, OK prints only the first action, wrapped in a new
                        // one-item list.
                        this.PrintIt(ref printDlg, noahPatientModel, new List<NoahAction> { actions.First() }, langugeId, regionId, manufacturerDataAccess, moduleApiService);
                    }
                    // Yes prints the full list; any other result, such as Cancel, prints nothing
                    // and leaves _printDlg as it was.
                    if (messageBox.MessageBoxResult == MessageBoxResult.Yes)
                    {
                        this.PrintIt(ref printDlg, noahPatientModel, actions, langugeId, regionId, manufacturerDataAccess, moduleApiService);
                    }
                }
            }
            else
            {
                this.PrintIt(ref printDlg, noahPatientModel, actions, langugeId, regionId, manufacturerDataAccess, moduleApiService);
            }
        }

        public List<NoahAction> Actions
        {
            get { return actions; }
            set { actions = value; }
        }

        public NoahPatientModel NoahPatient
        {
            get { return noahPatientModel; }
            set { noahPatientModel = value; }
        }

        /// <summary>
        /// Sends the actions to the given dialog's printer. Only the dialog, the API service and a
        /// non-null action list are stored; the document itself is built by CreateFlowDocument from
        /// the window's fields.
        /// </summary>
        public void PrintIt(ref System.Windows.Controls.PrintDialog printDlg, NoahPatientModel noahPatientModel, List<NoahAction> actions, int langugeId, int regionId, InternalComponents.IManufacturerDataAccess manufacturerDataAccess, IModuleAPIService moduleApiService)
        {
            _printDlg = printDlg;
            _ModuleApiService = moduleApiService;
            // A null list keeps the Actions already set on the window instead of clearing it.
            if (actions != null)
                Actions = actions;

            // Create a IDocumentPaginatorSource from FlowDocument.
            IDocumentPaginatorSource source = CreateFlowDocument();

            // Call PrintDocument method to send document to printer.
            _printDlg.PrintTicket.CopyCount = PrintCfg.NoCopies;
            // The copy count is set on the dialog's ticket first, so PrintDocument prints NoCopies
            // copies; the string is the job name shown in the print queue.
            _printDlg.PrintDocument(source.DocumentPaginator, "Noah4 Journal Document");
        }

        /// <summary>
        /// Prints without showing the dialog, so the new PrintDialog's default queue and ticket are
        /// used, then closes the window.
        /// </summary>
        public void DummyPrint()
        {
            _printDlg = new PrintDialog();
            IDocumentPaginatorSource source = CreateFlowDocument();

            _printDlg.PrintTicket.CopyCount = PrintCfg.NoCopies;
            _printDlg.PrintDocument(source.DocumentPaginator, "Noah4 Journal Document");
            this.Close();
        }


        /// <summary>
        /// Builds the printable document: one single-row Table per action, with cells added in the
        /// order of the comma-separated names in printCfg.XslSheetLayout. Widths come from
        /// CalculatePrintLayoutDetails for the same Actions; names that match no case add nothing.
        /// </summary>
        private FlowDocument CreateFlowDocument()
        {
            string eol = String.Empty;
            FlowDocument doc = new FlowDocument();
            // Create the original table.
            Table table = new Table();

            // Set some global formatting properties for the table.

            doc.IsEnabled = true;
            doc.FlowDirection = FlowDirection.LeftToRight;
            doc.BringIntoView();
            doc.FontFamily = new FontFamily("Arial");
            doc.FontSize = 10;
            // Column width and page width both equal PixelSizeX, so the content flows in a single
            // column.
            doc.ColumnWidth = printCfg.PixelSizeX;
            doc.PageWidth = printCfg.PixelSizeX;
            // Margins are multiplied by 96, the WPF units per inch; a MarginX of 0.5 gives 48
            // units left and right. The top padding is fixed at 20 units.
            doc.PagePadding = new Thickness(printCfg.MarginX * 96, 20, printCfg.MarginX * 96, printCfg.MarginY * 96);

            string columnOrder = printCfg.XslSheetLayout;

            // Computed once for all actions and looked up per action by Id below.
            List<Noah4JournalPrintLayoutDetails> noah4JournalPrintLayoutDetails = CalculatePrintLayoutDetails(Actions);

            foreach (var action in Actions)
            {
                // Widths stay 0 when an action has no layout entry, for example an
                // always-private-family action while PrintPrivateSpecialty is not 1, since
                // CalculatePrintLayoutDetails adds no entry for it.
                double firstcolumnsize = 0;
                double secondcolumnsize = 0;
                double thirdcolumnsize = 0;

                TableRow row = new TableRow();
                Noah4JournalPrintLayoutDetails actionParameters =
                    noah4JournalPrintLayoutDetails.Where(ld => ld.NoahActionId == action.Id).FirstOrDefault();
                // Only positive sizes are taken; zero or negative ones keep the zero default.
                if (actionParameters != null)
                {
                    if (actionParameters.FirstColumnSize > 0)
                        firstcolumnsize = actionParameters.FirstColumnSize;
                    if (actionParameters.SecondColumnSize > 0)
                        secondcolumnsize = actionParameters.SecondColumnSize;
                    if (actionParameters.ThirdColumnSize > 0)
                        thirdcolumnsize = actionParameters.ThirdColumnSize;
                }
                // Each name adds one TableColumn to the current table along with its cell, so the
                // column count follows the layout string. Every name except JournalRtf and
                // NOAH4_ATTACHED_FILES uses the first-column width.
                foreach (string column in columnOrder.Split(','))
                {
                    switch (column)
                    {
                        // The six cases from here to CONTEXT_NAME right-align their text; all
                        // later cases left-align.
                        case "NOAH4_DATE":
                            table.Columns.Add(new TableColumn() { Width = new GridLength(firstcolumnsize, GridUnitType.Star) });
                            row.Cells.Add(new TableCell(new Paragraph { Inlines = { new Run(action.KartDate) } }) { TextAlignment = TextAlignment.Right });
                            break;
                        // Shows Specialty, the same value as TreeName, but right-aligned.
                        case "NOAH4_FROM_TREE":
                            table.Columns.Add(new TableColumn() { Width = new GridLength(firstcolumnsize, GridUnitType.Star) });
                            row.Cells.Add(new TableCell(new Paragraph { Inlines = { new Run(action.Specialty) } }) { TextAlignment = TextAlignment.Right });
                            break;
                        case "PRINT_NAME":
                            table.Columns.Add(new TableColumn() { Width = new GridLength(firstcolumnsize, GridUnitType.Star) });
                            row.Cells.Add(new TableCell(new Paragraph { Inlines = { new Run(action.PrintName) } }) { TextAlignment = TextAlignment.Right });
                            break;
                        case "NOAH3_DATE":
                            table.Columns.Add(new TableColumn() { Width = new GridLength(firstcolumnsize, GridUnitType.Star) });
                            row.Cells.Add(new TableCell(new Paragraph { Inlines = { new Run(action.Date) } }) { TextAlignment = TextAlignment.Right });
                            break;
                        case "TIME_PRINT":
                            table.Columns.Add(new TableColumn() { Width = new GridLength(firstcolumnsize, GridUnitType.Star) });
                            row.Cells.Add(new TableCell(new Paragraph { Inlines = { new Run(action.Time) } }) { TextAlignment = TextAlignment.Right });
                            break;
                        case "CONTEXT_NAME":
                            table.Columns.Add(new TableColumn() { Width = new GridLength(firstcolumnsize, GridUnitType.Star) });
                            row.Cells.Add(new TableCell(new Paragraph { Inlines = { new Run(action.Context) } }) { TextAlignment = TextAlignment.Right });
                            break;
                        // Recognized, but adds neither a column nor a cell.
                        case "If_T_HasAcronyms": 
                            break;
                        // Adds the acronym column only when the action has an acronym, so tables
                        // of different actions can have different column counts.
                        case "If_T_HasAcronymsPrintName":
                            if (!String.IsNullOrEmpty(action.Acronym))
                            {
                                table.Columns.Add(new TableColumn() { Width = new GridLength(firstcolumnsize, GridUnitType.Star) });
                                row.Cells.Add(new TableCell(new Paragraph { Inlines = { new Run(action.Acronym) } }) { TextAlignment = TextAlignment.Left });
                            }
                            break;
                        case "TreeName":
                            table.Columns.Add(new TableColumn() { Width = new GridLength(firstcolumnsize, GridUnitType.Star) });
                            row.Cells.Add(new TableCell(new Paragraph { Inlines = { new Run(action.Specialty) } }) { TextAlignment = TextAlignment.Left});
                            break;
                        case "UserName":
                            table.Columns.Add(new TableColumn() { Width = new GridLength(firstcolumnsize, GridUnitType.Star) });
                            row.Cells.Add(new TableCell(new Paragraph { Inlines = { new Run(action.StaffName) } }) { TextAlignment = TextAlignment.Left});
                            break;
                        case "UserRole":
                            table.Columns.Add(new TableColumn() { Width = new GridLength(firstcolumnsize, GridUnitType.Star) });
                            row.Cells.Add(new TableCell(new Paragraph { Inlines = { new Run(action.StaffRoleName) } }) { TextAlignment = TextAlignment.Left });
                            break;
                        case "PatientName":
                            table.Columns.Add(new TableColumn() { Width = new GridLength(firstcolumnsize, GridUnitType.Star) });
                            row.Cells.Add(new TableCell(new Paragraph { Inlines = { new Run(noahPatientModel.Name) } }) { TextAlignment = TextAlignment.Left });
                            break;
                        // One column is added, but the journal text is split on the ♂ character
                        // and each segment becomes its own cell in this row, with zero paragraph
                        // margin.
                        case "JournalRtf":
                            table.Columns.Add(new TableColumn() { Width = new GridLength(secondcolumnsize, GridUnitType.Star) });
                            foreach (string segment in ParseJournalText(action).Split('♂'))
                            {
                                eol = String.Format("{0}{1}", "\r\n", eol);
                                row.Cells.Add(new TableCell(new Paragraph { Inlines = { new Run(segment) }, Margin = new Thickness(0) })
                                {
                                    TextAlignment = TextAlignment.Left
                                });
                            }
                            break;
                        // Holds the attached-file line from GetAttachedFiles, which is empty
                        // unless the action is an image with a title.
                        case "NOAH4_ATTACHED_FILES":
                            table.Columns.Add(new TableColumn() { Width = new GridLength(thirdcolumnsize, GridUnitType.Star) });
                            row.Cells.Add(new TableCell(new Paragraph { Inlines = { new Run(GetAttachedFiles(action)) } }) { TextAlignment = TextAlignment.Left});
                            break;
                        default:
                            break;
                    }

                }
                row.Background = Brushes.White;
                // The font size is set per table and overrides the document's size of 10 for the
                // table text.
                table.FontSize = printCfg.PrintFontSize;
                table.RowGroups.Add(new TableRowGroup());
                table.RowGroups[0].Rows.Add(row);
                // The finished table goes into the document and a fresh Table takes its place, so
                // each action becomes a separate block in list order.
                doc.Blocks.Add(table);
                table = new Table();
                doc.BringIntoView();
            }
            return doc;
        }

        /// <summary>
        /// Computes three column widths per action as relative star values. Text actions are
        /// measured with FormattedText from their journal text and PublicData bytes. The second
        /// column gets the remaining page width, capped by the measured text, and then all three
        /// are scaled to percentages. Fixed-layout types get preset proportions. The list passed in
        /// must come from Actions, because the family lookup searches Actions by Id.
        /// </summary>
        private List<Noah4JournalPrintLayoutDetails> CalculatePrintLayoutDetails(List<NoahAction> actions)
        {
            List<Noah4JournalPrintLayoutDetails> noah4JournalPrintLayoutDetailsList = new List<Noah4JournalPrintLayoutDetails>();

            foreach (var action in actions)
            {
                Noah4JournalPrintLayoutDetails noah4JournalPrintLayoutDetails = new Noah4JournalPrintLayoutDetails();
                // Widest measured width so far, carried over from first-column measuring into the
                // private-text scan below.
                double maxP = 0;
                // Index of the widest private segment; stays 0 when no segment beats maxP.
                int maxIdP = 0;
                int textStart = 0;
                int sizeFirst;
                string eol = String.Empty;

                // ElementType is the one-letter code of an ActionCodes value. Noah2, photo,
                // signature, screenshot and scanned-document actions skip text measuring and use
                // the fixed layout in the else branch.
                if (((ActionCodes)action.ElementType.ToChar() != ActionCodes.Noah2) &&
                    ((ActionCodes)action.ElementType.ToChar() != ActionCodes.Photo) &&
                    ((ActionCodes)action.ElementType.ToChar() != ActionCodes.Signature) &&
                    ((ActionCodes)action.ElementType.ToChar() != ActionCodes.ScreenShot) &&
                    ((ActionCodes)action.ElementType.ToChar() != ActionCodes.ScannedDocument))
                {
                    // Family name that marks an action as private; it is compared with the family
                    // read from Extras.
                    const string privateFamily = Trees.AlwaysPrivateFamily;
                    string treeFamily = string.Empty;
                    // Looks the action up again in Actions by Id; hasFamily is true only when that
                    // entry has a family index.
                    bool hasFamily = Actions is List<NoahAction> && Actions.Find(e => e.Id == action.Id).HasFamilyindex;

                    if (hasFamily)
                    {
                        // Captures the text between the <:famname> and </:famname> tags of Extras
                        // as the family name.
                        var match = Regex.Match(Actions.Find(e => e.Id == action.Id).Extras, @"\<:famname\>(?<Family>.+)\<\/:famname\>");
                        if (match.Success)
                        {
                            treeFamily = match.Groups["Family"].Value;
                        }
                    }


                    // Actions of the always-private family get no layout entry unless
                    // PrintPrivateSpecialty is 1; CreateFlowDocument then prints them with zero
                    // widths.
                    if (printCfg.PrintPrivateSpecialty == 1 || 
                        privateFamily != treeFamily)
                    {
                        const string bodyPrefix = "<Root><ActionElement><JournalRtf>";
                        int bodyPrefixCount = bodyPrefix.Length;
                        byte[] publicData;
                        // The cast requires the action to be a NoahActionModel; its PublicData
                        // holds a header followed by the text block.
                        publicData = ((NoahActionModel)action).PublicData;

                        // Length of the text block in bytes, read from the header.
                        int size = GetTextBoxSize(publicData);
                        // Decodes the size bytes that follow the header as UTF-16 text.
                        string arrSt = GetFirstPartOfAction(publicData, out textStart, size);

                        // Everything up to and including the XML prefix is dropped, so arrSt
                        // starts at the journal body; without the prefix, the whole decoded text
                        // stays.
                        var index = arrSt.IndexOf(bodyPrefix);
                        if (index >= 0)
                        {
                            arrSt = arrSt.Substring(index + bodyPrefixCount);
                        }

                        // Reads at most 1023 bytes this time: a size of 5000 reads 1023, a size of
                        // 300 reads 300. The first four decoded characters must exist and parse as
                        // an integer, or this line throws.
                        sizeFirst = Int32.Parse(GetFirstPartOfAction(publicData, out textStart, (size > 1022) ? 1023 : size).Substring(0, 4));


                        // Split on ♂ into the same segments that CreateFlowDocument prints as
                        // separate cells.
                        string[] preparedText = ParseJournalText(action).Split('♂');
                        for (int j = 0; j <= preparedText.Length - 1; j++)
                        {

                            // Empty segments and segments that are only a line break are not
                            // measured.
                            if ((preparedText[j] != "\r\n") && (!String.IsNullOrEmpty(preparedText[j])))
                            {
                                // UTF-16 bytes of the journal body with trailing carriage returns
                                // and line feeds removed; the branches below decode or slice these
                                // bytes.
                                byte[] arrBuf = Encoding.Unicode.GetBytes(arrSt.TrimEnd("\r\n".ToCharArray()));

                                var flowDoc = new FlowDocument();
                                flowDoc.IsEnabled = true;
                                flowDoc.FlowDirection = FlowDirection.LeftToRight;
                                flowDoc.BringIntoView();
                                flowDoc.FontFamily = new FontFamily("Arial");
                                flowDoc.FontSize = 10;
                                flowDoc.ColumnWidth = 7.5;

                                // Type T: the body is measured as one unwrapped line of 10-point
                                // Arial, and the widest result so far becomes the first column's
                                // raw width.
                                if (action.ElementType == "T")
                                {
                                    var ft = new FormattedText(Encoding.Unicode.GetString(arrBuf),
                                        System.Globalization.CultureInfo.GetCultureInfo("en-US"), System.Windows.FlowDirection.LeftToRight,
                                        new Typeface(new FontFamily("Arial"), FontStyles.Normal, FontWeights.Normal, FontStretch.FromOpenTypeStretch(5)),
                                         flowDoc.FontSize, Brushes.Black, new NumberSubstitution(), TextFormattingMode.Ideal ) { MaxTextWidth = double.MaxValue };
                                    maxP = Math.Max(ft.Width, maxP);
                                    noah4JournalPrintLayoutDetails.FirstColumnSize = maxP;
                                }
                                else if (action.ElementType == "G")
                                {
                                    // Type G holds four records after the first field. Each record
                                    // starts with a 2-byte length that counts the whole record,
                                    // then a 2-byte hidden flag, then length - 4 bytes of text;
                                    // the next record starts length bytes later.
                                    var columncount = 4;

                                    flowDoc.ColumnWidth = 7.5;

                                    for (var i = 0; i <= columncount - 1; i++)
                                    {
                                        var table = new Table();
                                        var rowGr = new TableRowGroup();
                                        var row = new TableRow();
                                        const string fontName = "NTU-Foundation";

                                        // The second field starts 4 bytes past textStart and is size -
                                        // 4 bytes long. Any offset past the end of arrBuf throws
                                        // in GetArrayToPrint.
                                        var firstColumntext = String.Format("{0:d2}-{1:d2}-{2} {3}\r\n", TestForEmptyDate(sizeFirst.ToString()), TestForEmptyDate(sizeFirst.ToString()),
                                            Encoding.Unicode.GetString(GetArrayToPrint(arrBuf, textStart + 4, size - 4)), Encoding.Unicode.GetString(GetArrayToPrint(arrBuf, textStart, size)));
                                        // Length of the second record, read as a UTF-16 char from
                                        // the 2 bytes right after the first field.
                                        var size1 = (int)BitConverter.ToChar(GetArrayToPrint(arrBuf, textStart + size, 2), 0);
                                        // A flag value of 1 marks the record as hidden.
                                        var ishidden = (BitConverter.ToChar((GetArrayToPrint(arrBuf, textStart + size + 2, 2)), 0) == 1);
                                        var column2text = String.Format("{0:d2}-{1:d2}-{2}   \r\n", TestForEmptyDate(sizeFirst.ToString()), TestForEmptyDate(sizeFirst.ToString()), Encoding.Unicode.GetString(GetArrayToPrint(arrBuf, textStart + size + 4, size1 - 4)));
                                        var size2 = (int)BitConverter.ToChar(GetArrayToPrint(arrBuf, textStart + size + size1, 2), 0);
                                        var ishidden1 = (BitConverter.ToChar((GetArrayToPrint(arrBuf, textStart + size + size1 + 2, 2)), 0) == 1);
                                        var column3text = String.Format("{0:d2}-{1:d2}-{2}   \r\n", TestForEmptyDate(sizeFirst.ToString()), TestForEmptyDate(sizeFirst.ToString()), Encoding.Unicode.GetString(GetArrayToPrint(arrBuf, textStart + size + size1 + 4, size2 - 4)));
                                        var size3 = (int)BitConverter.ToChar(GetArrayToPrint(arrBuf, textStart + size + size1 + size2, 2), 0);
                                        var ishidden2 = (BitConverter.ToChar((GetArrayToPrint(arrBuf, textStart + size + size1 + size2 + 2, 2)), 0) == 1);
                                        var column4text = String.Format("{0:d2}-{1:d2}-{2}   \r\n", TestForEmptyDate(sizeFirst.ToString()), TestForEmptyDate(sizeFirst.ToString()), Encoding.Unicode.GetString(GetArrayToPrint(arrBuf, textStart + size + size1 + size2 + 4, size3 - 4)));
                                        // Cells use the NTU-Foundation font.
                                        row.Cells.Add(new TableCell(new Paragraph { Inlines = { new Run(firstColumntext) { FontFamily = new FontFamily(fontName) } } }) { TextAlignment = TextAlignment.Left });
                                        row.Cells.Add(new TableCell(new Paragraph { Inlines = { new Run(column2text) { FontFamily = new FontFamily(fontName) } } }) { TextAlignment = TextAlignment.Left });
                                        row.Cells.Add(new TableCell(new Paragraph { Inlines = { new Run(column3text) { FontFamily = new FontFamily(fontName) } } }) { TextAlignment = TextAlignment.Left });
                                        row.Cells.Add(new TableCell(new Paragraph { Inlines = { new Run(column4text) { FontFamily = new FontFamily(fontName) } } }) { TextAlignment = TextAlignment.Left });
                                        // Measures the whole decoded body in 10-point Arial and
                                        // keeps the widest result as the first column's raw width.
                                        var ft = new FormattedText(Encoding.Unicode.GetString(arrBuf),
                                            System.Globalization.CultureInfo.GetCultureInfo("en-US"), System.Windows.FlowDirection.LeftToRight,
                                            new Typeface(new FontFamily("Arial"), FontStyles.Normal, FontWeights.Normal, FontStretch.FromOpenTypeStretch(1)),
                                             flowDoc.FontSize, Brushes.Black) { MaxTextWidth = double.MaxValue };
                                        maxP = Math.Max(ft.Width, maxP);
                                        noah4JournalPrintLayoutDetails.FirstColumnSize = maxP;
                                        rowGr.Rows.Add(row);
                                        table.RowGroups.Add(rowGr);
                                    }
                                }
                                else
                                {
                                    // Other types: the first field's text, taken from 4 bytes past
                                    // textStart for size - 5 bytes, follows two date slots and
                                    // ends with ♂.
                                    var firstColumntext = String.Format("{0:d2}-{1:d2}-{2}" + "♂", TestForEmptyDate(sizeFirst.ToString()), TestForEmptyDate(sizeFirst.ToString()), Encoding.Unicode.GetString(GetArrayToPrint(arrBuf, textStart + 4, size - 5)));
                                    // Type P is measured in NTU-Foundation with line breaks turned
                                    // into spaces; other types use Arial with the breaks kept.
                                    var fontName = action.ElementType == "P" ? "NTU-Foundation" : "";

                                    // MaxLineCount of 4 limits the measured text to four lines.
                                    var ft = new FormattedText(fontName.Equals("") ? firstColumntext : firstColumntext.Replace("\r\n", " "),
                                        System.Globalization.CultureInfo.GetCultureInfo("en-US"), System.Windows.FlowDirection.LeftToRight,
                                        new Typeface(fontName.Equals("") ? new FontFamily("Arial") : new FontFamily(fontName), FontStyles.Normal, FontWeights.Normal, FontStretch.FromOpenTypeStretch(5)),
                                        flowDoc.FontSize, Brushes.Black,new NumberSubstitution(), TextFormattingMode.Ideal) { MaxTextWidth = double.MaxValue, MaxLineCount=4};

                                    maxP = Math.Max(ft.Width, maxP);
                                    noah4JournalPrintLayoutDetails.FirstColumnSize = maxP;
                                }
                            }
                        }





                        // Stays empty unless every private segment is too short to present.
                        var resPrivate = String.Empty;
                        // The second column gets what the first leaves of the page. The third is
                        // still 0 here, so with a PixelSizeX of 700 and a first width of 200 this
                        // is 500.
                        var secondColumnsSize = printCfg.PixelSizeX - noah4JournalPrintLayoutDetails.FirstColumnSize -
                                                 noah4JournalPrintLayoutDetails.ThirdColumnSize;

                        // Private actions shrink the second column by the width of their long
                        // segments, unless PrintPrivateText is set.
                        if (action.PrintPrivate)
                        {
                            string[] textForPrint = ParseJournalText(action).Split('♂');

                            var failCount = 0;
                            if (!printCfg.PrintPrivateText)
                            {
                                double innerMaxW = 0.0;
                                var sb = new StringBuilder();
                                foreach (var item in textForPrint)
                                {
                                    // Only segments longer than 50 characters are measured, at 14
                                    // points with line breaks flattened to spaces.
                                    if (!String.IsNullOrEmpty(item) && (item.Length > 50))
                                    {
                                        var ft = new FormattedText(item.Replace("\r\n", " ").Replace("\n", " ").Replace("\n\r", " "),
                                            System.Globalization.CultureInfo.GetCultureInfo("en-US"), System.Windows.FlowDirection.LeftToRight,
                                            new Typeface(new FontFamily("Arial"), FontStyles.Normal, FontWeights.Normal, FontStretch.FromOpenTypeStretch(1)),
                                             14, Brushes.Black, new NumberSubstitution(), TextFormattingMode.Ideal) { MaxTextWidth = double.MaxValue, MaxLineCount = 2 };
                                        // A segment becomes the widest, and its index goes into
                                        // maxIdP, only when it is wider than every width seen so
                                        // far, including the first-column measurements.
                                        if (maxP < ft.Width)
                                        {
                                            maxP = Math.Max(ft.Width, maxP);
                                            maxIdP = Array.IndexOf(textForPrint, item);
                                        }
                                        innerMaxW = Math.Max(innerMaxW, ft.Width);
                                        sb.AppendLine();

                                    }
                                    else
                                    {
                                        // Counts short or empty segments; when every segment is
                                        // short, resPrivate gets the resource text for no
                                        // presentable text.
                                        failCount++;
                                        if (failCount == textForPrint.Length)
                                        {
                                            resPrivate = global::JournalModule.Properties.Resources.NoTextForPresenting;
                                        }
                                    }
                                }
                                // Subtracts 1.2 times the widest long segment, capped at the page
                                // width: a width of 300 removes 360.
                                secondColumnsSize -= Math.Min(innerMaxW * 1.2, printCfg.PixelSizeX);
                            }
                            else
                            {
                                if (failCount == textForPrint.Length)
                                {
                                    resPrivate = global::JournalModule.Properties.Resources.NoTextForPresenting;
                                }
                            }
                        }

                        double firstcolumnsize = noah4JournalPrintLayoutDetails.FirstColumnSize;
                        // Keeps 95 percent of the remaining width, never more than the page: 500
                        // becomes 475.
                        double secondcolumnsize = Math.Min(secondColumnsSize * 0.95, printCfg.PixelSizeX);

                        // Starts as a line break plus the attached-file line; the branches below
                        // may replace it with private text.
                        var fullText = String.Format("{0}{1}", "\r\n", eol + GetAttachedFiles(action));

                        // Type T: the body is measured at 13 points on one line, and the second
                        // column takes that width plus 10, capped at secondcolumnsize; a body 300
                        // wide with 475 available gives 310. Private T actions use the page width
                        // plus 10 instead, so they always get the cap.
                        if (action.ElementType == "T")
                        {
                            double width = printCfg.PixelSizeX;

                            var ft = new FormattedText(arrSt.TrimEnd("\r\n".ToCharArray()), System.Globalization.CultureInfo.GetCultureInfo("en-US"), FlowDirection.LeftToRight,
                                new Typeface(new FontFamily("Arial"), FontStyles.Normal, FontWeights.Normal, FontStretch.FromOpenTypeStretch(1)), 13, Brushes.Black, new NumberSubstitution(), TextFormattingMode.Ideal)
                            { MaxTextWidth = double.MaxValue, MaxLineCount = int.MaxValue };

                            noah4JournalPrintLayoutDetails.SecondColumnSize =
                                Math.Min(secondcolumnsize, !action.PrintPrivate ? ft.Width + 10 : width + 10);
                        }
                        else if (action.PrintPrivate)
                        {
                            // Private non-T actions: the text built here is measured, but because
                            // PrintPrivate is true, the minimum below compares against 1000010 and
                            // so gives secondcolumnsize unless that is larger.
                            string[] textForPrint = ParseJournalText(action).Split('♂');

                            var failCount = 0;
                            if (!printCfg.PrintPrivateText)
                            {
                                var sb = new StringBuilder();
                                foreach (var item in textForPrint)
                                {
                                    // Long segments get the KASasDate resource text and a colon in
                                    // front; short ones get resPrivate, which may be empty.
                                    sb.AppendLine(!String.IsNullOrEmpty(item) && (item.Length > 50)
                                                      ? string.Format("{0}. {1}", GlobalResources.GetText("KASasDate") + ":",
                                                                 item.Replace("\r\n", " "))
                                                      : resPrivate);
                                    // failCount rises for every segment, so on the last one
                                    // fullText gets the resPrivate form; the assignment after the
                                    // loop then overrides it.
                                    failCount++;
                                    if (failCount == textForPrint.Length)
                                    {
                                        fullText = String.Format(" {0}. {1}\r\n{2}", GlobalResources.GetText("KASasDate") + ":", resPrivate, eol + GetAttachedFiles(action));
                                    }
                                }

                                // When no long segment set maxIdP, fullText is the prefixed first
                                // segment plus the attached-file line; otherwise it is the
                                // collected lines without the trailing line break.
                                fullText = (maxIdP == 0) ?
                                     String.Format(" {0}. {1}{2}\r\n{3}", GlobalResources.GetText("KASasDate") + ":", textForPrint[0].Replace("\r\n", " "), "", eol + GetAttachedFiles(action)) :
                                    sb.ToString().TrimEnd("\r\n".ToCharArray());
                            }
                            else
                            {
                                // With PrintPrivateText set, the measured text is empty.
                                fullText = String.Empty;
                            }

                            const double width = 1000000.0;

                            var ft = new FormattedText(fullText, System.Globalization.CultureInfo.GetCultureInfo("en-US"), FlowDirection.LeftToRight,
                                new Typeface(new FontFamily("Arial"), FontStyles.Normal, FontWeights.Normal, FontStretch.FromOpenTypeStretch(1)), 13, Brushes.Black, new NumberSubstitution(), TextFormattingMode.Ideal)
                                                               { MaxTextWidth = double.MaxValue, MaxLineCount = int.MaxValue };

                            noah4JournalPrintLayoutDetails.SecondColumnSize = Math.Min(secondcolumnsize, !action.PrintPrivate ? ft.Width + 10 : width + 10);
                        }
                        else
                        {
                            // Type P is measured in NTU-Foundation, any other type in Arial.
                            var fontName = (action.ElementType == "P") ?
                                (action.ElementType == "G") ? "" : "NTU-Foundation"
                                : "";

                            const double width = 1000000.0;

                            // For P, the last character is dropped and CRLF pairs become spaces;
                            // for the others, only carriage returns become spaces. The second
                            // column is the measured width plus 10, capped at secondcolumnsize.
                            var ft = new FormattedText(fontName.Equals("") ? fullText.Replace("\r", " ") : fullText.Substring(0, fullText.Length - 1).Replace("\r\n", " "),
                                System.Globalization.CultureInfo.GetCultureInfo("en-US"), FlowDirection.LeftToRight,
                                new Typeface(new FontFamily(fontName.Equals("") ? "Arial" : fontName), FontStyles.Normal, FontWeights.Normal, FontStretch.FromOpenTypeStretch(1)), 13, Brushes.Black,new NumberSubstitution(), TextFormattingMode.Ideal) { MaxTextWidth = double.MaxValue, MaxLineCount = int.MaxValue };
                            noah4JournalPrintLayoutDetails.SecondColumnSize = Math.Min(secondcolumnsize, !action.PrintPrivate ? ft.Width + 10 : width + 10);
                        }


                        // The Id ties this entry to its action in CreateFlowDocument.
                        noah4JournalPrintLayoutDetails.NoahActionId = action.Id;

                        // Turns raw widths into percentages. For example, 200, 500 and 0 become
                        // about 28.57, 71.43 and 0. Zero columns stay zero; when all three are zero,
                        // each gets a third of the page.
                        double commonWidth = noah4JournalPrintLayoutDetails.FirstColumnSize + noah4JournalPrintLayoutDetails.SecondColumnSize + noah4JournalPrintLayoutDetails.ThirdColumnSize;
                        if (commonWidth == 0)
                        {
                            commonWidth = printCfg.PixelSizeX;
                            noah4JournalPrintLayoutDetails.FirstColumnSize = printCfg.PixelSizeX / 3.0;
                            noah4JournalPrintLayoutDetails.SecondColumnSize = printCfg.PixelSizeX / 3.0;
                            noah4JournalPrintLayoutDetails.ThirdColumnSize = printCfg.PixelSizeX / 3.0;
                        }
                        if (noah4JournalPrintLayoutDetails.FirstColumnSize != 0.0)
                            noah4JournalPrintLayoutDetails.FirstColumnSize = (noah4JournalPrintLayoutDetails.FirstColumnSize / commonWidth) * 100;
                        if (noah4JournalPrintLayoutDetails.SecondColumnSize != 0.0)
                            noah4JournalPrintLayoutDetails.SecondColumnSize = (noah4JournalPrintLayoutDetails.SecondColumnSize / commonWidth) * 100;
                        if (noah4JournalPrintLayoutDetails.ThirdColumnSize != 0.0)
                            noah4JournalPrintLayoutDetails.ThirdColumnSize = (noah4JournalPrintLayoutDetails.ThirdColumnSize / commonWidth) * 100;

                        noah4JournalPrintLayoutDetailsList.Add(noah4JournalPrintLayoutDetails);
                    }
                }
                else
                {
                    // Fixed-layout types get preset widths divided by 400: with a PixelSizeX of
                    // 790, the first becomes 195 and the other two 25 each. As star widths, only
                    // their ratios matter.
                    noah4JournalPrintLayoutDetails.FirstColumnSize = printCfg.PixelSizeX - 10;
                    noah4JournalPrintLayoutDetails.SecondColumnSize = 100;
                    noah4JournalPrintLayoutDetails.ThirdColumnSize = 100;
                    noah4JournalPrintLayoutDetails.NoahActionId = action.Id;

                    noah4JournalPrintLayoutDetails.FirstColumnSize = (noah4JournalPrintLayoutDetails.FirstColumnSize / 400) * 100;
                    noah4JournalPrintLayoutDetails.SecondColumnSize = (noah4JournalPrintLayoutDetails.SecondColumnSize / 400) * 100;
                    noah4JournalPrintLayoutDetails.ThirdColumnSize = (noah4JournalPrintLayoutDetails.ThirdColumnSize / 400) * 100;

                    noah4JournalPrintLayoutDetailsList.Add(noah4JournalPrintLayoutDetails);
                }
               

            }
            return noah4JournalPrintLayoutDetailsList;
        }

       

        /// <summary>
        /// Reads the length of the text block, a 4-byte little-endian size at offset 12 of the
        /// first 160 bytes. publicData must hold at least 160 bytes.
        /// </summary>
        private int GetTextBoxSize(byte[] publicData)
        {
            int cutoff = 160;
            var header = new byte[cutoff];
            Array.Copy(publicData, 0, header, 0, cutoff);
            return BitConverter.ToInt32(header, 12);
        }

        /// <summary>
        /// For Image actions with a title, returns the localized AttachedFiles label, the title and
        /// a line break; any other action, or an untitled image, gives an empty string. The cast
        /// requires Image actions to be ImageModel instances.
        /// </summary>
        private string GetAttachedFiles(NoahAction action)
        {
            string attachedFiles = String.Empty;
            if ((ActionCodes)action.ElementType.ToChar() == ActionCodes.Image)
                if (!String.IsNullOrEmpty(((Privevex.Noah.JournalModule.Business.ImageModel)action).Title))
                    attachedFiles = string.Format("{0}: {1}\r\n", GlobalResources.GetText("AttachedFiles"), ((Privevex.Noah.JournalModule.Business.ImageModel)action).Title);
            return attachedFiles;
        }

        /// <summary>
        /// Returns the JournalRtf value of the ActionElement parsed from the action's PublicData,
        /// passing printCfg.PrintWord to the parser; callers split the result on ♂.
        /// </summary>
        private string ParseJournalText(NoahAction action)
        {
            return ParseXmlHelper.AsWorkingElem("ActionElement", action.PublicData, printCfg.PrintWord).GetElementValue("JournalRtf");
        }

        /// <summary>
        /// On the first activation, when Actions and PrintCfg are set, the viewer shows the
        /// document.
        /// </summary>
        private void Window_Activated(object sender, EventArgs e)
        {
            if (!_firstActivated)
            {
                _firstActivated = true;
                documentViewer.Document = ToFixedDocument(CreateFlowDocument());
            }
        }

        /// <summary>
        /// A DocumentViewer shows only fixed documents, so the flow document's pages are written
        /// to an XPS document in memory and the viewer shows those.
        /// </summary>
        private FixedDocumentSequence ToFixedDocument(FlowDocument flowDoc)
        {
            var packageUri = new Uri("pack://noah4journalprint.xps");
            var package = Package.Open(new MemoryStream(), FileMode.Create, FileAccess.ReadWrite);
            // PackageStore.AddPackage throws if the URI is already registered, so any earlier
            // package under this URI is removed first and each call replaces it.
            PackageStore.RemovePackage(packageUri);
            PackageStore.AddPackage(packageUri, package);
            var xpsDocument = new XpsDocument(package, CompressionOption.NotCompressed, packageUri.AbsoluteUri);
            // Writing the flow document's paginator lays it out into fixed pages inside the
            // package.
            XpsDocument.CreateXpsDocumentWriter(xpsDocument).Write(((IDocumentPaginatorSource)flowDoc).DocumentPaginator);
            return xpsDocument.GetFixedDocumentSequence();
        }

        /// <summary>
        /// Copies size bytes starting at offset. Array.Copy throws if size is negative or the range
        /// runs past the source.
        /// </summary>
        private byte[] GetArrayToPrint(byte[] arrayBytes, int offset, int size)
        {
            var arrToPrint = new byte[size];
            Array.Copy(arrayBytes, offset, arrToPrint, 0, size);
            return arrToPrint;
        }

        /// <summary>
        /// The text block always starts at byte 170, so textStart is fixed at 170. One extra zero byte
        /// is allocated after the copied data.
        /// </summary>
        private string GetFirstPartOfAction(byte[] publicData, out int textStart, int size)
        {
            textStart = NoahEntityBytes.HeaderSize;
            byte[] arrHelp = new byte[size + 1];
            // Copies size bytes into a buffer one byte longer; for example, a size of 5 fills 6
            // bytes and decodes to three UTF-16 characters, the last made from the odd byte and
            // the padding zero.
            Array.Copy(publicData, textStart, arrHelp, 0, size);
            return Encoding.Unicode.GetString(arrHelp);
        }

        /// <summary>
        /// Walks the document forward and yields each Run and Paragraph at its closing tag, so a
        /// paragraph's runs come before the paragraph itself. Results are produced lazily as the
        /// caller enumerates.
        /// </summary>
        private IEnumerable<TextElement> GetRunsAndParagraphs(FlowDocument doc)
        {
            for (TextPointer position = doc.ContentStart; position.CompareTo(doc.ContentEnd) < 0; position = position.GetNextContextPosition(LogicalDirection.Forward))
            {
                switch (position.GetPointerContext(LogicalDirection.Forward))
                {
                    case TextPointerContext.ElementEnd:
                        {
                            if (position.Parent is Run)
                            {
                                yield return position.Parent as Run;
                            }
                            else if (position.Parent is Paragraph)
                            {
                                yield return position.Parent as Paragraph;
                            }
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Fills the report's patient record, first fetching the full address through the module
        /// API when CountryId is still 0.
        /// </summary>
        private void SetPatientDataIntoReport(ref ReportData data)
        {
            // We may have loaded full address data, no need to load it again...
            if (NoahPatient.CountryId == 0)
            {
                FullPatientData patientData = _ModuleApiService.RequestData(new FullAddressRequest
                {
                    PatientId = NoahPatient.Id
                }) as FullPatientData;

                // Any other reply leaves NoahPatient as it was.
                if (patientData != null)
                    NoahPatient = new NoahPatientModel(patientData);
            }

            // Patient's data
            data.SetPatientRecord(NoahPatient);
        }


        private void reportDocument_ImageError(object sender, ImageErrorEventArgs e)
        {
        }

        private void reportDocument_ImageProcessing(object sender, ImageEventArgs e)
        {
            // For PrivevexImageModel images, an untitled image loads the temp JPEG at
            // SignatureImageFilename and a titled one gets no bitmap. Loading needs that file to
            // exist, as written by SaveImageToFile.
            if (e.Image is PrivevexImageModel)
            {
                e.Image.BitmapImage = e.Image.Title != null ? null : new BitmapImage(new Uri(SignatureImageFilename));
            }
        }

        private string SignatureImageFilename
        {
            get
            {
                if (_signatureImageFilename == null)
                {
                    // A new GUID-named file in the user's temp folder, so each window gets its own
                    // path.
                    _signatureImageFilename = Path.Combine(Path.GetTempPath(), String.Concat(Guid.NewGuid(), ".jpg"));
                }

                return _signatureImageFilename;
            }
        }

        /// <summary>
        /// Writes the bitmap as a JPEG to _signatureImageFilename, read directly, so
        /// SignatureImageFilename must have been read once to assign the path; an existing file is
        /// overwritten.
        /// </summary>
        private void SaveImageToFile(BitmapImage bitmapImage)
        {
            var encoder = new JpegBitmapEncoder();

            encoder.Frames.Add(BitmapFrame.Create(bitmapImage));

            using (var fileStream = new FileStream(_signatureImageFilename, FileMode.Create))
            {
                encoder.Save(fileStream);
            }
        }

        /// <summary>
        /// Encodes the bitmap as a single JPEG frame in memory and returns the bytes.
        /// </summary>
        public byte[] getJPGFromImageControl(BitmapImage imageC)
        {
            MemoryStream memStream = new MemoryStream();
            JpegBitmapEncoder encoder = new JpegBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(imageC));
            encoder.Save(memStream);
            return memStream.ToArray();
        }

        public int RegionId
        {
            get { return regionId; }
            set { regionId = value; }
        }

        public InternalComponents.IManufacturerDataAccess ManufacturerDataAccess
        {
            get { return manufacturerDataAccess; }
            set { manufacturerDataAccess = value; }
        }

        public InternalComponents.PrintConfig PrintCfg
        {
            get { return printCfg; }
            set { printCfg = value; }
        }

        /// <summary>
        /// Not printed: the window closes. Printed: with CloseNoahAfterPrint equal to 1, the module
        /// API closes Noah and this method does not close the window itself; otherwise the window
        /// closes.
        /// </summary>
        void DidClose(DidParam obj)
        {
            if (!obj.DidPrint)
            {
                this.Close();
            }
            else
            {
                if (PrintCfg.CloseNoahAfterPrint == 1)
                    _ModuleApiService.CloseNoah();
                else
                    this.Close();
            }
        }

        /// <summary>
        /// Ctrl+P and the viewer's print button. Once this handler has run, the binding marks
        /// the command handled: the viewer's own print (no question, one copy) and Executed do
        /// not follow, so the print goes on from here.
        /// </summary>
		private void CommandBinding_PreviewExecuted(object sender, ExecutedRoutedEventArgs e)
		{
            CommandBinding_Executed(sender, e);
		}

        /// <summary>
        /// Asks for the printer, prints, and closes as DidClose decides. PrintIt keeps the dialog
        /// it printed on, so _printDlg is set only when something was printed.
        /// </summary>
		private void CommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
		{
            // ShowDialog returns a nullable bool, so only an explicit true goes on to Print.
            var printDlg = new PrintDialog();
            if (printDlg.ShowDialog() == true)
                Print(ref printDlg, NoahPatient, Actions, LanguageID, RegionId, ManufacturerDataAccess, _ModuleApiService);
            // DidPrint is true once PrintIt or DummyPrint has assigned _printDlg; cancelling the
            // printer or confirmation dialog leaves it null, so the window just closes.
            DidClose(new DidParam { Sender = this, DidPrint = _printDlg != null });
		}
	}
}
