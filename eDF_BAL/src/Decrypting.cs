/*
 * Turns a DataSet into JSON text and turns incoming text back into objects. ConvertToJason writes
 * the first table's rows as an array of string-valued objects under one root key, and IsNull tests
 * for an empty result. DeserializeString(string) reads a JSON array of AEAL and copies each item
 * into an EAL, mapping the type enum member by member. The other readers take either plain text or
 * text tagged with "..rar", which marks base64 zip data that is unpacked first, and then run
 * DataContractSerializer on the result. The DeserializeObject overloads also expect the XML itself
 * to be base64-encoded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Text.RegularExpressions;
using Telerik.Windows.Zip;
using SL_EAL;

namespace eDF_BAL
{
    public static class Decrypting
    {
        /// <summary>
        /// Only Tables[0] is written, and every value becomes a JSON string, so numbers and
        /// booleans arrive quoted. A DataSet with no tables throws; a table with no rows gives an
        /// empty array. For example, one row with Name "a" and Qty 2 gives {"VALDAZA":
        /// [{"Name":"a","Qty":"2"}]}.
        /// </summary>
        public static string ConvertToJason(this DataSet Ds)
        {
            string jsonText = "VALDAZA";
            StringBuilder jsonString = new StringBuilder();
            jsonString.Append("{\"" + jsonText + "\": [");

            if (Ds.Tables[0].Rows.Count > 0)
            {
                for (int rowIndex = 0; rowIndex < Ds.Tables[0].Rows.Count; rowIndex++)
                {
                    if (rowIndex > 0)
                        jsonString.Append(",");
                    jsonString.Append("{");
                    DataRow row = Ds.Tables[0].Rows[rowIndex];

                    int colIndex = 0;
                    int colsLength = Ds.Tables[0].Columns.Count;
                    for (int i = 0; i < Ds.Tables[0].Columns.Count; i++)
                    {
                        DataColumn col = Ds.Tables[0].Columns[i];
                        // A DBNull value's ToString is the empty string, so null columns are
                        // written as "".
                        string sData = row[col.ColumnName].ToString();
                        if (col.DataType == typeof(DateTime))
                        {
                            // The date is read back from its own text through the ToDateTime
                            // extension, and any result not later than DateTime.MinValue is
                            // written as an empty string.
                            DateTime colValue = sData.ToDateTime();
                            sData = "";
                            if (colValue > DateTime.MinValue)
                            {
                                // Columns whose name contains "time" in any case get
                                // day-month-year with a 12-hour clock and an AM/PM marker taken
                                // from the current culture; all other date columns get
                                // year-month-day only.
                                if (col.ColumnName.ToString().ToLower().Contains("time"))
                                    sData = colValue.ToString("dd-MM-yyyy hh:mm:ss tt");
                                else
                                    sData = colValue.ToString("yyyy-MM-dd");
                            }
                        }

                        sData = sData.Replace("\\", "\\\\");
                        sData = sData.Replace("/", "\\/");
                        sData = sData.Replace("\"", "\\\"");
                        sData = Regex.Replace(sData, @"[\x00-\x1F]", m => "\\u" + ((int)m.Value[0]).ToString("x4"));
                        // colIndex counts the columns written so far, so a comma goes between
                        // fields but not after the last one.
                        colIndex++;
                        jsonString.Append("\"" + col.ColumnName + "\":\"" + sData + "\"");
                        if (colIndex != colsLength)
                            jsonString.Append(",");
                    }
                    jsonString.Append("}");
                }
            }
            jsonString.Append("]}");
            return jsonString.ToString();
        }

        /// <summary>
        /// Returns true for a null DataSet, one with no tables, or one whose first table has no
        /// rows; rows in later tables are not looked at.
        /// </summary>
        public static bool IsNull(this DataSet Ds)
        {
            if (Ds != null)
            {
                if (Ds.Tables.Count > 0)
                {
                    if (Ds.Tables[0].Rows.Count > 0)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        public static List<EAL> DeserializeString(string serialized)
        {
            try
            {
                // Input whose ToStringE result trims to empty gives an empty list instead of
                // reaching the serializer.
                if (serialized.ToStringE().Trim() == "")
                    return new List<EAL>();
                List<AEAL> obj = new List<AEAL>();
                // The serializer needs the List<AEAL> type, which the empty list supplies; the
                // list itself is then replaced by the result of ReadObject.
                DataContractJsonSerializer deserializer = new DataContractJsonSerializer(obj.GetType());
                MemoryStream stream = new MemoryStream(Encoding.UTF8.GetBytes(serialized));
                obj = deserializer.ReadObject(stream) as List<AEAL>;
                List<EAL> nEal = new List<EAL>();
                for (var i = 0; i < obj.Count; i++)
                {
                    EAL e = new EAL();
                    // ColumnData is copied exactly as the JSON serializer produced it; nothing
                    // here converts it toward the declared DataType.
                    e.ColumnData = obj[i].ColumnData;
                    e.ColumnName = obj[i].ColumnName;
                    // The switch maps members by name across the two enum types; a value outside
                    // the eight cases leaves e.DataType unassigned by this loop.
                    switch (obj[i].DataType)
                    {
                        case AEAL.EntityDataType.eString:
                            e.DataType = EntityDataType.eString;
                            break;
                        case AEAL.EntityDataType.eUnitDecimal:
                            e.DataType = EntityDataType.eUnitDecimal;
                            break;
                        case AEAL.EntityDataType.eInt:
                            e.DataType = EntityDataType.eInt;
                            break;
                        case AEAL.EntityDataType.eFloat:
                            e.DataType = EntityDataType.eFloat;
                            break;
                        case AEAL.EntityDataType.eDecimal:
                            e.DataType = EntityDataType.eDecimal;
                            break;
                        case AEAL.EntityDataType.eDateTimeWithTime:
                            e.DataType = EntityDataType.eDateTimeWithTime;
                            break;
                        case AEAL.EntityDataType.eDateTime:
                            e.DataType = EntityDataType.eDateTime;
                            break;
                        case AEAL.EntityDataType.eBool:
                            e.DataType = EntityDataType.eBool;
                            break;
                    }
                    // The key flags and conditions are copied unchanged; eBAL.SavePageData uses
                    // IsUniqueKey to pick the entry it checks.
                    e.UniqueKeyConditions = obj[i].UniqueKeyConditions;
                    e.IsPrimaryKey = obj[i].IsPrimaryKey;
                    e.IsUniqueKey = obj[i].IsUniqueKey;
                    nEal.Add(e);
                }
                return nEal;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// A null string returns null instead of throwing, and a null type throws
        /// ArgumentNullException. Text containing "..rar" is treated as tagged zip data, except
        /// when type is RPT, where the text goes to the XML reader as it is.
        /// </summary>
        public static object DeserializeString(Type type, string serialized)
        {
            try
            {
                if (type == null)
                    throw new ArgumentNullException("Type Not Specifed");
                if (serialized == null)
                    return null;
                string txt = serialized;
                if (txt.Contains("..rar") && type != typeof(RPT))
                {
                    // Every "..rar" occurrence is removed, not only a leading one, and the rest is
                    // trimmed; a remainder that is not valid base64 throws FormatException.
                    txt = txt.Replace("..rar", "").Trim();
                    MemoryStream compressedMemoryStream = new MemoryStream(Convert.FromBase64String(txt));
                    ZipInputStream decompressedStream = new ZipInputStream(compressedMemoryStream);
                    StreamReader returnStream = new StreamReader(decompressedStream, Encoding.UTF8);
                    decompressedStream.BaseStream.Position = 0;
                    txt = returnStream.ReadToEnd();
                    returnStream.Dispose();
                }
                // After any unzip step, the text must be DataContractSerializer XML for the given
                // type, read as UTF-8.
                DataContractSerializer deserializer = new DataContractSerializer(type);
                MemoryStream stream = new MemoryStream(Encoding.UTF8.GetBytes(txt));
                return deserializer.ReadObject(stream);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Unlike DeserializeString(Type, string), this has no RPT exception and base64-decodes
        /// once more after any unzip step. Plain input is therefore base64 of UTF-8 XML, while
        /// tagged input is "..rar" plus base64 zip data whose content is itself base64 XML.
        /// </summary>
        public static object DeserializeObject(Type type, string serialized)
        {
            try
            {
                if (type == null)
                    throw new ArgumentNullException("Type Not Specifed");
                if (serialized == null)
                    return null;
                string txt = serialized;
                if (txt.Contains("..rar"))
                {
                    txt = txt.Replace("..rar", "").Trim();
                    MemoryStream compressedMemoryStream = new MemoryStream(Convert.FromBase64String(txt));
                    ZipInputStream decompressedStream = new ZipInputStream(compressedMemoryStream);
                    StreamReader returnStream = new StreamReader(decompressedStream, Encoding.UTF8);
                    decompressedStream.BaseStream.Position = 0;
                    txt = returnStream.ReadToEnd();
                    returnStream.Dispose();
                }
                // This base64 step runs on both paths, so text that is not valid base64 at this
                // point throws FormatException.
                byte[] encodeAsBytes = Convert.FromBase64String(txt);
                string txt2 = Encoding.UTF8.GetString(encodeAsBytes, 0, encodeAsBytes.Length);
                DataContractSerializer deserializer = new DataContractSerializer(type);
                MemoryStream stream = new MemoryStream(Encoding.UTF8.GetBytes(txt2));
                return deserializer.ReadObject(stream);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Runs the same pipeline as DeserializeObject(Type, string) but takes no type; the
        /// serializer is built for the runtime type of serialized, which is string, so the decoded
        /// XML must be a data-contract string element.
        /// </summary>
        public static object DeserializeObject(string serialized)
        {
            try
            {
                if (serialized == null)
                    return null;
                string txt = serialized;
                if (txt.Contains("..rar"))
                {
                    txt = txt.Replace("..rar", "").Trim();
                    MemoryStream compressedMemoryStream = new MemoryStream(Convert.FromBase64String(txt));
                    ZipInputStream decompressedStream = new ZipInputStream(compressedMemoryStream);
                    StreamReader returnStream = new StreamReader(decompressedStream, Encoding.UTF8);
                    decompressedStream.BaseStream.Position = 0;
                    txt = returnStream.ReadToEnd();
                    returnStream.Dispose();
                }
                byte[] encodeAsBytes = Convert.FromBase64String(txt);
                string txt2 = Encoding.UTF8.GetString(encodeAsBytes, 0, encodeAsBytes.Length);
                DataContractSerializer deserializer = new DataContractSerializer(serialized.GetType());
                MemoryStream stream = new MemoryStream(Encoding.UTF8.GetBytes(txt2));
                return deserializer.ReadObject(stream);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
