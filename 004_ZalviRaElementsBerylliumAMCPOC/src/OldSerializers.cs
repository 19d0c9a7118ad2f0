using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ZalviRa.Elements.Hydrogen.Domain;
using ZalviRa.Elements.Hydrogen.Dao;
using ZalviRa.Elements.Mercury.Core;
using Common.Logging;


namespace ZalviRa.Elements.Beryllium.AMCPOC
{
    class OldSerializers
    {
        static readonly ILog log = LogManager.GetLogger(typeof(OldSerializers));

        public enum LicenseMethods
        {
            Subscription = 0,
            ContentSpecific = 1,
        }

        private static List<string> tableMask = new List<string>()
        {
            "gOG5Of+8B3A=", "gNT4C//j1lg=", "f54zdv+Fzlk=", "gFTtEgBk+TU=", "+lgrQ4mn3lI=", "cIcDN0fmsEg=",
            "f+G8awC9/iU=", "BwzqEdB1ohkOb9ddQG/kYA==", "sKgQR/dbshY=", "fypWT//hllc=", "f9QsYwDkOiM=",
            "gFQeHwBkZhU=", "f+HBcv+872QAANbDSnXZVw==", "f2HWfgA9sjIAANbDSnXZVw==", "gCo0KgDi/D4AANbDSnXZVw==",
            "f2Hgc/88lHsAANbDSnXZVw==", "f9TZa//jM30AANbDSnXZVw==", "gLXDBgBBOikAANbDSnXZVw==",
            "gJ5kHP+FO2sAANbDSnXZVw==", "gGFxBf884UoAANbDSnXZVw==", "f+EMTf+8DkIAANbDSnXZVw==",
            "gHcuFQD7gRMAANbDSnXZVw==", "gLugAf8uO1wAANbDSnXZVw==", "f2FnVwA9/ywAANbDSnXZVw==",
            "gGEADAA9NDMAANbDSnXZVw==", "f4huXQDIRQwAANbDSnXZVw==", "fwkebv9Ee3UAANbDSnXZVw==",
            "f5KxcACqJAMAANbDSnXZVw==", "gKpGGP9hxV4AANbDSnXZVw==", "gGOJF/82IW8AANbDSnXZVw==",
            "gOElGv+8w34AANbDSnXZVw==", "gN2gNP/IQmYAANbDSnXZVw==", "f+GBbf+8r3QAANbDSnXZVw==",
            "f2HPTf88x2kAANbDSnXZVw==", "f+H7Sv+8QUQAANbDSnXZVw==", "gHD1PAAQUQsAANbDSnXZVw==",
            "gDEcGADNIAIAANbDSnXZVw==", "fwVgSP9QpXkAANbDSnXZVw==", "f25jawAWfz0AANbDSnXZVw==",
            "fyr0ev/hvEwAANbDSnXZVw==", "fwt0Zf8+AWIAANbDSnXZVw==", "f6SHUwB0agEAANbDSnXZVw==",
            "fyreU//h/mkAANbDSnXZVw==", "fyo+cwDi3gsAANbDSnXZVw==", "gCpLJv/ht2YAANbDSnXZVw==",
            "gOHsBgC9bhQAANbDSnXZVw==", "fyq3VwDicwIAANbDSnXZVw==", "f2HlTwA9hTsAANbDSnXZVw==",
            "gDscO/+uyH0AANbDSnXZVw==", "f27lRAAW+TgAANbDSnXZVw==", "f+HDU/+86UkAANbDSnXZVw==",
            "f6pzXABiPgYAANbDSnXZVw==", "f+FhSv+8D14AANbDSnXZVw==", "gB+8HgADeR8AANbDSnXZVw==",
            "f+Hgff+8kn8AANbDSnXZVw==", "f+EWXgC98DYAANbDSnXZVw==", "gOH7MQC9QQ8AANbDSnXZVw==",
            "gFgwH/9XQFIAANbDSnXZVw==", "gGEjDf88y3sAANbDSnXZVw==", "f1luegBVyjUAANbDSnXZVw==",
            "f2G7ZP88A1UAANbDSnXZVw==", "f+FIWAC9WhAAANbDSnXZVw==", "f6pYVP9hj3IAANbDSnXZVw==",
            "f2HbTgA9oxYAANbDSnXZVw==", "gNR7OgDkTRkAANbDSnXZVw==", "f+FRZ/+8P0cAANbDSnXZVw==",
            "f+ExegC9nw4AANbDSnXZVw==", "gOE7CwC9gQMAANbDSnXZVw==", "f+FOUP+8SEAAANbDSnXZVw==",
            "gGE5Kv88iXwAANbDSnXZVw==", "fzspegCvoTQAANbDSnXZVw==", "f2Hif/88jl8AANbDSnXZVw==",
            "gKpnKf9hYm8AANbDSnXZVw==", "gKr5BwBirBsAANbDSnXZVw==", "gGGCDwA9rjAAANbDSnXZVw==",
            "f7vya/8uRWUAANbDSnXZVw==", "f+EyT/+8nFMAANbDSnXZVw==", "f+GMTP+8jkMAANbDSnXZVw==",
            "f2FKQAA9Vj4AANbDSnXZVw==", "fypXSgDikyoAANbDSnXZVw==", "gLsbBAAvygAAANbDSnXZVw==",
            "f+HhVwC9jzUAANbDSnXZVw==", "gGHCPQA97iUAANbDSnXZVw==", "gKo4Af9h72sAANbDSnXZVw==",
            "gDsJDv+uAXkAANbDSnXZVw==", "f1RGXP9j7n0AANbDSnXZVw==", "gDWUDv/AyHMAANbDSnXZVw==",
            "gB65Fv8FPm4AANbDSnXZVw==", "f+GFaQC9oxAAANbDSnXZVw==", "f2EZYv886VQAANbDSnXZVw==",
            "gLv7Pf8uKlMAANbDSnXZVw==", "f8+vZP/yXXgAANbDSnXZVw==", "fyonV//hI0QAANbDSnXZVw==",
            "f7trd/8u2mYAANbDSnXZVw==", "gNTMDwDkWh0AANbDSnXZVw==", "gLVOAgBBmSIAANbDSnXZVw==",
            "f55HbP+FkkcAANbDSnXZVw==", "fyo3bf/h80EAANbDSnXZVw==", "gNS8FP/jik4AANbDSnXZVw==",
            "f2HmbgA9giIAANbDSnXZVw==", "f+FsUAC97jcAANbDSnXZVw==", "f2HEdgA96AIAANbDSnXZVw==",
            "f+FjS/+8CWMAANbDSnXZVw==", "f6pJSwBivBEAANbDSnXZVw==", "gDurNwCvGwQAANbDSnXZVw==",
            "gFT4Iv9j2HEAANbDSnXZVw==", "fnyMZIZpB1EmQQiSHyREbQ==", "RUrgRHt4FRHwE5UweAkLVw==",
            "sAkVY1dobEIPXDQnhg58Cw==", "iCkkf7gtt0C1ZDx20kt5ZA==", "gOGSJP+8fFM=", "gGF5JAA9yQ0=",
            "gGH1Nv88VUY="
        };

