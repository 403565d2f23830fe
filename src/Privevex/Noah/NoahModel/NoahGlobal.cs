/*
 * One ParamMonthlyDefaults instance shared across the whole process.
 */
namespace Privevex.Noah.NoahModel
{
    public static class NoahGlobal
    {
        public static readonly ParamMonthlyDefaults ParamMonthlyDefaults = new ParamMonthlyDefaults();
    }
}
