using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Privevex.Noah.InternalComponents
{
    /// <summary>
    /// Describes name order as up to three parts joined by separators.
    /// </summary>
    public class PatientNameFormat
    {
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        string SeparatorToString(Separator separator) { return null; }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        string PartToString(Part part, int languageID) { return null; }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public string ToString(int languageID) { return null; }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        string Part2Name(Part part, string firstName, string middleName, string lastName) { return null; }

        /// <summary>
        /// Any of the three names may be passed; only the parts this format selects end up in the
        /// result.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public string FormattedName(string firstName, string middleName, string lastName) { return null; }

        public enum Part
        {
            None, FirstName, MiddleName, LastName
        }
        public enum Separator
        {
            None, Comma, Blank
        }

        /// <summary>
        /// Part None leaves a position empty; a separator placed next to an empty part still
        /// appears in the fields.
        /// </summary>
        public Part Part1;
        public Separator Separator1;
        public Part Part2;
        public Separator Separator2;
        public Part Part3;

        /// <summary>
        /// Returns a format object; nothing shown says whether it is shared or newly built.
        /// </summary>
        public static PatientNameFormat Default
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return null; }
        }

        /// <summary>
        /// Holds the list that the Formats property returns.
        /// </summary>
        static List<PatientNameFormat> _formats;

        public static List<PatientNameFormat> Formats
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return null; }
        }
    }
}
