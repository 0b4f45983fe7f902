using System;
using System.Collections.Generic;

namespace TigerLoaderCoreUtils
{
    /// <summary>
    /// Contains plus code rule and plus code GUI name.
    /// </summary>
    public class PlusCodeRule
    {
        /// <summary>
        /// Enumeration for using special characters in compares.
        /// </summary>
        private enum SpecialMatchingChars
        {
            /// <summary>
            /// None, normal plus code compare.
            /// </summary>
            None = 0,

            /// <summary>
            /// Plus code rule contains '?' character.
            /// </summary>
            QuestionMark,

            /// <summary>
            /// Plus code rule contains '*' character.
            /// </summary>
            Asterisk,

            /// <summary>
            /// Plus code rule contains both characters.
            /// '?' and '*'.
            /// </summary>
            QuestionMarkAndAsterisk
        }

        /// <summary>
        /// Variable for plus code.
        /// </summary>
        private string m_plusCode = string.Empty;

        /// <summary>
        /// Variable for values.
        /// </summary>
        private List<string> m_values = new List<string>();

        /// <summary>
        /// Variable for GUI name.
        /// </summary>
        private string m_GUIName = string.Empty;

        /// <summary>
        /// Constructor.
        /// Initializes new instance of the PlusCodeRule class.
        /// </summary>
        /// <param name="plusCodeRule">Plus code rule as a string.</param>
        public PlusCodeRule(string plusCodeRule)
        {
            ParsePlusCodeRule(plusCodeRule);
        }

        /// <summary>
        /// Constructor.
        /// Initializes new instance of the PlusCodeRule class.
        /// This constructor is used when caller wants to create
        /// plus code rule but doesn't has parse it from string.
        /// </summary>
        public PlusCodeRule()
        {
            m_plusCode = "Pluscode";
            m_values.Add("Values");
            m_GUIName = "Comment";
        }

        /// <summary>
        /// Parses plus code rule.
        /// </summary>
        /// <param name="plusCodeRule">Plus code rule as a string.</param>
        private void ParsePlusCodeRule(string plusCodeRule)
        {
            try
            {
                // Get equals character.
                int equalsCharIndex = plusCodeRule.IndexOf('=');

                // Check that equal character exist.
                if (equalsCharIndex == -1)
                {
                    // Equal character not found, throw exception.
                    throw new Exception("Plus code rule not valid. Equal character not found.");
                }

                // Get plus code, everything before equals character.
                m_plusCode = plusCodeRule.Substring(0, equalsCharIndex);

                // Get arguments, everything after equals character.
                string arguments = plusCodeRule.Substring(equalsCharIndex + 1, plusCodeRule.Length - (equalsCharIndex + 1));
                
                // oArguments is needed because argument values are
                // marked with " character also.
                // This object is used locally and in the end cleared.
                List<string> oArguments = new List<string>();

                // String variable for one argument.
                string oneArgument = string.Empty;

                // Go through arguments string.
                for (int i = 0; i < arguments.Length; i++)
                {
                    // Check if current character is " character.
                    // In case of argument value, following character is =
                    // and last only the QuotationMark character.
                    if (arguments[i].Equals('\"'))
                    {
                        // Check if it is not the last character in the arguments string.
                        if (arguments[i + 1].Equals('='))
                        {
                            // Check if next character is QuotationMark (end of the comment).
                            if (arguments[i + 2].Equals('\"'))
                            {
                                // Add one argument to values.
                                oArguments.Add(oneArgument);

                                // Clear one argument variable.
                                oneArgument = string.Empty;

                                // Increase 'reading head' -> i.
                                i++;
                            }
                        }
                    }
                    else
                    {
                        // Add current character to one argument string.
                        oneArgument += arguments[i];
                    }

                    // Check if current character is the last character
                    // in the arguments string.
                    if (i == arguments.Length - 1 - 1)
                    {
                        // Add one argument to list.
                        oArguments.Add(oneArgument);

                        // Break from the loop.
                        break;
                    }
                }// for.

                // Check that the arguments list contains only two items.
                // this list contains two items, comment and argument value.
                if (oArguments.Count != 2)
                {
                    throw new Exception("Found " + oArguments.Count + " arguments, expecting 2");
                }

                // Get argument values.
                m_values = GetArgumentValues(oArguments[0]);

                // Get argument GUI name.
                m_GUIName = oArguments[1];
            }
            catch (Exception exc)
            {
                throw new Exception("Failed to parse plus code rule. " + exc.Message);
            }
        }

