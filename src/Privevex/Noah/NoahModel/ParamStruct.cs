namespace Privevex.Noah.NoahModel
{
    /// <summary>
    /// A print parameter; MonthlyDefault 1 makes its value the global monthly default.
    /// </summary>
    public struct ParamStruct
    {
        public int PMonthlyDefaultID;
        public string Value;
        public int MonthlyDefault;
    }
}
