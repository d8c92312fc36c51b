using CalroLio.Bradarex.Library.Extensions;
using CalroLio.Bradarex.Library.Helpers;
using CalroLio.Bradarex.Library.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace CalroLio.Bradarex.Library.Models
{
    /// <summary>
    /// Read with XmlSerializer from the server's form definition, so element and attribute names
    /// must match that XML exactly.
    /// </summary>
    [XmlType("form")]
    public class Form : Model
    {
        /// <summary>
        /// Kind of form. (See <see cref="FormType"/> enum)
        /// </summary>
        [XmlIgnore]
        public FormType Type { get; set; }

        [XmlElement("field")]
        public List<FormField> Fields { get; set; }

        [XmlAttribute("title")]
        public string Title { get; set; }

        [XmlAttribute("explanation")]
        public string Message { get; set; }

        [XmlAttribute("buttonText")]
        public string ButtonText { get; set; }

        /// <summary>
        /// XmlSerializer needs this constructor. Type is not in the XML, so set it after
        /// deserializing.
        /// </summary>
        public Form()
        {

        }

        /// <param name="type">Specifies the type of form.</param>
        public Form(FormType type)
        {
            Type = type;
        }

        #region Miscellaneous

        public override string ToString()
        {
            return Title;
        }

        #endregion
    }

    /// <summary>
    /// A field of a <see cref="Form"/>.
    /// </summary>
    [XmlType("field")]
    public class FormField : Model
    {
        /// <summary>
        /// Returned by the numeric getters when the attribute is missing or not an integer, so a
        /// real -1 cannot be told apart from it.
        /// </summary>
        public const int NO_VALUE = -1;

        [XmlAttribute("id")]
        public int FieldID { get; set; }

        [XmlAttribute("name")]
        public string Name { get; set; }

        /// <summary>
        /// <para>Available Options:</para>
        /// <para>"text" - Input whether a text</para>
        /// <para>"number" - Input whether a number</para>
        /// <para>"selector" - Select an Option</para>
        /// </summary>
        [XmlAttribute("type")]
        public string Type { get; set; }

        [XmlAttribute("explanation")]
        public string Explanation { get; set; }

        /// <summary>
        /// Hint why should the user input a value.
        /// </summary>
        [XmlAttribute("text")]
        public string Text { get; set; }

        /// <summary>
        /// Kept as a string so a missing or malformed attribute does not fail deserialization. The
        /// int view parses it on every read.
        /// </summary>
        [XmlAttribute("length")]
        public string MaxLengthString { get; set; }
        [XmlIgnore]
        public int MaxLength
        {
            get
            {
                // E.g. "20" gives 20, while null, "" or "abc" give NO_VALUE.
                if (!int.TryParse(MaxLengthString, out int result))
                {
                    return NO_VALUE;
                }

                return result;
            }
        }

        [XmlAttribute("min")]
        public string MinValueString { get; set; }

        [XmlIgnore]
        public int MinValue
        {
            get
            {
                if (!int.TryParse(MinValueString, out int result))
                {
                    return NO_VALUE;
                }

                return result;
            }
        }

        [XmlAttribute("max")]
        public string MaxValueString { get; set; }

        [XmlIgnore]
        public int MaxValue
        {
            get
            {
                if (!int.TryParse(MaxValueString, out int result))
                {
                    return NO_VALUE;
                }

                return result;
            }
        }

        [XmlAttribute("mandatory")]
        public string MandatoryString { get; set; }

        /// <summary>
        /// Specifies if the current input can be ignored by the user (optional, 0) or cannot be ignored (mandatory, 1).
        /// </summary>
        [XmlIgnore]
        public bool Mandatory
        {
            get
            {
                return MandatoryString.ToBradarexBool();
            }
        }

        /// <summary>
        /// Error message when empty.
        /// <para>Aimed to used when <see cref="Xamarin.Essentials.DisplayAlert(string, string, string)"/>.</para>
        /// </summary>
        [XmlAttribute("error_empty")]
        public string ErrorWhenEmpty { get; set; }

        /// <summary>
        /// Message when the user input an invalid Text.
        /// <para>Aimed to used when <see cref="Xamarin.Essentials.DisplayAlert(string, string, string)"/>.</para>
        /// </summary>
        [XmlAttribute("error_invalid")]
        public string ErrorWhenInvalid { get; set; }

        /// <summary>
        /// Link aimed to used when "Bradarex fora" are overlapped.
        /// </summary>
        [XmlAttribute("link")]
        public string Url { get; set; }

        /// <summary>
        /// Aimed to used when <see cref="Type"/> == "selector".
        /// </summary>
        [XmlElement("option")]
        public List<FormOption> Options { get; set; }

        /// <summary>
        /// Given input (Text) by the user. Avoid parsing values directly from <see cref="Option"/> objects in <see cref="Options"/>.
        /// </summary>
        [XmlIgnore]
        public string Value { get; set; }

        /// <summary>
        /// Unlike the other numbers this is an int attribute. It stays NO_VALUE when absent, but
        /// non-integer text fails deserialization.
        /// </summary>
        [XmlAttribute("equal_to")]
        public int MustMatch { get; set; } = NO_VALUE;


        #region Miscellaneous

        public override string ToString()
        {
            // E.g. field 3 named "Nickname" prints "3) Nickname".
            return $"{FieldID}) {Name}";
        }
        #endregion
    }

    /// <summary>
    /// Aimed to used when <see cref="FormField.Type"/> == "selector".
    /// </summary>
    [XmlType("option")]
    public class FormOption : Model
    {
        /// <summary>
        /// This is the string "0", not the -1 used by FormField.NO_VALUE, so compare option values
        /// as text.
        /// </summary>
        public const string NO_VALUE = "0";

        [XmlAttribute("value")]
        public string Value { get; set; }

        [XmlAttribute("name")]
        public string Text { get; set; }

        #region Miscellaneous
        public override string ToString()
        {
            // E.g. value "2" with text "Yes" prints "2) Yes".
            return Value + ") " + Text;
        }
        #endregion
    }
}
