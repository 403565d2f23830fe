using System.Collections.Generic;

namespace Privevex.Noah.NoahModel
{
    /// <summary>
    /// The monthly default values of print parameters, by parameter id.
    /// </summary>
    public class ParamMonthlyDefaults
    {
        private readonly Dictionary<int, string> _defaults = new Dictionary<int, string>();

        public void SetDefaultParam(int id, string value)
        {
            _defaults[id] = value;
        }
    }
}
