/*
 * Encodes and decodes byte data with a bit rotation that depends on each byte's position, taking
 * input from a file or a byte array and sending output to a file or a byte array. Each public
 * FCDU_ProcessData overload validates its arguments and gets the input bytes. It then runs
 * ProcessData and either writes a file or hands back the new array. The private helpers report
 * status by setting the shared RetVal field rather than returning it, so each overload checks
 * RetVal after each such helper and returns the first nonzero code. The static ByteType, set
 * through FCDU_Bits7 or FCDU_Bits8, selects 8-bit or 7-bit rotation for every instance, and
 * decoding only restores data encoded with the same setting.
 */
using System;
using System.IO;

namespace FCDU
{
    /* 
     * ErrorCodes:
     * 1 - Length of data for (de) coding is too big (more than maximum value of Integer!)
     * 2 - Input data reference is null
     * 3 - Output data reference is null
     * 4 - Value of mode parameter is not C, c, D, or d!
     * 10 - Empty value of fileIn or fileOut parameter!
     * 11 - Error while trying to read input file
     * 12 - Error while trying to write output file
     * 13 - Data for (de) coding is absent (zero length of the file)
     * 999 - Unspecified error
     */


    public class Fcdu
    {
        /// <summary>
        /// Holds the validated mode letter. CheckModeParam overwrites it before any processing, and
        /// ShiftByte receives it as an int compared against 'C'/'c' and 'D'/'d'.
        /// </summary>
        private char AppMode = 'C';

        private const int ER_LENGTH_TOO_LARGE = 1;
        private const int ER_BAD_INPUT_REF = 2;
        private const int ER_BAD_OUTPUT_REF = 3;
        private const int ER_BAD_MODE = 4;

        private const int ER_UNSPECIFIED_ERROR = 999;

        /// <summary>
        /// Highest algMode value; SwitchAlgMode wraps past it to 0, giving five rotation schemes
        /// numbered 0 to 4.
        /// </summary>
        private const int MAX_ALGMODE = 4;

        private const int ER_FILEPARAM_EMPTY = 10;
        private const int ER_NOREAD_INPUT = 11;
        private const int ER_NOWRITE_OUTPUT = 12;
        private const int ER_INPUTDATA_EMPTY = 13;

        private const int BT_BINARY_8 = 0;
        private const int BT_ASCII_7 = 1;

        /// <summary>
        /// Current rotation scheme, advanced by ProcessData every third byte.
        /// </summary>
        private int algMode;
        /// <summary>
        /// Length of the data being processed, taken from the file length or the input array length
        /// and used to size the output.
        /// </summary>
        private int ByteCnt;
        /// <summary>
        /// Status of the last helper call: 0 on success or one of the error codes listed above.
        /// </summary>
        private int RetVal;

        /// <summary>
        /// Static, so calling FCDU_Bits7 or FCDU_Bits8 on any instance changes the byte width for
        /// all instances; its default of 0 means 8-bit.
        /// </summary>
        private static int ByteType;

        /// <summary>
        /// File to file: both names must be non-empty, the whole input file is read into memory,
        /// and the output file is created or overwritten with a result of the same length.
        /// </summary>
        public Int32 FCDU_ProcessData(String fileIn, String fileOut, char mode)
        {
            CheckFileParam(fileIn);
            if (RetVal != 0) { return RetVal; }
            CheckFileParam(fileOut);
            if (RetVal != 0) { return RetVal; }
            CheckModeParam(mode);
            if (RetVal != 0) { return RetVal; }
            // ReadInFile replaces this one-byte array with the bytes it reads.
            byte[] bDataIn = new byte[1];
            ReadInFile(fileIn, ref bDataIn);
            if (RetVal != 0) { return RetVal; }
            byte[] bDataOut = new byte[ByteCnt];
            try
            {
                ProcessData(bDataIn, ref bDataOut);
            }
            catch { return ER_UNSPECIFIED_ERROR; }
            if (RetVal != 0) { return RetVal; }
            try
            {
                WriteOutFile(fileOut, bDataOut);
            }
            catch { return ER_NOWRITE_OUTPUT; }
            // WriteOutFile catches its own I/O failures and records them in RetVal, so this
            // returns 12 in that case as well as 0 on success.
            return RetVal;
        }

