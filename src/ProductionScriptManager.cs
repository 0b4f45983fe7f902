using System.Collections.Generic;
using System.ComponentModel;

namespace TigerLoaderCoreUtils
{
    /// <summary>
    /// Production script manager class.
    /// This class reads loader script file and separates and parses the lines.
    /// </summary>
    public class ProductionScriptManager
    {
        /// <summary>
        /// Binding enumerable list of production script lines.
        /// </summary>
        private BindingList<ProductionScript> m_productionScriptLines = new BindingList<ProductionScript>();

        /// <summary>
        /// Creates new instance of the ProductionScriptManager class.
        /// Parses loader script lines and creates new production script line objects.
        /// </summary>
        /// <param name="scriptLines">Loader script lines as string.</param>
        public ProductionScriptManager(List<string> scriptLines)
        {
            // go through each line.
            foreach (string scriptLine in scriptLines)
            {
                m_productionScriptLines.Add(new ProductionScript(scriptLine));
            }
        }

        public BindingList<ProductionScript> ProductionScriptLines
        {
            get
            {
                return m_productionScriptLines;
            }
        }
    }
}