        /// <summary>
        /// Gets argument values.
        /// </summary>
        /// <param name="argument">Argument which contains one or
        /// more values.</param>
        /// <returns>Values as a list.</returns>
        private List<string> GetArgumentValues(string argument)
        {
            try
            {
                // List for values.
                List<string> values = new List<string>();

                // Variable for one value.
                string oneValue = string.Empty;

                for (int i = 0; i < argument.Length; i++)
                {
                    // Check of current character is a semicolon.
                    if (argument[i].Equals(';'))
                    {
                        // Semicolon character found.
                        // Add one value to value list.
                        values.Add(oneValue);

                        // Clear variable for one value.
                        oneValue = string.Empty;
                        continue;
                    }
                    else
                    {
                        // Semicolon character not found,
                        // add current character to variable for one value.
                        oneValue += argument[i];

                        // Check if current character is the last character
                        // in the argument. Because the last character cant' be ';',
                        // add the current value to value list.
                        if (i == argument.Length - 1)
                        {
                            // Add one value to value list.
                            values.Add(oneValue);
                        }
                    }
                }

                return values;
            }
            catch (Exception exc)
            {
                throw new Exception("Failed to get argument values. " + exc.Message);
            }
        }

        /// <summary>
        /// Checks which special character the plus code rule will use in compares.
        /// </summary>
        /// <returns>If any, which special character the plus code rule will use in compares.</returns>
        private SpecialMatchingChars IsUsingSpecialChars()
        {
            try
            {
                // Check if plus code contains question mark.
                if (m_plusCode.Contains("?"))
                {
                    // Check if plus code contains asterisk.
                    if (m_plusCode.Contains("*"))
                    {
                        // Special characters used: '?' and '*'.
                        return SpecialMatchingChars.QuestionMarkAndAsterisk;
                    }
                    else
                    {
                        // Special character(s) used: '?'
                        return SpecialMatchingChars.QuestionMark;
                    }
                }
                else if (m_plusCode.Contains("*"))
                {
                    // Special character(s) used: '*'.
                    return SpecialMatchingChars.Asterisk;
                }

                // No special characters used.
                return SpecialMatchingChars.None;
            }
            catch (Exception exc)
            {
                throw new Exception("Failed to check if plus code rule is using special characters. " + exc.Message);
            }
        }

        /// <summary>
        /// Compares plus code rule to given plus code.
        /// Uses absolute compare.
        /// </summary>
        /// <param name="plusCode">Plus code.</param>
        /// <returns>True if matches, false if not.</returns>
        private bool RegularCompare(string plusCode)
        {
            try
            {
                // Check if session plus code and given plus code match.
                if (m_plusCode.Equals(plusCode))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception exc)
            {
                throw new Exception("Failed to execute regular compare. " + exc.Message);
            }
        }

        /// <summary>
        /// Compares plus code rule to given plus code.
        /// Uses special characters '*'.
        /// </summary>
        /// <param name="plusCode">Plus code.</param>
        /// <returns>True if matches, false if not.</returns>
        private bool AsteriskCompare(string plusCode)
        {
            try
            {
                // Variable for indexing given plus code.
                int plusLenCounter = plusCode.Length - 1;

                // Check if '*' character is in the beginning of the plus code.
                if (m_plusCode[0].Equals('*'))
                {
                    // Go through each character in the plus code (ignore the first one).
                    for (int i = m_plusCode.Length - 1; i > 0; i--)
                    {
                        // Check if the plus code characters don't match.
                        if (!m_plusCode[i].Equals(plusCode[plusLenCounter]))
                        {
                            return false;
                        }

                        // Decrease plusLenCounter.
                        plusLenCounter--;

                        // Check if plusLenCounter equals -1. If it equals -1 the given
                        // plus code has ended, and it matches only if the rule's characters did too.
                        if (plusLenCounter == -1)
                        {
                            return i == 1;
                        }
                    }// for.

                    // Match found.
                    return true;
                }
                // Check if '*' character is in the end of the plus code.
                else if (m_plusCode[m_plusCode.Length - 1].Equals('*'))
                {
                    // Go through the session plus code.
                    for (int i = 0; i < m_plusCode.Length - 1; i++)
                    {
                        // Check if the plus code characters don't match.
                        if (!m_plusCode[i].Equals(plusCode[i]))
                        {
                            return false;
                        }

                        // Check if the given plus code has ended. It matches only if
                        // the rule's characters before the '*' did too.
                        if (i == plusCode.Length - 1)
                        {
                            return i == m_plusCode.Length - 2;
                        }
                    }// for.
                    return true;
                }
                throw new Exception("Asterisk character is allowed only in the start" +
                        " of the value or in the end of the value. Not in the middle.");
            }
            catch (Exception exc)
            {
                throw new Exception("Failed to execute asterisk compare. " + exc.Message);
            }
        }

