/*
 * Holds the communication settings of a board and fills them from its parameter strings. Load
 * reads boardProperties__.parameters, which must be set first. A line starting with intSettings
 * supplies the character delay, line delay and timeout, and other lines may switch on global Ctx
 * flags. Load then sets fixed defaults, picks the table style from the name of bp, and reads the
 * M93 store settings from arrListM93 when that list is given.
 */
using System;
using System.Collections;

namespace belberia
{
    public class PropertiesObject
    {
        
        public string readParTermination;
        public string syntaxErrString;
        public string bootString;
        public tTablesStyle tablesStyle;
        public bool isStyleEEpromM93;
        public bool enableSendOnSyntaxError;
        public int charDelay;
        public int lineDelay;
        public int timeOut_;
        public int waitTimeUploadCheck;
        /// <summary>
        /// Shared by every instance. The Split calls drop empty entries, so "a,,b" yields two parts
        /// and later indices shift.
        /// </summary>
        public static string[] arrSepComma = new string[] { "," };
        public string m93Store;
        public string m93ParStored;
        public string m93CrcRamDone;
        public string m93CrcFlashDone;
        public int m93WaitPostStore;
        public int m93WaitPostCrcFlash;
        public int m93WaitPostCrcRam;
        public int m93CrcTimeout;
        public int m93ClearTableTimeout;
        /// <summary>
        /// Must be assigned before Load, which reads its parameters rather than those of bp.
        /// </summary>
        public BoardPropertiesObject boardProperties__;

        public PropertiesObject()
        {
        }

        public string GetBootString()
        {
            return this.bootString;
        }

        public void Load(string intSettings, string[] arrStrSettings, ArrayList arrListM93, BoardPropertiesObject bp)
        {
            int i;

            for (i = 0; i < this.boardProperties__.parameters.Count; i++)
            {
                if (((string)this.boardProperties__.parameters[i]).StartsWith(intSettings))
                {
                    // "X,10,5000,0,300" gives charDelay 10, lineDelay 1000 (5000 is mapped down)
                    // and timeOut_ 300, and the fourth field is skipped. Fewer than five parts
                    // throws IndexOutOfRangeException, and non-numeric text throws
                    // FormatException.
                    string[] arrStr = ((string)((string)this.boardProperties__.parameters[i])).Split(PropertiesObject.arrSepComma, StringSplitOptions.RemoveEmptyEntries);
                    this.charDelay = Convert.ToInt32(arrStr[1]);
                    this.lineDelay = Convert.ToInt32(arrStr[2]);
                    if (5000 == this.lineDelay)
                    {
                        this.lineDelay = 1000;
                    }
                    this.timeOut_ = Convert.ToInt32(arrStr[4]);
                    // A line that matches intSettings is not checked against the flag prefixes.
                    continue;
                }
                // arrStrSettings holds pairs: a prefix at an even index and its flag key after it.
                // The j++ in the test moves j onto the key, and the loop step moves it to the next
                // prefix. With {"P","gmdssOnly"}, a line starting with "P" whose second field
                // equals Ctx.s_YES sets Ctx.gmdssOnly. An unpaired last entry is never read.
                for (int j = 0; j < arrStrSettings.Length - 1; j++)
                {
                    if (((string)this.boardProperties__.parameters[i]).StartsWith(arrStrSettings[j++]))
                    {
                        string[] arrStr = ((string)((string)this.boardProperties__.parameters[i])).Split(PropertiesObject.arrSepComma, StringSplitOptions.RemoveEmptyEntries);
                        arrStr[1] = arrStr[1].Trim();
                        // Flags are only set to true here. Unknown keys and any other value leave
                        // Ctx unchanged.
                        if (arrStr[1] == Ctx.s_YES)
                        {
                            switch (arrStrSettings[j])
                            {
                                case "readTillEndOfStringTable":
                                    Ctx.readTillEndOfStringTable = true;
                                    break;
                                case "renameBsdFileUsingFsk":
                                    Ctx.renameBsdFileUsingFsk = true;
                                    break;
                                case "gmdssOnly":
                                    Ctx.gmdssOnly = true;
                                    break;
                                case "versionContainerChecksOnFirstParameter":
                                    Ctx.versionContainerChecksOnFirstParameter = true;
                                    break;
                                case "readTillSeparatorForNumbers":
                                    Ctx.readTillSeparatorForNumbers = true;
                                    break;
                                case "canEditCriticalParameter":
                                    Ctx.canEditCriticalParameter = true;
                                    break;
                                case "alwaysUploadCheck_true":
                                    Ctx.alwaysUploadCheck_ = true;
                                    break;
                            }
                        }
                        // The first matching prefix ends the search for this line, whether or not
                        // its value matched Ctx.s_YES.
                        break;
                    }
                }
            }
            this.waitTimeUploadCheck = 1000;
            this.syntaxErrString = Ctx.s_SYNTAXERROR;
            // When alwaysUploadCheck_ is true the field keeps its prior value, which is false on a
            // new object.
            if (Ctx.alwaysUploadCheck_ == false)
            {
                this.enableSendOnSyntaxError = true;
            }

            // bp.name must not be null, since Equals is called on it. Names other than these three
            // leave tablesStyle unchanged.
            if ((bp.name.Equals("MF20")) ||
                (bp.name.Equals("MF20BTH")))
            {
                Ctx.cardinalToYes = false;
                this.tablesStyle = tTablesStyle.STRINGSONLY;
            }

            if (bp.name.Equals("MM30") == true)
            {
                this.tablesStyle = tTablesStyle.NUMBERSONLY;
            }

            if (arrListM93 != null)
            {
                for (i = 0; i < arrListM93.Count; i++)
                {
                    // Each matching line overwrites the previous M93 values, so the last one wins.
                    if (((string)arrListM93[i]).StartsWith(Ctx.s_M93STORE))
                    {
                        this.isStyleEEpromM93 = true;
                        string[] arrStr = ((string)arrListM93[i]).Split(arrSepComma, StringSplitOptions.RemoveEmptyEntries);
                        this.m93Store = arrStr[1].Trim();
                        this.m93ParStored = arrStr[2].Trim();
                        this.m93CrcRamDone = arrStr[3].Trim();
                        this.m93CrcFlashDone = arrStr[4].Trim();
                        // The five timings are read only when there are more than five parts.
                        // Indices 5 to 9 must then all exist, so six to nine parts throw
                        // IndexOutOfRangeException.
                        if (arrStr.Length > 5)
                        {
                            this.m93WaitPostStore = Convert.ToInt32(arrStr[5].Trim());
                            this.m93WaitPostCrcFlash = Convert.ToInt32(arrStr[6].Trim());
                            this.m93WaitPostCrcRam = Convert.ToInt32(arrStr[7].Trim());
                            this.m93CrcTimeout = Convert.ToInt32(arrStr[8].Trim());
                            this.m93ClearTableTimeout = Convert.ToInt32(arrStr[9].Trim());
                        }
                    }
                }
            }
        }
    }
}