        /// <summary>
        /// File to array: bDataOut must be non-null, but its contents and length are ignored
        /// because it is replaced by a new array sized to the file.
        /// </summary>
        public Int32 FCDU_ProcessData(String fileIn, ref Byte[] bDataOut, char mode)
        {
            CheckFileParam(fileIn);
            if (RetVal != 0) { return RetVal; }
            if (bDataOut == null) { return ER_BAD_OUTPUT_REF; }
            CheckModeParam(mode);
            if (RetVal != 0) { return RetVal; }
            byte[] bDataIn = new byte[1];
            ReadInFile(fileIn, ref bDataIn);
            if (RetVal != 0) { return RetVal; }
            bDataOut = new byte[ByteCnt];
            try
            {
                ProcessData(bDataIn, ref bDataOut);
            }
            catch { return ER_UNSPECIFIED_ERROR; }
            if (RetVal != 0) { return RetVal; }
            return 0;
        }

        /// <summary>
        /// Array to file: an empty input array is rejected with 13 before the mode is checked.
        /// </summary>
        public Int32 FCDU_ProcessData(Byte[] bDataIn, String fileOut, char mode)
        {
            if (bDataIn == null) { return ER_BAD_INPUT_REF; }
            if (bDataIn.Length == 0) { return ER_INPUTDATA_EMPTY; }
            CheckModeParam(mode);
            if (RetVal != 0) { return RetVal; }
            ByteCnt = bDataIn.Length;
            Byte[] bDataOut = new Byte[ByteCnt];
            try
            {
                ProcessData(bDataIn, ref bDataOut);
            }
            catch { return ER_UNSPECIFIED_ERROR; }
            if (RetVal != 0) { return RetVal; }
            try
            {
                WriteOutFile(fileOut, bDataOut);
            }
            catch { return ER_NOWRITE_OUTPUT; }
            return RetVal;
        }

        /// <summary>
        /// Array to array: both arrays must be non-null and the input non-empty; the caller's
        /// output array is replaced by one of the input's length, and the input array is only read.
        /// </summary>
        public Int32 FCDU_ProcessData(Byte[] bDataIn, ref Byte[] bDataOut, char mode)
        {
            if (bDataIn == null) { return ER_BAD_INPUT_REF; }
            if (bDataIn.Length == 0) { return ER_INPUTDATA_EMPTY; }
            if (bDataOut == null) return ER_BAD_OUTPUT_REF;
            CheckModeParam(mode);
            if (RetVal != 0) { return RetVal; }
            ByteCnt = bDataIn.Length;
            bDataOut = new Byte[ByteCnt];
            try
            {
                ProcessData(bDataIn, ref bDataOut);
            }
            catch { return ER_UNSPECIFIED_ERROR; }
            if (RetVal != 0) { return RetVal; }
            return 0;
        }