        /// <summary>
        /// Compares plus code rule to given plus code.
        /// Uses special characters '?'.
        /// </summary>
        /// <param name="plusCode">Plus code.</param>
        /// <returns>True if matches, false if not.</returns>
        private bool QuestionMarkCompare(string plusCode)
        {
            try
            {
                // Check that plus code lengths match.
                if (m_plusCode.Length != plusCode.Length)
                {
                    return false;
                }

                // Go through both plus codes.
                // Check if their other characters match, not the question mark character '?'.
                for (int i = 0; i < m_plusCode.Length; i++)
                {
                    // Check if the current character is not question mark.
                    if (!m_plusCode[i].Equals('?'))
                    {
                        // Check if the characters don't match.
                        if (!m_plusCode[i].Equals(plusCode[i]))
                        {
                            return false;
                        }
                    }
                }
                return true;
            }
            catch (Exception exc)
            {
                throw new Exception("Failed to execute question mark compare. " + exc.Message);
            }
        }

        /// <summary>
        /// compares plus code rule to given plus code.
        /// uses special characters '?' and '*'.
        /// </summary>
        /// <param name="plusCode">plus code.</param>
        /// <returns>true if matches, false if not.</returns>
        private bool HybridCompare(string plusCode)
        {
            try
            {
                // Variable for indexing given plus code.
                int plusLenCounter = plusCode.Length - 1;

                // Check if '*' character is in the beginning of the plus code.
                if (m_plusCode[0].Equals('*'))
                {
                    // Go through each character in the plus code.
                    for (int i = m_plusCode.Length - 1; i > 0; i--)
                    {
                        // Check if the current character is not a question mark.
                        if (!m_plusCode[i].Equals('?'))
                        {
                            // Check if the plus code characters don't match.
                            if (!m_plusCode[i].Equals(plusCode[plusLenCounter]))
                            {
                                return false;
                            }
                        }// !m_pluscode[i] = '?'

                        // Decrease plusLenCounter, a '?' stands for one character too.
                        plusLenCounter--;

                        // Check if plusLenCounter equals -1. If it equals -1 the given
                        // plus code has ended, and it matches only if the rule's characters did too.
                        if (plusLenCounter == -1)
                        {
                            return i == 1;
                        }
                    }// for.

                    // Match found.
                    return true;
                }// m_pluscode[0] = '*'.
                // Check if '*' character is in the end of the plus code.
                else if (m_plusCode[m_plusCode.Length - 1].Equals('*'))
                {
                    // Go through the session plus code.
                    for (int i = 0; i < m_plusCode.Length - 1; i++)
                    {
                        // Check if the current character is not question mark.
                        if (!m_plusCode[i].Equals('?'))
                        {
                            // Check if the plus code characters don't match.
                            if (!m_plusCode[i].Equals(plusCode[i]))
                            {
                                return false;
                            }
                        }// !m_plusCode[i] = '?'

                        // Check if the given plus code has ended. It matches only if
                        // the rule's characters before the '*' did too.
                        if (i == plusCode.Length - 1)
                        {
                            return i == m_plusCode.Length - 2;
                        }
                    }// for.

                    // Match found.
                    return true;
                }// m_pluscode[lenght - 1] = '*'.

                throw new Exception("Asterisk character is allowed only in the start" +
                        " of the value or in the end of the value. Not in the middle.");
            }
            catch (Exception exc)
            {
                throw new Exception("Failed to execute hybrid compare. " + exc.Message);
            }
        }

