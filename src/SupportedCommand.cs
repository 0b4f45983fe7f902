/*
 * Holds the name of one command that scripts may use. InfoManager keeps these objects, and each
 * Command points at the one matching its name. Self returns this same instance.
 */
using System;

namespace TigerLoaderCoreUtils
{
    public class SupportedCommand
    {
        #region Properties

        public String SupportedCommandName
        {
            get
            {
                return m_name;
            }
            set
            {
                m_name = value;
            }
        }
        public SupportedCommand Self
        {
            get
            {
                return this;
            }
        }

        #endregion Properties

        #region Fields

        private String m_name = String.Empty;

        #endregion Fields

        #region Constructors

        public SupportedCommand(String name)
        {
            m_name = name;
        }
        #endregion
    }
}
