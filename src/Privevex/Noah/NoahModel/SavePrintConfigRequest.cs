using System.Collections.Generic;
using Privevex.Noah.InternalComponents;

namespace Privevex.Noah.NoahModel
{
    /// <summary>
    /// A request to store a PrintConfig; its parameters travel in Parameters.
    /// </summary>
    public class SavePrintConfigRequest
    {
        public LockTransactionMode TransactionMode { get; set; }
        public DataAccessCheckKind CheckKind { get; set; }
        public PrintConfig config { get; set; }
        public bool InitialValidatorsSet { get; set; }
        public List<ParamStruct> Parameters { get; set; }
    }
}
