/*
 * Converts an Intel HEX text file into a flat binary at bin/binary.bin under the source file's
 * folder. Only the data bytes of data records are written. Bytes are written back to back in file
 * order, not placed by record address. Reading stops at the end-of-file record, at a malformed
 * line, or at the end of the text.
 */
using System;
using System.IO;

namespace Common
{
    public class IntelHexConverter
    {
        #region Методы

        private ushort CalcByteSum(byte[] data)
        {
            ushort result = 0;
            // Adds the bytes two at a time, so the array must have an even length. The ushort sum
            // wraps modulo 65536.
            for (int i = 0; i < data.Length; i += 2)
            {
                result += (ushort)(data[i] + data[i + 1]);

            }
            return result;
        }

        private byte ToByte(string data, int start)
        {
            return Convert.ToByte(data.Substring(start, 2), 16);
        }

        private int ToInt32(string data, int start)
        {
            return Convert.ToInt32(data.Substring(start, 4), 16);
        }

        #endregion Методы

        public IntelHexConverter()
        {
        }

        /// <summary>
        /// Преобразование файла формата intel Hex в бинарный вид
        /// </summary>
        public void ConvertToBinFile(FileInfo file)
        {
            StreamReader reader = new StreamReader(file.FullName);

            // The bin subfolder must already exist, or the StreamWriter constructor throws.
            StreamWriter writer = new StreamWriter(file.Directory + @"/bin/binary.bin");
            BinaryWriter bWriter = new BinaryWriter(writer.BaseStream);
            bool finished = false;
            while (!finished && !reader.EndOfStream)
            {
                string readLine = reader.ReadLine();
                // Eleven characters is the shortest possible record: colon, count, address, type
                // and checksum. A shorter line or one without the colon ends the conversion.
                if (readLine.Length < 11 || readLine[0] != ':') break;

                byte byteCount = ToByte(readLine, 1);
                int address = ToInt32(readLine, 3);
                byte recordType = ToByte(readLine, 7);
                switch (recordType)
                {
                    case 0x01:
                        finished = true;
                        break;
                    case 0x02:
                        break;
                    // Only data records hold firmware bytes; other record types are skipped too.
                    case 0x00:
                        // Data hex pairs start at index 9, and the last two characters, the
                        // checksum, are left out. A 17-character line yields three bytes, read at
                        // i = 9, 11 and 13.
                        for (int i = 9; i < (readLine.Length - 2); i += 2)
                        {
                            bWriter.Write(ToByte(readLine, i));
                        }
                        bWriter.Flush();
                        break;
                }
            }


            bWriter.Close();
            reader.Close();
        }

    }
}