        /// <summary>
        /// Each output byte depends only on its own input byte and its index, so encoding and
        /// decoding data of the same length with the same ByteType apply the same rotation amounts
        /// in opposite directions.
        /// </summary>
        private void ProcessData(Byte[] bDataIn, ref Byte[] bDataOut)
        {
            if (ByteCnt > Int32.MaxValue)
            {
                RetVal = ER_LENGTH_TOO_LARGE;
                return;
            }
            if (bDataIn == null)
            {
                RetVal = ER_BAD_INPUT_REF;
                return;
            }
            bDataOut = new Byte[ByteCnt];
            // algMode starts at 0 but is advanced at i = 0 before first use, so bytes 0-2 use
            // scheme 1, bytes 3-5 scheme 2, bytes 6-8 scheme 3, bytes 9-11 scheme 4 and bytes
            // 12-14 scheme 0, and the pattern repeats every 15 bytes.
            algMode = 0;
            for (long i = 0; i < ByteCnt; i++)
            {
                if (i % 3 == 0) { SwitchAlgMode(); }
                // Within a scheme the parity of the index picks the amount. For example, byte 0
                // (even, scheme 1) rotates by 3, byte 1 by 5, and byte 4 (even, scheme 2) by 7.
                switch (algMode)
                {
                    case 0:
                        if (i % 2 == 0)
                        {
                            bDataOut[i] = ShiftByte(bDataIn[i], 1, AppMode);
                        }
                        else
                        {
                            bDataOut[i] = ShiftByte(bDataIn[i], 7, AppMode);
                        }
                        break;
                    case 1:
                        if (i % 2 == 0)
                        {
                            bDataOut[i] = ShiftByte(bDataIn[i], 3, AppMode);
                        }
                        else
                        {
                            bDataOut[i] = ShiftByte(bDataIn[i], 5, AppMode);
                        }
                        break;
                    case 2:
                        if (i % 2 == 0)
                        {
                            bDataOut[i] = ShiftByte(bDataIn[i], 7, AppMode);
                        }
                        else
                        {
                            bDataOut[i] = ShiftByte(bDataIn[i], 1, AppMode);
                        }
                        break;
                    case 3:
                        if (i % 2 == 0)
                        {
                            bDataOut[i] = ShiftByte(bDataIn[i], 5, AppMode);
                        }
                        else
                        {
                            bDataOut[i] = ShiftByte(bDataIn[i], 3, AppMode);
                        }
                        break;
                    case 4:
                        if (i % 2 == 0)
                        {
                            bDataOut[i] = ShiftByte(bDataIn[i], 4, AppMode);
                        }
                        else
                        {
                            bDataOut[i] = ShiftByte(bDataIn[i], 1, AppMode);
                        }
                        break;
                    default: break;
                }
            }
            RetVal = 0;
        }

        private void SwitchAlgMode()
        {
            ++algMode;
            if (algMode > MAX_ALGMODE) { algMode = 0; };
        }

        public void FCDU_Bits7()
        {
            ByteType = BT_ASCII_7;
        }

        public void FCDU_Bits8()
        {
            ByteType = BT_BINARY_8;
        }

        /// <summary>
        /// Dispatches on the static ByteType; any value other than BT_ASCII_7 falls back to 8-bit
        /// rotation.
        /// </summary>
        private byte ShiftByte(Byte B1, int shift, int AMode)
        {
            Byte rByte = 0;
            if (ByteType == BT_BINARY_8)
            {
                rByte = Shift8Byte(B1, shift, AMode);
            }
            else if (ByteType == BT_ASCII_7)
            {
                rByte = Shift7Byte(B1, shift, AMode);
            }
            else
            {
                rByte = Shift8Byte(B1, shift, AMode);
            }
            return rByte;
        }

        /// <summary>
        /// Rotates left by shift bits to encode and right to decode. Since '-' binds tighter than
        /// the shift operators, the second operand shifts by 8 - shift; the two parts never
        /// overlap, so '+' acts as OR and the cast discards the overflow. Example: 0x81 left by 1
        /// gives 0x102 + 0x01, which casts to 0x03; decoding gives 0x01 + 0x180, which casts back
        /// to 0x81.
        /// </summary>
        private byte Shift8Byte(Byte b1, int shift, int AMode)
        {
            Byte ByteBuf = b1;
            Byte ResB1 = 0;
            if ((AMode == 'C') || (AMode == 'c'))
            {
                ResB1 = (Byte)((b1 << shift) + (ByteBuf >> 8 - shift));
            }
            else if ((AMode == 'D') || (AMode == 'd'))
            {
                ResB1 = (Byte)((b1 >> shift) + (ByteBuf << 8 - shift));
            }
            // A mode outside the four letters yields 0, though CheckModeParam admits only those
            // letters.
            return ResB1;
        }