        /// <summary>
        /// Gets values as one string.
        /// </summary>
        /// <returns>Values separated by semicolons.</returns>
        private string GetValuesAsOneString()
        {
            try
            {
                // String which contains all values.
                string values = string.Empty;

                // Go through m_values.
                for (int i = 0; i < m_values.Count; i++)
                {
                    // Add value.
                    values += m_values[i];

                    // Check if the value was not the last value.
                    if (i < m_values.Count - 1)
                    {
                        // Not the last value, add semicolon.
                        values += ";";
                    }
                }
                return values;
            }
            catch (Exception exc)
            {
                throw new Exception("Failed to get values as one string. " + exc.Message);
            }
        }

        /// <summary>
        /// Sets values from one string.
        /// </summary>
        /// <param name="allValues">All vales in one string.</param>
        private void SetValues(string allValues)
        {
            try
            {
                // clear value list.
                m_values.Clear();

                // check if string doesen't contain semicolon.
                if (!allValues.Contains(";"))
                {
                    // add value to value list.
                    m_values.Add(allValues);  
                    
                    // value added, return.
                    return;
                }

                // Split string to an array.
                char[] delim = new char[] { ';' };
                string[] values = allValues.Split(delim);

                // Add each value to the value list.
                foreach (string value in values)
                {
                    m_values.Add(value);
                }
            }
            catch (Exception exc)
            {
                throw new Exception("Failed to parse values from one string. " + exc.Message);
            }
        }

        /// <summary>
        /// Gets whole plus code rule as one string.
        /// </summary>
        /// <returns>Whole plus code rule as one string.</returns>
        private string GetWholePlusCodeRule()
        {
            try
            {
                // String to return.
                string pluscodeRule = string.Empty;

                // Add plus code.
                pluscodeRule += m_plusCode + "=\"";

                // Go through values.
                for (int i = 0; i < m_values.Count; i++)
                {
                    // Add value to string.
                    pluscodeRule += m_values[i];

                    // Check if the value was not the last value.
                    if (i < m_values.Count - 1)
                    {
                        // Add semicolon.
                        pluscodeRule += ";";
                    }
                }

                // Add end of the argument values and the GUI name.
                pluscodeRule += "\"=\"" + m_GUIName + "\"";

                return pluscodeRule;
            }
            catch (Exception exc)
            {
                throw new Exception("Failed to build plus code rule. " + exc.Message);
            }
        }

        /// <summary>
        /// Checks if plus code rule match to given plus code.
        /// </summary>
        /// <param name="plusCode">Plus code.</param>
        /// <returns>True if matches, false if not.</returns>
        public bool IsMatch(string plusCode)
        {
            try
            {
                // Check if the plus code rule has special characters in it.
                switch (IsUsingSpecialChars())
                {
                    // Check if it has asterisk characters.
                    case SpecialMatchingChars.Asterisk:
                        return AsteriskCompare(plusCode);

                    // Check it has question mark characters.
                    case SpecialMatchingChars.QuestionMark:
                        return QuestionMarkCompare(plusCode);

                    // Check it has question mark and asterisk characters.
                    case SpecialMatchingChars.QuestionMarkAndAsterisk:
                        return HybridCompare(plusCode);

                    // Chack the it does not have any characters.
                    case SpecialMatchingChars.None:
                        return RegularCompare(plusCode);
                }
                throw new Exception("IsUsingSpecialChars returned unexpected value.");
            }
            catch (Exception exc)
            {
                throw new Exception("Failed to check if the plus code was match. " + exc.Message);
            }
        }

        /// <summary>
        /// Gets plus code rule as a single line.
        /// </summary>
        public string PlusCodeRuleLine
        {
            get
            {
                return GetWholePlusCodeRule();
            }
        }

        /// <summary>
        /// Gets or sets plus code.
        /// </summary>
        public string PlusCode
        {
            get
            {
                return m_plusCode;
            }
            set
            {
                m_plusCode = value;
            }
        }

        /// <summary>
        /// Gets or sets values.
        /// </summary>
        public List<string> Values
        {
            get
            {
                return m_values;
            }
            set
            {
                m_values = value;
            }
        }

        /// <summary>
        /// Gets or sets values as one string.
        /// </summary>
        public string ValuesAsOneString
        {
            get
            {
                return GetValuesAsOneString();
            }
            set
            {
                SetValues(value);
            }
        }

        /// <summary>
        /// Gets or sets GUI name.
        /// </summary>
        public string GUIName
        {
            get
            {
                return m_GUIName;
            }
            set
            {
                m_GUIName = value;
            }
        }
        
    }
}