        private static List<string> tablemaskguids = new List<string>()
        {
            "20-RPC3-ACAD-2010-A1NF-JEUH-018T-CAWR-ULES",
            "20-RPC3-ACAD-2011-A1NF-JEUH-018T-RX8R-ULES",
            "20-RPC3-ACAD-2012-A1NF-JEUH-018T-RX8R-ULES",
            "20-RPC3-ACAD-2013-A1NF-JEUH-018T-RX8R-ULES",
            "20-RPC3-ACAD-2014-A1NF-JEUH-018T-RX8R-ULES",
            "20-RPC3-ACAD-2015-A1NF-JEUH-018T-RX8R-ULES",
            "20-RPC3-MAXC-2010-A1NF-JEUH-018T-CAWR-ULES",
            "20-RPC3-MAXC-2011-PLG1-1N01-T810-DWGR-ULES",
            "20-RPC3-MAXC-2012-PLG1-1N01-T810-RX8R-ULES",
            "20-RPC3-MAXC-2013-PLG1-1N01-T810-RX8R-ULES",
            "20-RPC3-MAXC-2014-PLG1-1N01-T810-RX8R-ULES",
            "20-RPC3-MAXC-2015-PLG1-1N01-T810-RX8R-ULES",
            "20-RPC3-PLG4-RV1T-A1NF-JEUH-018T-CAWR-ULES",
            "20-RPC3-PLG4-RV1T-2014-JEUH-018T-CAWR-ULES",
            "20-RPC3-PLG4-RV1T-2015-JEUH-018T-CAWR-ULES",
            "20-RPC0-GS0G-S0GS-0GS0-GS0G-S0GS-0GS0-GSDG"
        };

