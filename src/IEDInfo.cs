/*
 * Holds one item of IED identification data: which item it is, the category it belongs to, the
 * data point it is read from and its text value. Items are built either from enum values or from
 * strings. Strings are turned into enum values by exact, case-sensitive matching against the enum
 * member names, so an unknown name makes construction throw. The display text exposed by Name is
 * not stored but worked out from the info enum on each read. Only Value can change after
 * construction, and failures are rethrown with a short prefix added to the inner message.
 */
using System;

namespace TigerLoaderCoreUtils
{
    /// <summary>
    /// IED info.
    /// This class has the IED information that is related to specific module.
    /// </summary>
    public class IEDInfo
    {
        /// <summary>
        /// Selects the display text that GetName returns and is exposed unchanged through Info.
        /// </summary>
        private InfoName m_info;
        private InfoCategory m_category;
        /// <summary>
        /// Set only by the constructors and read-only afterwards through DataPoint; a null passed
        /// to a constructor replaces the empty default.
        /// </summary>
        private string m_dataPoint = string.Empty;
        /// <summary>
        /// Stays empty when the three-argument constructor is used, until a caller assigns Value.
        /// </summary>
        private string m_value = string.Empty;

        /// <summary>
        /// Leaves the value empty, for items whose value is filled in later through the Value
        /// setter.
        /// </summary>
        public IEDInfo(InfoName info, InfoCategory category, string dataPoint)
        {
            m_info = info;
            m_category = category;
            m_dataPoint = dataPoint;
        }

        public IEDInfo(InfoName info, InfoCategory category, string dataPoint, string value)
        {
            m_info = info;
            m_category = category;
            m_dataPoint = dataPoint;
            m_value = value;
        }

        /// <summary>
        /// Both name strings must equal an enum member name exactly, so "SwRevision" parses to
        /// InfoName.SwRevision while the display text "SW revision" from Name throws; the exception
        /// is not caught here, so construction fails.
        /// </summary>
        public IEDInfo(string info, string category, string dataPoint, string value)
        {
            m_info = GetInfo(info);
            m_category = GetCategory(category);
            m_dataPoint = dataPoint;
            m_value = value;
        }

        /// <summary>
        /// Gets IED info name.
        /// </summary>
        /// <returns>IED info name.</returns>
        private string GetName()
        {
            // The Name getter calls this method on each read, so an info value with no case below
            // makes reading Name throw.
            try
            {
                // Maps each info value to a human-readable label, which in several cases differs
                // from the enum member name by spacing or casing (IEDName gives "IED name").
                switch (m_info)
                {
                    case InfoName.Undefined:
                        return "Undefined";
                    case InfoName.Vendor:
                        return "Vendor";
                    case InfoName.Model:
                        return "Model";
                    case InfoName.IEDName:
                        return "IED name";
                    case InfoName.OrderNumber:
                        return "Order number";
                    case InfoName.ConfigurationName:
                        return "Configuration name";
                    case InfoName.ProductionDate:
                        return "Production date";
                    case InfoName.SwRevision:
                        return "SW revision";
                    case InfoName.SwNumber:
                        return "SW number";
                    case InfoName.SwDate:
                        return "SW date";
                    case InfoName.ModuleBOM:
                        return "Module BOM";
                    case InfoName.InterfaceID:
                        return "Interface ID";
                    case InfoName.HwRevision:
                        return "HW revision";
                    case InfoName.SerialNumber:
                        return "Serial number";
                    case InfoName.ManufacturingDate:
                        return "Manufacturing date";
                    case InfoName.TestStationID:
                        return "Test station ID";
                    case InfoName.TesterID:
                        return "Tester ID";
                    case InfoName.TestDate:
                        return "Test date";
                    case InfoName.MAC1:
                        return "MAC1";
                    case InfoName.MAC2:
                        return "MAC2";
                    // Reached for any InfoName value not listed above; the message contains the
                    // enum value's name.
                    default:
                        throw new Exception(m_info + " is not supported.");
                }
            }
            catch (Exception exc)
            {
                // Prefixes the inner message, so an unlisted value yields "Failed to get name. X
                // is not supported."
                throw new Exception("Failed to get name. " + exc.Message);
            }
        }

