/*
 * Describes how a patient's first, middle and last name are ordered and separated, as three part
 * slots with a separator after each of the first two. FormattedName fills the slots with the
 * actual names. ToString fills them with localized part titles for display in a choice list. Both
 * go through Join, which drops empty slots. Formats offers a fixed list of choices, and SameAs
 * matches a stored format against them by value.
 */
using System.Collections.Generic;
using Privevex.Noah.JournalModule.Infrastructure;

namespace Privevex.Noah.InternalComponents
{
    public class PatientNameFormat
    {
        string SeparatorToString(Separator separator)
        {
            switch (separator)
            {
                case Separator.Comma: return ", ";
                case Separator.Blank: return " ";
                default: return string.Empty;
            }
        }

        string PartToString(Part part, int languageID)
        {
            // The part's enum name, such as "LastName", is the resource key looked up for the
            // given language.
            return part == Part.None ? string.Empty : LocaleResourceWrapper.GetResource(part.ToString(), languageID);
        }

        public string ToString(int languageID)
        {
            return Join(PartToString(Part1, languageID), PartToString(Part2, languageID), PartToString(Part3, languageID));
        }

        string Part2Name(Part part, string firstName, string middleName, string lastName)
        {
            switch (part)
            {
                case Part.FirstName: return firstName;
                case Part.MiddleName: return middleName;
                case Part.LastName: return lastName;
                // Part.None gives null, which Join treats as an empty slot.
                default: return null;
            }
        }

        public string FormattedName(string firstName, string middleName, string lastName)
        {
            return Join(Part2Name(Part1, firstName, middleName, lastName), Part2Name(Part2, firstName, middleName, lastName),
                Part2Name(Part3, firstName, middleName, lastName));
        }

        /// <summary>
        /// Joins the three texts in order, leaving out empty ones; two texts are joined by the
        /// separator that follows the first of them.
        /// </summary>
        string Join(string text1, string text2, string text3)
        {
            string[] texts = { text1, text2, text3 };
            // Nothing follows the third text, so its separator entry is None.
            Separator[] separators = { Separator1, Separator2, Separator.None };
            string result = string.Empty;
            Separator pending = Separator.None;
            for (int i = 0; i < texts.Length; i++)
            {
                // Null and empty texts are skipped entirely and leave the pending separator
                // unchanged.
                if (string.IsNullOrEmpty(texts[i]))
                    continue;
                if (result.Length > 0)
                    result += SeparatorToString(pending);
                result += texts[i];
                // The separator used is the one stored after the last text actually written, so an
                // empty middle slot does not lose it: with LastName, Comma, FirstName, Blank,
                // MiddleName and texts "L", "", "M", the result is "L, M".
                pending = separators[i];
            }
            return result;
        }

        public enum Part
        {
            None, FirstName, MiddleName, LastName
        }
        public enum Separator
        {
            None, Comma, Blank
        }

        public Part Part1;
        public Separator Separator1;
        public Part Part2;
        public Separator Separator2;
        public Part Part3;

        /// <summary>
        /// A newly built format: first, middle and last name, separated by blanks.
        /// </summary>
        public static PatientNameFormat Default
        {
            get { return new PatientNameFormat { Part1 = Part.FirstName, Separator1 = Separator.Blank, Part2 = Part.MiddleName, Separator2 = Separator.Blank, Part3 = Part.LastName }; }
        }

        /// <summary>
        /// Filled on the first read of Formats and reused afterwards; its first entry is a Default
        /// instance.
        /// </summary>
        static List<PatientNameFormat> _formats;

        public static List<PatientNameFormat> Formats
        {
            get
            {
                if (_formats == null)
                    _formats = new List<PatientNameFormat>
                    {
                        Default,
                        new PatientNameFormat { Part1 = Part.FirstName, Separator1 = Separator.Blank, Part2 = Part.LastName },
                        new PatientNameFormat { Part1 = Part.LastName, Separator1 = Separator.Comma, Part2 = Part.FirstName, Separator2 = Separator.Blank, Part3 = Part.MiddleName },
                        new PatientNameFormat { Part1 = Part.LastName, Separator1 = Separator.Comma, Part2 = Part.FirstName },
                        new PatientNameFormat { Part1 = Part.LastName, Separator1 = Separator.Blank, Part2 = Part.FirstName }
                    };
                return _formats;
            }
        }

        /// <summary>
        /// True when both formats have the same parts and separators.
        /// </summary>
        public bool SameAs(PatientNameFormat other)
        {
            // Comparing by value is needed because Default builds a new instance on each call, so
            // a loaded format never equals a Formats entry by reference.
            return other != null && Part1 == other.Part1 && Separator1 == other.Separator1 && Part2 == other.Part2
                && Separator2 == other.Separator2 && Part3 == other.Part3;
        }
    }
}