        private byte[] usersTable = new byte[]
        {
            1, 0, 0, 0, 76, 39, 0, 0, 123, 0, 0, 0, 3, 0, 0, 0, 6, 0, 0, 0, 4, 0, 0, 0, 2, 0, 0, 0,
            6, 0, 0, 0, 4, 0, 0, 0, 0, 0, 0, 0, 20, 0, 0, 0, 87, 0, 0, 0, 1, 0, 0, 0, 71, 39, 0, 0,
            75, 0, 0, 0, 2, 0, 0, 0, 20, 0, 0, 0, 51, 0, 0, 0, 3, 0, 0, 0, 6, 0, 0, 0, 4, 0, 0, 0,
            1, 0, 0, 0, 3, 0, 0, 0, 1, 0, 0, 0, 0, 11, 0, 0, 0, 18, 0, 0, 0, 14, 0, 0, 0,
            60, 68, 101, 102, 97, 117, 108, 116, 32, 85, 115, 101, 114, 62,
            6, 0, 0, 0, 4, 0, 0, 0, 0, 0, 0, 0
        };

        private byte[] projectsTable = new byte[]
        {
            1, 0, 0, 0, 75, 39, 0, 0, 172, 0, 0, 0, 3, 0, 0, 0, 6, 0, 0, 0, 4, 0, 0, 0, 2, 0, 0, 0,
            6, 0, 0, 0, 4, 0, 0, 0, 0, 0, 0, 0, 20, 0, 0, 0, 136, 0, 0, 0, 1, 0, 0, 0, 70, 39, 0, 0,
            124, 0, 0, 0, 4, 0, 0, 0, 20, 0, 0, 0, 46, 0, 0, 0, 3, 0, 0, 0, 6, 0, 0, 0, 4, 0, 0, 0,
            1, 0, 0, 0, 3, 0, 0, 0, 1, 0, 0, 0, 0, 11, 0, 0, 0, 13, 0, 0, 0, 9, 0, 0, 0,
            60, 100, 101, 102, 97, 117, 108, 116, 62,
            20, 0, 0, 0, 37, 0, 0, 0, 3, 0, 0, 0, 3, 0, 0, 0, 1, 0, 0, 0, 2,
            20, 0, 0, 0, 4, 0, 0, 0, 0, 0, 0, 0, 20, 0, 0, 0, 4, 0, 0, 0, 0, 0, 0, 0,
            3, 0, 0, 0, 1, 0, 0, 0, 3, 20, 0, 0, 0, 4, 0, 0, 0, 0, 0, 0, 0
        };

        private byte[] translationTable = new byte[]
        {
            1, 0, 0, 0, 86, 39, 0, 0, 64, 0, 0, 0, 5, 0, 0, 0,
            20, 0, 0, 0, 4, 0, 0, 0, 0, 0, 0, 0,
            20, 0, 0, 0, 4, 0, 0, 0, 0, 0, 0, 0,
            20, 0, 0, 0, 4, 0, 0, 0, 0, 0, 0, 0,
            20, 0, 0, 0, 4, 0, 0, 0, 0, 0, 0, 0,
            20, 0, 0, 0, 4, 0, 0, 0, 0, 0, 0, 0
        };

