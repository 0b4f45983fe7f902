/*
 * Wraps one script line as an object. ScriptLine holds the text unchanged; the constructor sets it
 * and the setter can replace it.
 */
using System;

namespace TigerLoaderCoreUtils
{
    public class ProductionScript
    {
        #region Properties

        public String ScriptLine
        {
            get
            {
                return m_scriptLine;
            }
            set
            {
                m_scriptLine = value;
            }
        }
        #endregion Properties

        #region Fields

        private String m_scriptLine = String.Empty;

        #endregion Fields

        #region Constructors

        public ProductionScript(String scriptLine)
        {
            m_scriptLine = scriptLine;
        }
        #endregion
    }
}
