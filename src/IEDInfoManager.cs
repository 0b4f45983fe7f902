/*
 * Collects IEDInfo records, using their Info, Category, DataPoint, Name and Value properties, and
 * stores them in two file forms. SaveIEDInfosToFile and ParseIEDInfosFromFile write and read a
 * flat format with one record per line, made of four semicolon-separated pieces. SaveIEDInfo
 * writes a readable report that groups name and value pairs under headers for general info, LHMI,
 * CPU and slots 0 to 4, fetching each group through GetIEDInfos. For slot 0, one of two identifier
 * categories is chosen by checking the value of one data point.
 */
using System;
using System.Text;
using System.IO;
using System.ComponentModel;

namespace TigerLoaderCoreUtils
{
    public class IEDInfoManager
    {
        #region Constants
        private const String m_pieceSeparator = ";";
        /// <summary>
        /// A line must split into exactly this many pieces. Values are not escaped, so a value
        /// containing a semicolon produces a line that ParseIEDInfo later rejects.
        /// </summary>
        private const Int32 m_numberOfPieces = 4;
        #endregion

        #region Fields
        private BindingList<IEDInfo> m_IEDInfos = new BindingList<IEDInfo>();
        #endregion

        #region Constructors
        public IEDInfoManager()
        {
        }
        #endregion

        #region Private methods

        private IEDInfo ParseIEDInfo(String iedInfoLine)
        {
            try
            {
                // Splitting keeps empty pieces, so "a;;c;d" still gives four pieces with an empty
                // second one, while "a;b;c" gives three and throws.
                String[] pieces = iedInfoLine.Split(m_pieceSeparator.ToCharArray());

                if (pieces.Length != m_numberOfPieces)
                {
                    throw new Exception("Pieces count mismatch. Expecting " + m_numberOfPieces.ToString() + " pieces but found " + pieces.Length.ToString() + " pieces.");
                }

                // Pieces go to the constructor in file order. SaveIEDInfosToFile writes them as
                // Info, Category, DataPoint and Value.
                return new IEDInfo(pieces[0], pieces[1], pieces[2], pieces[3]);
            }
            catch (Exception e)
            {
                throw new Exception("Failed to parse IED info. " + e.Message);
            }
        }

        private void AddInfosToContent(InfoCategory category, ref StringBuilder sb)
        {
            try
            {
                BindingList<IEDInfo> iedInfos = GetIEDInfos(category);

                foreach (IEDInfo iedInfo in iedInfos)
                {
                    // Each record becomes a "Name: Value" line, and a category with no records
                    // adds nothing.
                    sb.AppendLine(iedInfo.Name + ": " + iedInfo.Value);
                }
            }
            catch (Exception e)
            {
                throw new Exception("Failed to add infos to content. " + e.Message);
            }
        }

        private BindingList<IEDInfo> GetSlot0Infos()
        {
            // GetIEDInfo throws when no record has this data point, so the slot 0 group fails
            // unless the point was recorded. The comparison is exact and case-sensitive: any other
            // text, including an empty value, selects the XGGIO130 set.
            try
            {
                // Try first to check if data point LD0/XGGIO130$EX$EEName$eArtNum
                // exists in identifiers. 
                IEDInfo info = GetIEDInfo("LD0/XGGIO130$EX$EEName$eArtNum");

                // If XGGIO130 matching info has a value,
                // use the XGGIO130 identifiers for slot 0
                if (!info.Value.Equals("No such variable."))
                {
                    return GetIEDInfos(InfoCategory.Slot0XGGIO130Identifier);
                }

                // Otherwise use the XAGGIO130 identifiers
                return GetIEDInfos(InfoCategory.Slot0XAGGIO130Identifier);
            }
            catch (Exception e)
            {
                throw new Exception("Failed to get slot 0 IED infos. " + e.Message);
            }
        }
        #endregion

        public void AddIEDInfo(IEDInfo iedInfo)
        {
            try
            {
                // Duplicates are allowed; GetIEDInfo then returns the earliest record with a given
                // data point.
                m_IEDInfos.Add(iedInfo);
            }
            catch (Exception e)
            {
                throw new Exception("Failed to add IED info. " + e.Message);
            }
        }

        /// <summary>
        /// A linear search comparing DataPoint ordinally, in which the first match wins and no
        /// match throws.
        /// </summary>
        public IEDInfo GetIEDInfo(String dataPoint)
        {
            try
            {
                foreach (IEDInfo iedInfo in m_IEDInfos)
                {
                    if (iedInfo.DataPoint.Equals(dataPoint))
                    {
                        return iedInfo;
                    }
                }

                // No return, not found
                throw new Exception("Failed to find matching IED info for data point " + dataPoint + " .");
            }
            catch (Exception e)
            {
                throw new Exception("Failed to get IED info. " + e.Message);
            }
        }