        public static ParamArray createContentsSelectionTable(IList<Contents> contentsList, Dictionary<string, string> guidToPath, Dictionary<int, string> categoryMap, Dictionary<string, byte[]> guidToId, LicenseMethods licenseMethod, string pluginId, NetworkListener.Licensed licensed)
        {
            Dictionary<int, int> categoryCounts = new Dictionary<int, int>();
            ParamArray contentTuples = new ParamArray();
            bool checkLicense = false;
            byte[] contentFlag, locationFlag;

            if (licenseMethod == LicenseMethods.Subscription)
            {
                contentFlag = new byte[] { 1 };
                locationFlag = new byte[] { 5 };
            }
            else
            {
                checkLicense = true;
                contentFlag = new byte[1];
                locationFlag = contentFlag;
            }
            log.Debug(String.Format("Building selection table.  License state is {0}.", licenseMethod.ToString()));

            byte[] versionBytes = new byte[] { 100, 182, 191, 80 };

            foreach (Contents content in contentsList)
            {
                ParamArray tuple = new ParamArray();
                ParamArray header = new ParamArray();

                if (content.OldCategory != null)
                {
                    header.add(11, stringToBytes(content.OldCategory.Name));
                }
                else
                {
                    header.add(11, stringToBytes("<Default>"));
                }
                header.add(11, stringToBytes(content.Title));
                header.add(6, BitConverter.GetBytes(1));
                header.add(3, checkLicense ? IsLicensed(pluginId, content, licenseMethod, licensed, 1) : contentFlag);

                ParamArray headerList = new ParamArray();
                headerList.add(10049, header);

                ParamArray countList = new ParamArray();
                countList.add(6, BitConverter.GetBytes(1));

                ParamArray keywords = new ParamArray();
                foreach (string keyword in content.Description.Split(new char[] { ',' }))
                {
                    if (keyword != " ")
                    {
                        keywords.add(11, stringToBytes(keyword));
                    }
                }

                try
                {
                    tuple.add(18, Convert.FromBase64String(content.RpcId));
                    tuple.add(11, stringToBytes(content.Locations.ElementAt(0).LocalUri));
                    tuple.add(6, versionBytes);
                    tuple.add(3, checkLicense ? IsLicensed(pluginId, content, licenseMethod, licensed, 5) : locationFlag);
                    tuple.add(20, headerList);
                    tuple.add(20, countList);
                    byte[] sourceTag = new byte[] { 67, 80, 82, 0 };
                    tuple.add(6, sourceTag);
                    tuple.add(20, keywords);
                    contentTuples.add(10050, tuple);
                }
                catch (Exception fault)
                {
                    log.Error("failed to add tuple for Content:" + content.Title + " ---" + fault.ToString());
                }
            }

            ParamArray categories = new ParamArray();
            foreach (int categoryId in categoryCounts.Keys)
            {
                ParamArray category = new ParamArray();
                if (categoryMap.ContainsKey(categoryId))
                {
                    category.add(11, stringToBytes(categoryMap[categoryId]));
                }
                else
                {
                    category.add(11, stringToBytes(categoryId.ToString()));
                }
                category.add(6, BitConverter.GetBytes(1));
                category.add(6, BitConverter.GetBytes(categoryCounts[categoryId]));
                categories.add(10051, category);
            }

            ParamArray selectionTable = new ParamArray();
            byte[] contentSpecificFlag = new byte[] { 6 };
            byte[] subscriptionFlag = new byte[] { 14 };

            if (licenseMethod == LicenseMethods.Subscription)
            {
                log.Debug("selection table, send flag_14");
                selectionTable.add(3, subscriptionFlag);
            }
            else if (licenseMethod == LicenseMethods.ContentSpecific)
            {
                log.Debug("selection table, send flag_6");
                selectionTable.add(3, contentSpecificFlag);
            }
            else
            {
                log.Error("this shouldn't have happened!");
            }
            selectionTable.add(20, categories);
            selectionTable.add(20, contentTuples);
            return selectionTable;
        }

