using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace TigerLoaderCoreUtils
{
    /// <summary>
    /// Plus code rule manager class.
    /// This class parses plus code rules and gets the values related to the plus code and plus code rules.
    /// </summary>
    public static class PlusCodeRuleManager
    {
        /// <summary>
        /// List containing plus code rules and supported versions.
        /// </summary>
        private static BindingList<PlusCodeRule> m_plusCodeRules;

        /// <summary>
        /// Static constructor.
        /// Initializes the plus code rule list.
        /// </summary>
        static PlusCodeRuleManager()
        {
            m_plusCodeRules = new BindingList<PlusCodeRule>();
        }

        /// <summary>
        /// Parses and creates plus code rules.
        /// </summary>
        /// <param name="plusCodeRules">List containing plus code rules as a strings.</param>
        public static void ParsePlusCodeRules(List<string> plusCodeRules)
        {
            try
            {
                foreach (string plusCodeRule in plusCodeRules)
                {
                    m_plusCodeRules.Add(new PlusCodeRule(plusCodeRule));
                }
            }
            catch (Exception exc)
            {
                throw new Exception("Failed to parse plus code rules. " + exc.Message);
            }
        }

        /// <summary>
        /// Gets plus code rule values.
        /// </summary>
        /// <param name="plusCode">Plus code.</param>
        /// <returns>Plus code rule values.</returns>
        public static List<string> GetPlusCodeRuleValues(string plusCode)
        {
            try
            {
                // Go through the plus code rules and check if any of them match to the plus code.
                foreach (PlusCodeRule plusCodeRule in m_plusCodeRules)
                {
                    // check if the plus code rule match.
                    if (plusCodeRule.IsMatch(plusCode))
                    {
                        // plus code rule match found, return rule values.
                        return plusCodeRule.Values;
                    }
                }

                // plus code was not found.
                return new List<string>();
            }
            catch (Exception exc)
            {
                throw new Exception("Failed to get plus code rule values for plus code " + plusCode + ". " + exc.Message);
            }
        }
        public static PlusCodeRule GetPlusCoreRule(string plusCode)
        {
            try
            {
                // Go through the plus code rules and check if any of them match to the plus code.
                foreach (PlusCodeRule plusCodeRule in m_plusCodeRules)
                {
                    // check if the plus code rule match.
                    if (plusCodeRule.PlusCode.Equals(plusCode))
                    {
                        // plus code rule match found, return rule.
                        return plusCodeRule;
                    }
                }
                throw new Exception("There is no plus code rule for plus code " + plusCode + " .");
            }
            catch (Exception exc)
            {
                throw new Exception("Failed to get plus code. " + exc.Message);
            }
        }

        /// <summary>
        /// Gets or sets plus code rules.
        /// </summary>
        public static BindingList<PlusCodeRule> PlusCodeRules
        {
            get
            {
                return m_plusCodeRules;
            }
            set
            {
                m_plusCodeRules = value;
            }
        }

        public static void Reset()
        {
            try
            {
                // clear plus code rules.
                m_plusCodeRules.Clear();
            }
            catch (Exception exc)
            {
                throw new Exception("Failed to reset PlusCodeRuleManager. " + exc.Message);
            }
        }
    }
}