        /// <summary>
        /// Parses IED info info from given string.
        /// </summary>
        /// <param name="info">String containing IED info info.</param>
        /// <returns>IED info info.</returns>
        private InfoName GetInfo(string info)
        {
            // Each test compares against the member's ToString() with ordinal, case-sensitive
            // equality, so "vendor" or "Vendor " with a trailing space does not match Vendor; a
            // null string raises a NullReferenceException inside this try and is rethrown wrapped.
            try
            {
                // Check if info is undefined.
                if (info.Equals(InfoName.Undefined.ToString()))
                {
                    return InfoName.Undefined;
                }

                // Check if info is Vendor.
                if (info.Equals(InfoName.Vendor.ToString()))
                {
                    return InfoName.Vendor;
                }

                // Check if info is Model.
                if (info.Equals(InfoName.Model.ToString()))
                {
                    return InfoName.Model;
                }

                // Check if info is IED name.
                if (info.Equals(InfoName.IEDName.ToString()))
                {
                    return InfoName.IEDName;
                }

                // Check if info is Order number.
                if (info.Equals(InfoName.OrderNumber.ToString()))
                {
                    return InfoName.OrderNumber;
                }

                // Check if info is Configuration name.
                if (info.Equals(InfoName.ConfigurationName.ToString()))
                {
                    return InfoName.ConfigurationName;
                }

                // Check if info is Production date.
                if (info.Equals(InfoName.ProductionDate.ToString()))
                {
                    return InfoName.ProductionDate;
                }

                // Check if info is SW revision.
                if (info.Equals(InfoName.SwRevision.ToString()))
                {
                    return InfoName.SwRevision;
                }

                // Check if info is SW number.
                if (info.Equals(InfoName.SwNumber.ToString()))
                {
                    return InfoName.SwNumber;
                }

                // Check if info is SW date.
                if (info.Equals(InfoName.SwDate.ToString()))
                {
                    return InfoName.SwDate;
                }

                // Check if info is module BOM.
                if (info.Equals(InfoName.ModuleBOM.ToString()))
                {
                    return InfoName.ModuleBOM;
                }

                // Check if info is Interface ID.
                if (info.Equals(InfoName.InterfaceID.ToString()))
                {
                    return InfoName.InterfaceID;
                }

                // Check if info is HW revision.
                if (info.Equals(InfoName.HwRevision.ToString()))
                {
                    return InfoName.HwRevision;
                }

                // Check if info is serial number.
                if (info.Equals(InfoName.SerialNumber.ToString()))
                {
                    return InfoName.SerialNumber;
                }

                // Check if info is manufacturing date.
                if (info.Equals(InfoName.ManufacturingDate.ToString()))
                {
                    return InfoName.ManufacturingDate;
                }

                // Check if info is Test station ID.
                if (info.Equals(InfoName.TestStationID.ToString()))
                {
                    return InfoName.TestStationID;
                }

                // Check if info is tester ID.
                if (info.Equals(InfoName.TesterID.ToString()))
                {
                    return InfoName.TesterID;
                }

                // Check if info is test date.
                if (info.Equals(InfoName.TestDate.ToString()))
                {
                    return InfoName.TestDate;
                }

                // Check if info is MAC1.
                if (info.Equals(InfoName.MAC1.ToString()))
                {
                    return InfoName.MAC1;
                }

                // Check if info is MAC2.
                if (info.Equals(InfoName.MAC2.ToString()))
                {
                    return InfoName.MAC2;
                }
                // Reached only when no tested name matched; the input string is placed in the
                // message.
                throw new Exception(info + " not supported.");
            }
            catch (Exception exc)
            {
                // Wrapping gives messages such as "Failed to get info. Foo not supported." for an
                // input of "Foo".
                throw new Exception("Failed to get info. " + exc.Message);
            }
        }

        /// <summary>
        /// Gets IED info category.
        /// </summary>
        /// <param name="category">Category as string.</param>
        /// <returns>IED info category.</returns>
        private InfoCategory GetCategory(string category)
        {
            // Works like GetInfo: the string must equal one of the category member names tested
            // below, checked in order, case-sensitively.
            try
            {
                // Undefined and All are accepted as categories from text just like the slot and
                // module categories that follow.
                if (category.Equals(InfoCategory.Undefined.ToString()))
                {
                    return InfoCategory.Undefined;
                }
                if (category.Equals(InfoCategory.All.ToString()))
                {
                    return InfoCategory.All;
                }
                if (category.Equals(InfoCategory.GeneralInfo.ToString()))
                {
                    return InfoCategory.GeneralInfo;
                }
                if (category.Equals(InfoCategory.CPUIdentifier.ToString()))
                {
                    return InfoCategory.CPUIdentifier;
                }
                if (category.Equals(InfoCategory.LHMIIdentifier.ToString()))
                {
                    return InfoCategory.LHMIIdentifier;
                }
                if (category.Equals(InfoCategory.Slot0Identifier.ToString()))
                {
                    return InfoCategory.Slot0Identifier;
                }
                if (category.Equals(InfoCategory.Slot0XGGIO130Identifier.ToString()))
                {
                    return InfoCategory.Slot0XGGIO130Identifier;
                }
                if (category.Equals(InfoCategory.Slot0XAGGIO130Identifier.ToString()))
                {
                    return InfoCategory.Slot0XAGGIO130Identifier;
                }
                if (category.Equals(InfoCategory.Slot1Identifier.ToString()))
                {
                    return InfoCategory.Slot1Identifier;
                }
                if (category.Equals(InfoCategory.Slot2Identifier.ToString()))
                {
                    return InfoCategory.Slot2Identifier;
                }
                if (category.Equals(InfoCategory.Slot3Identifier.ToString()))
                {
                    return InfoCategory.Slot3Identifier;
                }
                if (category.Equals(InfoCategory.Slot4Identifier.ToString()))
                {
                    return InfoCategory.Slot4Identifier;
                }
                // Any other text, including empty text, ends here and surfaces as "Failed to get
                // category. X category not supported."
                throw new Exception(category + " category not supported.");
            }
            catch (Exception exc)
            {
                throw new Exception("Failed to get category. " + exc.Message);
            }
        }

       
        /// <summary>
        /// Gets IED info info.
        /// </summary>
        public InfoName Info
        {
            // Returns the enum parsed or given at construction; use Name for the display label.
            get
            {
                return m_info;
            }
        }

        /// <summary>
        /// Gets IED info category.
        /// </summary>
        public InfoCategory Category
        {
            get
            {
                return m_category;
            }
        }

        /// <summary>
        /// Gets IED info name.
        /// </summary>
        public string Name
        {
            // No caching: the label is recomputed through GetName on each read, so this getter can
            // throw.
            get
            {
                return GetName();
            }
        }

        /// <summary>
        /// Gets verbal data point.
        /// </summary>
        public string DataPoint
        {
            // Returns the data point exactly as passed to the constructor, with no validation or
            // parsing.
            get
            {
                return m_dataPoint;
            }
        }

        /// <summary>
        /// Gets or sets value.
        /// </summary>
        public string Value
        {
            get
            {
                return m_value;
            }
            // The only mutator in the class; any string, including null, is stored as given.
            set
            {
                m_value = value;
            }
        }
    }
}