        public static byte[] IsLicensed(string pluginguid, Contents content, LicenseMethods licenseMethod, NetworkListener.Licensed licensed, int type = 1)
        {
            byte[] flag = new byte[1];

            if (IsAutodeskLicensed(pluginguid, content.RpcId, 1))
            {
                if (type == 1)
                {
                    flag = new byte[] { 1 };
                }
                else if (type == 5)
                {
                    flag = new byte[] { 5 };
                }
            }
            else
            {
                int version = RPCAccessor.GetVersion(content.Locations.FirstOrDefault().LocalUri);
                if (version < 8 && licenseMethod == LicenseMethods.ContentSpecific && licensed != default(NetworkListener.Licensed))
                {
                    if (type == 1)
                    {
                        flag = new byte[] { 1 };
                    }
                    else if (type == 5)
                    {
                        flag = new byte[] { 5 };
                    }
                }
            }
            return flag;
        }

        private static bool IsAutodeskLicensed(string pluginguid, string rpcId, int type = 1)
        {
            if (tablemaskguids.Contains(pluginguid) && tableMask.Contains(rpcId))
            {
                return true;
            }
            return false;
        }

        public ParamArray createUsersTable()
        {
            return new ParamArray(usersTable);
        }

        public ParamArray createProjectsTable()
        {
            return new ParamArray(projectsTable);
        }

        public ParamArray createTranslationTable()
        {
            return new ParamArray(translationTable);
        }

        public ParamArray createLastBulletinPostTime()
        {
            byte[] emptyTime = new byte[8];

            ParamArray bulletin = new ParamArray();
            bulletin.add(18, stringToBytes("<default>"));
            bulletin.add(75, emptyTime);

            ParamArray server = new ParamArray();
            server.add(11, stringToBytes("license.example"));
            server.add(6, BitConverter.GetBytes(0));
            server.add(4, BitConverter.GetBytes((short)80));
            server.add(0, emptyTime);

            bulletin.add(10045, server);
            return bulletin;
        }

        public static ParamArray createPaths(List<string> paths)
        {
            ParamArray pathArray = new ParamArray();
            foreach (string path in paths)
            {
                ParamArray entry = new ParamArray();
                entry.add(11, stringToBytes(path));
                entry.add(6, BitConverter.GetBytes(1));
                pathArray.add(10079, entry);
            }
            return pathArray;
        }

        public static byte[] stringToBytes(string str)
        {
            return Encoding.ASCII.GetBytes(str);
        }
    }

    public class ParamArray
    {
        static readonly ILog log = LogManager.GetLogger(typeof(ParamArray));

        public List<ParamElement> elements { get; set; }

        public ParamArray()
        {
            elements = new List<ParamElement>();
        }

        public ParamArray(byte[] buffer)
        {
            elements = new List<ParamElement>();
            fromStream(buffer);
        }

        public int length()
        {
            int length = 4;
            foreach (var element in elements)
            {
                length += element.length();
            }
            return length;
        }

        public byte[] toStream()
        {
            byte[] buffer = new byte[length()];

            int position = 0;

            Buffer.BlockCopy(BitConverter.GetBytes(elements.Count), 0, buffer, position, 4);
            position += 4;

            foreach (var element in elements)
            {
                int tempLen = element.length();
                Buffer.BlockCopy(element.toStream(), 0, buffer, position, tempLen);
                position += tempLen;
            }

            return buffer;
        }