        public BindingList<IEDInfo> GetIEDInfos(InfoCategory category)
        {
            try
            {
                BindingList<IEDInfo> infoList = new BindingList<IEDInfo>();

                switch (category)
                {
                    case InfoCategory.Undefined:
                        throw new Exception("Category undefined.");

                    case InfoCategory.All:
                        // Returns the live list itself, so changes made through it alter the
                        // manager's records. Every other category gets a new filtered list in
                        // insertion order, and Undefined throws.
                        return m_IEDInfos;
                    
                    default:
                        // Need special handling for slot 0
                        if (category == InfoCategory.Slot0Identifier)
                        {
                            // No record's category is compared with Slot0Identifier; the request
                            // is redirected to one of the two slot 0 identifier categories.
                            return GetSlot0Infos();
                        }

                        // All other
                        foreach (IEDInfo iedInfo in m_IEDInfos)
                        {
                            if (iedInfo.Category == category)
                            {
                                infoList.Add(iedInfo);
                            }
                        }

                        return infoList;
                }
            }
            catch (Exception e)
            {
                throw new Exception("Failed to get " + category.ToString() + " IED infos. " + e.Message);
            }
        }

        public void SaveIEDInfosToFile(String filePath)
        {
            try
            {
                // The StreamWriter constructor replaces any existing file, and enum values are
                // written by name through ToString.
                using TextWriter twr = new StreamWriter(filePath);

                foreach (IEDInfo iedInfo in m_IEDInfos)
                {
                    StringBuilder sb = new StringBuilder();
                    
                    sb.Append(iedInfo.Info.ToString());
                    sb.Append(m_pieceSeparator);
                    sb.Append(iedInfo.Category.ToString());
                    sb.Append(m_pieceSeparator);
                    sb.Append(iedInfo.DataPoint);
                    sb.Append(m_pieceSeparator);
                    sb.Append(iedInfo.Value);

                    twr.WriteLine(sb.ToString());
                }

                twr.Close();
            }
            catch (Exception e)
            {
                throw new Exception("Failed to save IED infos to file. " + e.Message);
            }
        }

        public void ParseIEDInfosFromFile(String filePath)
        {
            try
            {
                // Cleared first, so a failing line leaves only the records read before it, and a
                // missing file leaves the list empty.
                m_IEDInfos.Clear();

                using FileStream fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read);
                using StreamReader streamReader = new StreamReader(fileStream);

                while (!streamReader.EndOfStream)
                {
                    String line = streamReader.ReadLine();

                    // Add line if row length is not zero
                    if (line.Length != 0)
                    {
                        // Only empty lines are skipped; a line of spaces reaches ParseIEDInfo and
                        // fails the piece count.
                        IEDInfo iedInfo = ParseIEDInfo(line);

                        m_IEDInfos.Add(iedInfo);
                    }
                }

                // Close fileStream and streamReader
                streamReader.Close();
                fileStream.Close();
            }
            catch (Exception e)
            {
                throw new Exception("Failed to parse IED infos. " + e.Message);
            }
        }

        public void SaveIEDInfo(String filePath)
        {
            try
            {
                if (File.Exists(filePath))
                {
                    File.Delete(filePath);
                }

                using TextWriter twr = new StreamWriter(filePath);

                StringBuilder sb = new StringBuilder();

                // Local time at the moment of saving, written with a 24-hour clock.
                sb.AppendLine("Info created: " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                sb.AppendLine("");
                sb.AppendLine("");

                // General info
                sb.AppendLine("[GENERAL INFO]");
                sb.AppendLine("");
                AddInfosToContent(InfoCategory.GeneralInfo, ref sb);
                sb.AppendLine("");

                // LHMI identifiers
                sb.AppendLine("[LHMI IDENTIFIERS]");
                sb.AppendLine("");
                AddInfosToContent(InfoCategory.LHMIIdentifier, ref sb);
                sb.AppendLine("");

                // CPU identifiers
                sb.AppendLine("[CPU IDENTIFIERS]");
                sb.AppendLine("");
                AddInfosToContent(InfoCategory.CPUIdentifier, ref sb);
                sb.AppendLine("");

                // Slot 0 identifiers
                sb.AppendLine("[SLOT0 IDENTIFIERS]");
                sb.AppendLine("");
                // Goes through GetSlot0Infos, so a missing XGGIO130 data point throws here and
                // aborts the whole report.
                AddInfosToContent(InfoCategory.Slot0Identifier, ref sb);
                sb.AppendLine("");

                // Slot 1 identifiers
                sb.AppendLine("[SLOT1 IDENTIFIERS]");
                sb.AppendLine("");
                AddInfosToContent(InfoCategory.Slot1Identifier, ref sb);
                sb.AppendLine("");

                // Slot 2 identifiers
                sb.AppendLine("[SLOT2 IDENTIFIERS]");
                sb.AppendLine("");
                AddInfosToContent(InfoCategory.Slot2Identifier, ref sb);
                sb.AppendLine("");

                // Slot 3 identifiers
                sb.AppendLine("[SLOT3 IDENTIFIERS]");
                sb.AppendLine("");
                AddInfosToContent(InfoCategory.Slot3Identifier, ref sb);
                sb.AppendLine("");

                // Slot 4 identifiers
                sb.AppendLine("[SLOT4 IDENTIFIERS]");
                sb.AppendLine("");
                AddInfosToContent(InfoCategory.Slot4Identifier, ref sb);
                sb.AppendLine("");

                // Write to file
                twr.Write(sb.ToString());
                twr.Close();
            }
            catch (Exception e)
            {
                throw new Exception("Failed to save IED info to file " + filePath + " . " + e.Message);
            }
        }
    }
}
