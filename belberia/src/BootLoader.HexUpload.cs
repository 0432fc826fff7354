using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;

namespace belberia
{
    public partial class Bootloader
    {
        /// <summary>
        /// Bootloader commands and answers (the row-write commands are in mem_cMemRow). READ_ID is
        /// answered with 4 bytes: device id (low byte first), process id, revision.
        /// </summary>
        private const byte COMMAND_ACK = 0x01;
        private const byte COMMAND_RESET = 0x08;
        private const byte COMMAND_READ_ID = 0x09;
        /// <summary>
        /// ms allowed for each answer of the bootloader.
        /// </summary>
        private const int bootTimeOut = 2000;
        /// <summary>
        /// First address of the EEPROM (dsPIC30F) and of the configuration words.
        /// </summary>
        private const int startEE = 0x7FF000;
        private const int startCM = 0xF80000;

        /// <summary>
        /// Runs the upload of ui.hexPath in backgroundWorker; ProgressChanged reports it.
        /// </summary>
        public void Start(UploaderInit ui)
        {
            isAux = ui.isAux;
            backgroundWorker = new BackgroundWorker();
            backgroundWorker.DoWork += backgroundWorker_DoWork;
            backgroundWorker.RunWorkerCompleted += backgroundWorker_RunWorkerCompleted;
            backgroundWorker.RunWorkerAsync(ui.hexPath);
        }

        /// <summary>
        /// Uploads an Intel-HEX file: every line is checked first, and a bad line refuses the whole
        /// file. The board is then sent "boot" and must answer a line; READ_ID names the device,
        /// each programmed row goes in one packet that the bootloader acknowledges, and RESET
        /// starts the new firmware. Errors are reported through ProgressChanged.
        /// </summary>
        private void HexUploadMicrochip(string hexPath)
        {
            List<int> addresses = new List<int>();
            List<byte[]> records = new List<byte[]>();
            string[] lines = File.ReadAllLines(hexPath);
            extAddress = 0;
            for (int n = 0; n < lines.Length; n++)
            {
                byte[] rec = HexRecord(lines[n].Trim());
                if (rec == null)
                {
                    Report("HEX line " + (n + 1) + " is corrupt: nothing uploaded", 0, tUploadState.Aborted);
                    return;
                }
                if (rec.Length == 0)
                    continue;
                // rec: length, address high, address low, type, data..., checksum
                int type = rec[3];
                if (type == 0x01)
                    break;
                if (type == 0x04)
                    extAddress = (rec[4] << 8) | rec[5];
                if (type != 0x00)
                    continue;
                addresses.Add((extAddress << 16) | (rec[1] << 8) | rec[2]);
                byte[] data = new byte[rec[0]];
                Array.Copy(rec, 4, data, 0, data.Length);
                records.Add(data);
            }

            try
            {
                SetMode(tSerialMode.Bootload);
                WriteSerial("boot");
                if (ReadBootMavTimer(bootTimeOut) == null)
                {
                    Report("The bootloader does not answer", 0, tUploadState.Aborted);
                    return;
                }
                byte[] id = WriteBinAndGetPacketTimeout(new byte[] { COMMAND_READ_ID }, 0, 1, 4, bootTimeOut);
                sDevice device = null;
                if (id != null)
                    device = Array.Find(arrDeviceMicrochip, d => d.Name != "" && d.Id == (id[0] | (id[1] << 8)) && d.ProcessId == id[2]);
                if (device == null)
                {
                    Report("Unknown device: nothing uploaded", 0, tUploadState.Aborted);
                    return;
                }

                // Rows by memory type and number; a word of the file at byte address a goes to
                // address a/2.
                SortedDictionary<int, mem_cMemRow> rows = new SortedDictionary<int, mem_cMemRow>();
                for (int r = 0; r < records.Count; r++)
                {
                    for (int i = 0; i + 1 < records[r].Length; i += 2)
                    {
                        int address = (addresses[r] + i) / 2;
                        eType type = eType.Program;
                        int start = 0;
                        if (address >= startCM)
                        {
                            type = eType.Configuration;
                            start = startCM;
                        }
                        else if (device.Family == eFamily.dsPIC30F && address >= startEE)
                        {
                            type = eType.EEProm;
                            start = startEE;
                        }
                        int rowSpan = new mem_cMemRow(type, 0, 1, device.Family).m_Address;
                        int number = (address - start) / rowSpan;
                        int key = start + number * rowSpan;
                        if (!rows.ContainsKey(key))
                            rows[key] = new mem_cMemRow(type, start, number, device.Family);
                        rows[key].InsertData(address, ((records[r][i + 1] << 8) | records[r][i]).ToString("X4"));
                    }
                }
                ppMemory = new mem_cMemRow[rows.Count];
                rows.Values.CopyTo(ppMemory, 0);

                for (int i = 0; i < ppMemory.Length; i++)
                {
                    if (!ppMemory[i].PacketIsNotVoid())
                        continue;
                    ppMemory[i].FormatData();
                    byte[] ans = WriteBinAndGetPacketTimeout(ppMemory[i].PacketToSend(), 0, ppMemory[i].SendBufferDim(), 1, bootTimeOut);
                    if (ans == null || ans[0] != COMMAND_ACK)
                    {
                        Report("Row at address 0x" + ppMemory[i].m_Address.ToString("X6") + " refused", progress, tUploadState.Aborted);
                        return;
                    }
                    progress = 100 * (i + 1) / (ppMemory.Length + 1);
                    Report("Upload...", progress, tUploadState.Running);
                }
                WriteBinary(new byte[] { COMMAND_RESET }, 1);
            }
            catch (Exception ex)
            {
                Report(ex.Message, progress, tUploadState.Aborted);
            }
        }

        /// <summary>
        /// The bytes of one Intel-HEX line (length, address, type, data, checksum); empty for a
        /// blank line, null when the line is not a record or its checksum is wrong.
        /// </summary>
        private static byte[] HexRecord(string line)
        {
            if (line.Length == 0)
                return new byte[0];
            if (line[0] != ':' || line.Length < 11 || line.Length % 2 == 0)
                return null;
            byte[] rec = new byte[(line.Length - 1) / 2];
            int sum = 0;
            for (int i = 0; i < rec.Length; i++)
            {
                if (!byte.TryParse(line.Substring(1 + 2 * i, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out rec[i]))
                    return null;
                sum += rec[i];
            }
            if (rec[0] + 5 != rec.Length || (sum & 0xFF) != 0)
                return null;
            return rec;
        }

        private void Report(string text, int percent, tUploadState st)
        {
            msg = text;
            percentProgress = percent;
            UploadDataEventArgs args = new UploadDataEventArgs(msg, percentProgress, UploadDataEventArgs.Operation.WRITE);
            args.SetState(st);
            raise_ProgressChanged(this, args);
        }
    }
}
