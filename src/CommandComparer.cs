/*
 * Orders SupportedCommand entries by name for List.Sort. The direction is fixed when the comparer
 * is created.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace TigerLoaderCoreUtils
{

    class CommandComparer : IComparer<SupportedCommand>
    {
        #region enums

        public enum Order
        {
            Ascending,
            Descending
        }

        #endregion

        #region fields

        private Order m_order;

        #endregion

        #region constructors

        public CommandComparer(Order order)
        {
            m_order = order;
        }

        #endregion

        #region methods

        public int Compare(SupportedCommand sc1, SupportedCommand sc2)
        {
            switch (m_order)
            {
                case Order.Ascending:
                    // String.CompareTo is culture-sensitive. Descending swaps the operands instead
                    // of negating the result, so "alpha" against "beta" is negative when ascending
                    // and positive when descending.
                    return sc1.SupportedCommandName.CompareTo(sc2.SupportedCommandName);

                case Order.Descending:
                    return sc2.SupportedCommandName.CompareTo(sc1.SupportedCommandName);

                default:
                    throw new Exception(m_order.ToString() + " is not supported.");
            }
        }

        #endregion
    }
}