        /// <summary>
        /// Rotates within the low 7 bits, and the 0x7F mask drops bit 7, so encoding then decoding
        /// restores only values below 0x80. Example: 0x41 left by 3 gives 0x208 + 0x04, which masks
        /// to 0x0C; decoding gives 0x01 + 0xC0, which masks back to 0x41.
        /// </summary>
        private byte Shift7Byte(Byte b1, int shift, int AMode)
        {
            Byte ByteBuf = b1;
            Byte ResB1 = 0;
            if ((AMode == 'C') || (AMode == 'c'))
            {
                ResB1 = (Byte)(((b1 << shift) + (ByteBuf >> 7 - shift)) & 0x7F);
            }
            else if ((AMode == 'D') || (AMode == 'd'))
            {
                ResB1 = (Byte)(((b1 >> shift) + (ByteBuf << 7 - shift)) & 0x7F);
            }
            return ResB1;
        }

        /// <summary>
        /// Sets RetVal to 10 for a null or empty name and clears it otherwise; whether the file
        /// exists is checked only when it is opened.
        /// </summary>
        private void CheckFileParam(String file)
        {
            if ((file == null) || (file.Length == 0))
            {
                RetVal = ER_FILEPARAM_EMPTY;
            }
            else
            {
                RetVal = 0;
            }
        }

        /// <summary>
        /// On success stores the mode for ShiftByte; on failure AppMode keeps its previous value.
        /// </summary>
        private void CheckModeParam(char mode)
        {
            if ((mode == 'C') || (mode == 'c') || (mode == 'D') || (mode == 'd'))
            {
                AppMode = mode;
                RetVal = 0;
            }
            else
            {
                RetVal = ER_BAD_MODE;
                return;
            }

        }

        /// <summary>
        /// Reads the whole file and sets ByteCnt to its length. Each failure path closes what was
        /// opened and sets RetVal to 11, or to 13 for an empty file; bDataIn is left unchanged when
        /// opening fails or the file is empty.
        /// </summary>
        private void ReadInFile(String fileIn, ref Byte[] bDataIn)
        {
            FileStream FStm;
            try
            {
                // FileShare.Read lets other readers open the file meanwhile but blocks writers.
                FStm = new FileStream(fileIn, FileMode.Open, FileAccess.Read, FileShare.Read);
            }
            catch
            {
                RetVal = ER_NOREAD_INPUT;
                return;
            }
            BinaryReader bnrIn;
            try
            {
                bnrIn = new BinaryReader(FStm);
            }
            catch
            {
                FStm.Close();
                RetVal = ER_NOREAD_INPUT;
                return;
            }
            ByteCnt = (int)FStm.Length;
            if (ByteCnt == 0)
            {
                bnrIn.Close();
                FStm.Close();
                RetVal = ER_INPUTDATA_EMPTY;
                return;
            }
            bDataIn = new Byte[ByteCnt];
            try
            {
                // ReadBytes returns a new array, replacing the one allocated just above.
                bDataIn = bnrIn.ReadBytes(ByteCnt);
            }
            catch
            {
                bnrIn.Close();
                FStm.Close();
                RetVal = ER_NOREAD_INPUT;
                return;
            }
            bnrIn.Close();
            FStm.Close();
            RetVal = 0;
        }

        /// <summary>
        /// FileMode.Create overwrites an existing file, and FileShare.None keeps others from
        /// opening it until it is closed; the finally block closes the writer and the stream after
        /// both success and write failure.
        /// </summary>
        private void WriteOutFile(String fileOut, Byte[] bDataOut)
        {
            FileStream FStm;
            try
            {
                FStm = new FileStream(fileOut, FileMode.Create, FileAccess.ReadWrite, FileShare.None);
            }
            catch
            {
                RetVal = ER_NOWRITE_OUTPUT;
                return;
            }
            BinaryWriter bnrOut;
            try
            {
                bnrOut = new BinaryWriter(FStm);
            }
            catch
            {
                FStm.Close();
                RetVal = ER_NOWRITE_OUTPUT;
                return;
            }
            // Cleared before writing so that a successful write leaves 0.
            RetVal = 0;
            try
            {
                bnrOut.Write(bDataOut);
            }
            catch
            {
                RetVal = ER_NOWRITE_OUTPUT;
                return;
            }
            finally
            {
                bnrOut.Close();
                FStm.Close();
            }
        }
    }
}