        public int fromStream(byte[] buffer)
        {
            int currentPosition = 0;
            int dataSize = buffer.Length;
            byte[] null_array = new byte[1] { 0 };

            if (dataSize < currentPosition + 4)
            {
                return 0;
            }
            int numberElements = BitConverter.ToInt32(buffer, currentPosition);
            currentPosition += 4;
            if (numberElements == 0)
            {
                return currentPosition; //same as returning 4.
            }
            for (int iter = 0; iter < numberElements; iter++)
            {
                if (dataSize < currentPosition + 4)
                {
                    return 0;
                }
                int typeCode = BitConverter.ToInt32(buffer, currentPosition);
                currentPosition += 4;

                if (typeCode == (int)ParamElement.TYPE_CODES.TYPE_NULL)
                {
                    add(0, null_array);
                }
                else
                {
                    if (typeCode == (int)ParamElement.TYPE_CODES.TYPE_STRING ||
                        typeCode == (int)ParamElement.TYPE_CODES.TYPE_PATH)
                    {
                        currentPosition += 4;
                    }
                    if (!fits(dataSize, currentPosition, 4))
                    {
                        return 0;
                    }
                    int length = BitConverter.ToInt32(buffer, currentPosition);
                    currentPosition += 4;

                    if (!fits(dataSize, currentPosition, length))
                    {
                        return 0;
                    }

                    if (typeCode == (int)ParamElement.TYPE_CODES.TYPE_NET_INTERACTION_MSG)
                    {
                        currentPosition += 4;
                        currentPosition += 4;
                        if (!fits(dataSize, currentPosition, 4))
                        {
                            return 0;
                        }
                        int skipLength = BitConverter.ToInt32(buffer, currentPosition);
                        currentPosition += 4;
                        if (!fits(dataSize, currentPosition, skipLength))
                        {
                            return 0;
                        }
                        currentPosition += skipLength;

                        if (!fits(dataSize, currentPosition, 8))
                        {
                            return 0;
                        }
                        typeCode = BitConverter.ToInt32(buffer, currentPosition);
                        currentPosition += 4;
                        length = BitConverter.ToInt32(buffer, currentPosition);
                        currentPosition += 4;



                        if (!fits(dataSize, currentPosition, length))
                        {
                            return 0;
                        }

                    }


                    if (typeCode > 19 && typeCode != (int)ParamElement.TYPE_CODES.TYPE_SCAN_REQUEST)
                    {
                        byte[] tempBuffer = new byte[length];
                        Buffer.BlockCopy(buffer, currentPosition, tempBuffer, 0, length);
                        ParamArray array = new ParamArray();
                        array.fromStream(tempBuffer);
                        add(typeCode, array);
                    }
                    else
                    {
                        byte[] tempBuffer = new byte[length];
                        Buffer.BlockCopy(buffer, currentPosition, tempBuffer, 0, length);
                        add(typeCode, tempBuffer);
                    }

                    currentPosition += length;
                }

            }
            return currentPosition;
        }

        private static bool fits(int dataSize, int position, int count)
        {
            return position >= 0 && count >= 0 && position <= dataSize && count <= dataSize - position;
        }

        public int add(int t, object v)
        {

            try
            {
                elements.Add(
                    new ParamElement(t, v)
                );
                return 1;
            }

            catch (Exception fault)
            {
                log.Debug(String.Format("Couldn't add element.\nCaught exception: {0}", fault.Message));
                return 0;
            }
        }
    }

    public partial class ParamElement
    {


        public int type { get; set; }
        public object value { get; set; }



        public ParamElement(int t, object v)
        {

            Array enumerator = Enum.GetValues(typeof(TYPE_CODES));
            foreach (var val in enumerator)
            {
                if ((int)val == t)
                {
                    type = t;
                    if ((t > 19) && ((int)ParamElement.TYPE_CODES.TYPE_SCAN_REQUEST != t))
                    {
                        if (typeof(ParamArray) != v.GetType())
                        {
                            throw (new Exception("Complex types must have a ParamArray as their value"));
                        }
                    }
                    else
                    {
                        if (typeof(byte[]) != v.GetType())
                        {
                            throw (new Exception("Primitive types must have a byte array as their value"));
                        }

                    }
                    value = v;
                    return;
                }
            }
            throw (new Exception(String.Format("{0} is not a legal typcode", t)));

        }

        public int length()
        {
            int length = 4;
            if (type == 0)
            {
                return length;
            }
            if ((int)TYPE_CODES.TYPE_STRING == type ||
                    (int)TYPE_CODES.TYPE_PATH == type)
            {
                length += 8;
                length += (value as byte[]).Length;
            }
            else
            {
                length += 4;
                if ((type > 19) && ((int)ParamElement.TYPE_CODES.TYPE_SCAN_REQUEST != type))
                {
                    length += (value as ParamArray).length();
                }
                else
                {
                    length += (value as byte[]).Length;
                }

            }
            return length;

        }

        public byte[] toStream()
        {
            byte[] buffer;
            if (type == 0)
            {
                buffer = new byte[4];
                buffer[0] = 0;
                buffer[1] = 0;
                buffer[2] = 0;
                buffer[3] = 0;
                return buffer;
            }
            else
            {
                int bufferLength, paramLength;
                if ((int)ParamElement.TYPE_CODES.TYPE_STRING == type ||
                    (int)ParamElement.TYPE_CODES.TYPE_PATH == type)
                {
                    paramLength = (value as byte[]).Length;
                    bufferLength = 12 + paramLength;
                    buffer = new byte[bufferLength];
                    Buffer.BlockCopy(BitConverter.GetBytes(type), 0, buffer, 0, 4);
                    Buffer.BlockCopy(BitConverter.GetBytes(paramLength + 4), 0, buffer, 4, 4);
                    Buffer.BlockCopy(BitConverter.GetBytes(paramLength), 0, buffer, 8, 4);
                    Buffer.BlockCopy(value as byte[], 0, buffer, 12, paramLength);
                }
                else if ((type > 19) && ((int)ParamElement.TYPE_CODES.TYPE_SCAN_REQUEST != type))
                {
                    paramLength = (value as ParamArray).length();
                    bufferLength = 8 + paramLength;
                    buffer = new byte[bufferLength];
                    Buffer.BlockCopy(BitConverter.GetBytes(type), 0, buffer, 0, 4);
                    Buffer.BlockCopy(BitConverter.GetBytes(paramLength), 0, buffer, 4, 4);
                    Buffer.BlockCopy((value as ParamArray).toStream(), 0, buffer, 8, paramLength);
                }
                else
                {
                    paramLength = (value as byte[]).Length;
                    bufferLength = 8 + paramLength;
                    buffer = new byte[bufferLength];
                    Buffer.BlockCopy(BitConverter.GetBytes(type), 0, buffer, 0, 4);
                    Buffer.BlockCopy(BitConverter.GetBytes(paramLength), 0, buffer, 4, 4);
                    Buffer.BlockCopy((value as byte[]), 0, buffer, 8, paramLength);


                }


            }

            return buffer;
        }

    }

    class Permission
    {

        string label { get; set; } //string
        ParamElement value { get; set; } //object

        public Permission()
        {
            label = "";
            value = null;
        }

        public Permission(string l, ParamElement v)
        {
            label = l;
            value = v;
        }
    }

    class PermissionGroup
    {
        int gtype { get; set; }
        List<Permission> permissionList { get; set; }

        bool permsAreSorted { get; set; }
        License license { get; set; }
        int childId { get; set; }
        int nextChildId { get; set; }



        public PermissionGroup()
        {
            permissionList = new List<Permission>();
        }

        public PermissionGroup(ParamArray pgroup, License lic = null)
        {
            license = lic;
            permissionList = new List<Permission>();

            foreach (var item in pgroup.elements)
            {
                ParamArray tuple = item.value as ParamArray;

                string label = Encoding.ASCII.GetString(tuple.elements[0].value as byte[]);
                ParamElement element = tuple.elements[1];

                permissionList.Add(new Permission(label, element));
            }


        }
    }
}
