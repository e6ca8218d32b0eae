/*
 * Builds request frames for a variable-frequency drive and turns raw register values back into
 * numbers. Standard Modbus read and write requests come in ASCII form (hex characters with an LRC)
 * or RTU form (raw bytes with a CRC-16). Custom frames put a request and its data between three
 * head bytes and a CRC followed by two tail bytes. Each builder fills its frame first, then
 * computes the checksum over those bytes and writes it into the slots after them. The constructor
 * creates the static SerialPort once and fills the instance's type-code-to-decoder map that
 * DecoderPacketType reads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO.Ports;

namespace NorsaVan.app.models
{
    class VFD_CommunicationCore
    {
        /// <summary>
        /// Byte constants for the custom frame: three head bytes start it, two tail bytes end it,
        /// and Function_Code goes at offset 8. Reserved_Bytes is the zero filler for offsets 3 to 6
        /// in GetUnique_R_Packet.
        /// </summary>
        private enum Unique_ComCode
        {
            Head1 = 0x4C,
            Head2 = 0x54,
            Head3 = 0x4E,
            Tail1 = 0x49,
            Tail2 = 0x41,
            Function_Code = 0X65,
            Reserved_Bytes = 0X00
        };

        /// <summary>
        /// Members take the values 0 through 7 in declaration order, so inserting or reordering
        /// members shifts every value after the change.
        /// </summary>
        public enum Unique_Request_Code : int
        {
            Drive_Model_Name,
            Editable_Parameter,
            Default_Values,
            Working_Values,
            Modified_Parameter,
            Changes_Parameter,
            Reboot_Drive,
            KeyPad_Display
        }

        /// <summary>
        /// Standard Modbus function codes: 0x03 reads holding registers and 0x06 writes a single
        /// register.
        /// </summary>
        private enum Function_ComCode
        {
            Read = 0x03,
            Write = 0x06
        };

        /// <summary>
        /// Modbus ASCII framing: every frame starts with ':' (0x3A) and ends with CR LF.
        /// </summary>
        private enum ASCII_ComCode
        {
            Head = 0x3A,
            END_CR = 0x0D,
            END_LF = 0x0A
        };


        /// <summary>Made, with its timeouts and buffer, by the first instance.</summary>
        public static SerialPort SPort = null;
        /// <summary>
        /// Static, so one ASCII/RTU choice is shared by every instance.
        /// </summary>
        public static Comport_Model comport_model;
        /// <summary>
        /// Turns a raw register value into a scaled, possibly signed number; one is picked per type
        /// code.
        /// </summary>
        private delegate double decoder(int value);
        //            00
        //            16
        //            01
        //            17
        //            02
        //            18
        //            03
        //            19
        //            04
        //            20
        //            05
        //            21
        //            06
        //            22
        //            07
        //            23
        private Dictionary<byte, decoder> AnalysisType;

        /// <summary>
        /// Must stay index-aligned with TypeCode: the constructor pairs Typefun[i] with
        /// TypeCode[i], so reordering either array without the other maps codes to the wrong
        /// decoders.
        /// </summary>
        private decoder[] Typefun = {
                                        decoder_0x00,
                                        decoder_0x10,
                                        decoder_0x01,
                                        decoder_0x11,
                                        decoder_0x02,
                                        decoder_0x12,
                                        decoder_0x03,
                                        decoder_0x13,
                                        decoder_0x04,
                                        decoder_0x14,
                                        decoder_0x05,
                                        decoder_0x15,
                                        decoder_0x06,
                                        decoder_0x16,
                                        decoder_0x07,
                                        decoder_0x17
                                    };
        /// <summary>
        /// The low nibble selects the scale (0, 1, 6, 7 raw; 2 ×0.1; 3 ×0.01; 4 ×0.001; 5 ×0.0001),
        /// and adding 0x10 selects the signed variant. Codes must be unique, because Dictionary.Add
        /// throws on a duplicate key.
        /// </summary>
        private byte[] TypeCode = { 0x00, 0x10, 0x01, 0x11, 0x02, 0x12, 0x03, 0x13, 0x04, 0x14, 0x05, 0x15, 0x06, 0x16, 0x07, 0x17 };

        public VFD_CommunicationCore()
        {
            // SPort is static, so only the first construction creates and configures the port and
            // later instances share it.
            if (VFD_CommunicationCore.SPort == null)
            {
                VFD_CommunicationCore.SPort = new SerialPort();
                VFD_CommunicationCore.SPort.WriteTimeout = 3000;
                VFD_CommunicationCore.SPort.ReadTimeout = 3000;
                VFD_CommunicationCore.SPort.ReadBufferSize = 4096;
            }

            // AnalysisType is an instance field, so every new object builds its own map here.
            if (AnalysisType == null)
            {
                AnalysisType = new Dictionary<byte, decoder>();
                for (int i = 0; i < TypeCode.Length; i++)
                {
                    AnalysisType.Add(TypeCode[i], Typefun[i]);
                }
            }
        }

        public enum Comport_Model
        {
            ASCII,
            RTU
        }

        /// <summary>
        /// Computes the Modbus ASCII LRC over six data bytes taken from hex-character pairs at
        /// indices 1–12, skipping the ':' at index 0. It sums the bytes modulo 256 and returns the
        /// two's complement of the sum. Example: bytes 01 03 21 02 00 02 sum to 0x29, and (0x29 ^
        /// 0xFF) + 1 = 0xD7.
        /// </summary>
        private byte GET_LRC(byte[] iCommand)
        {
            // The return value is a byte, so the sum wraps at 256; the & 0xFF keeps each step in
            // range.
            byte ucLRC = 0;
            int len = 6;

            for (int i = 0; i < len; i++)
            {
                int temp1 = Hx2Chr(iCommand[i * 2 + 1]);
                int temp2 = Hx2Chr(iCommand[i * 2 + 2]);
                int temp = (temp1 << 4 | temp2);
                ucLRC = (byte)((ucLRC + temp) & 0xFF);
            }

            // Addition binds tighter than &, so this is ((sum ^ 0xFF) + 1) & 0xFF, the negation
            // modulo 256. This makes the data bytes plus the LRC total zero.
            ucLRC = (byte)((ucLRC ^ 0XFF) + 1 & 0xFF);
            return ucLRC;
        }

        /// <summary>
        /// Modbus CRC-16 (initial value 0xFFFF, reflected polynomial 0xA001). It covers every byte
        /// except the last two, which are the slots the caller fills with the result.
        /// </summary>
        private int GET_CRC(byte[] iCommand)
        {
            int wCRC = 0xFFFF;
            // The final two bytes are excluded because the CRC itself is written there, low byte
            // first.
            int len = iCommand.Length - 2;
            int temp;
            for (int i = 0; i < len; i++)
            {
                temp = iCommand[i];
                wCRC ^= temp;
                for (int j = 0; j < 8; j++)
                {
                    if ((wCRC & 0x01) > 0)
                    {
                        wCRC = (wCRC >> 1) ^ 0xA001;
                    }
                    else
                    {
                        wCRC >>= 1;
                    }
                }
            }
            return wCRC;
        }

        /// <summary>
        /// Uses the same CRC-16 as GET_CRC, but the caller gives the byte count. Custom frames
        /// place the CRC and tail bytes after the data, so the span cannot be found from the array
        /// length. value_count must not exceed the array length.
        /// </summary>
        private int GET_UNIQUE_CRC(byte[] iCommand, int value_count)
        {
            int wCRC = 0xFFFF;
            int len = value_count;
            int temp;
            for (int i = 0; i < len; i++)
            {
                temp = iCommand[i];
                wCRC ^= temp;
                for (int j = 0; j < 8; j++)
                {
                    if ((wCRC & 0x01) > 0)
                    {
                        wCRC = (wCRC >> 1) ^ 0xA001;
                    }
                    else
                    {
                        wCRC >>= 1;
                    }
                }
            }
            return wCRC;
        }

        /// <summary>
        /// Builds a 17-byte Modbus ASCII read request. Each binary field is split into nibbles and
        /// each nibble is sent as a hex character, high nibble first. Example: Parameter 0x2102
        /// becomes '2','1','0','2' at indices 5–8.
        /// </summary>
        public byte[] GetASCII_R_Packet(byte VFD_Address, short Parameter, short DataLength)
        {
            byte[] Packet_ASCII = new byte[17];
            Packet_ASCII[0] = (byte)ASCII_ComCode.Head;
            Packet_ASCII[1] = (Chr2Hx((byte)(VFD_Address >> 4)));
            Packet_ASCII[2] = (Chr2Hx((byte)(VFD_Address & 0xF)));
            Packet_ASCII[3] = Chr2Hx(0 & 0xF);  //3~6 modus command 03
            Packet_ASCII[4] = Chr2Hx((byte)Function_ComCode.Read & 0xF);  //3~6 modus command 03
            // The & 0xF masks off the sign bits that >> copies down from a negative short, so each
            // slot always receives one nibble.
            Packet_ASCII[5] = (Chr2Hx((byte)(Parameter >> 12 & 0xF)));
            Packet_ASCII[6] = (Chr2Hx((byte)(Parameter >> 8 & 0xF)));
            Packet_ASCII[7] = (Chr2Hx((byte)(Parameter >> 4 & 0xF)));
            Packet_ASCII[8] = (Chr2Hx((byte)(Parameter & 0xF)));
            Packet_ASCII[9] = (Chr2Hx((byte)(DataLength >> 12 & 0xF)));
            Packet_ASCII[10] = (Chr2Hx((byte)(DataLength >> 8 & 0xF)));
            Packet_ASCII[11] = (Chr2Hx((byte)(DataLength >> 4 & 0xF)));
            Packet_ASCII[12] = (Chr2Hx((byte)(DataLength & 0xF)));

            // Must run after indices 1–12 are filled, because GET_LRC reads exactly those
            // characters back.
            byte ucLRC = GET_LRC(Packet_ASCII);

            Packet_ASCII[13] = (Chr2Hx((byte)(ucLRC >> 4)));
            Packet_ASCII[14] = (Chr2Hx((byte)(ucLRC & 0xF)));
            Packet_ASCII[15] = (byte)ASCII_ComCode.END_CR;
            Packet_ASCII[16] = (byte)ASCII_ComCode.END_LF;

            return Packet_ASCII;
        }

        /// <summary>
        /// Builds an 8-byte Modbus RTU read request: address, 0x03, register and count big-endian,
        /// then the CRC. Example: address 1, Parameter 0x2102, DataLength 2 gives 01 03 21 02 00 02
        /// followed by the CRC.
        /// </summary>
        public byte[] GetRTU_R_Packet(byte VFD_Address, short Parameter, short DataLength)
        {
            byte[] Packet_RTU = new byte[8];
            Packet_RTU[0] = VFD_Address;
            Packet_RTU[1] = (byte)Function_ComCode.Read;
            Packet_RTU[2] = (byte)(Parameter >> 8);
            Packet_RTU[3] = (byte)(Parameter & 0xFF);
            Packet_RTU[4] = (byte)(DataLength >> 8);
            Packet_RTU[5] = (byte)(DataLength & 0xFF);

            int wCRC = GET_CRC(Packet_RTU);

            // Modbus RTU sends the CRC low byte first, unlike the big-endian data fields.
            Packet_RTU[6] = (byte)(wCRC & 0xFF);
            Packet_RTU[7] = (byte)(wCRC >> 8);

            return Packet_RTU;
        }

        /// <summary>
        /// Same layout as GetASCII_R_Packet, but with function 06. The value to write takes the
        /// nibble slots at indices 9–12 that hold the register count in a read.
        /// </summary>
        public byte[] GetASCII_W_Packet(byte VFD_Address, short Parameter, short Data)
        {
            byte[] Packet_ASCII = new byte[17];
            Packet_ASCII[0] = (byte)ASCII_ComCode.Head;
            Packet_ASCII[1] = (Chr2Hx((byte)(VFD_Address >> 4)));
            Packet_ASCII[2] = (Chr2Hx((byte)(VFD_Address & 0xF)));
            Packet_ASCII[3] = Chr2Hx(0 & 0xF);  //3~6 modus command 06
            // Function_ComCode.Write is 6, below 10, so Chr2Hx yields the single character '6'
            // without masking.
            Packet_ASCII[4] = Chr2Hx((byte)Function_ComCode.Write);  //3~6 modus command 06
            Packet_ASCII[5] = (Chr2Hx((byte)(Parameter >> 12 & 0xF)));
            Packet_ASCII[6] = (Chr2Hx((byte)(Parameter >> 8 & 0xF)));
            Packet_ASCII[7] = (Chr2Hx((byte)(Parameter >> 4 & 0xF)));
            Packet_ASCII[8] = (Chr2Hx((byte)(Parameter & 0xF)));
            Packet_ASCII[9] = (Chr2Hx((byte)(Data >> 12 & 0xF)));
            Packet_ASCII[10] = (Chr2Hx((byte)(Data >> 8 & 0xF)));
            Packet_ASCII[11] = (Chr2Hx((byte)(Data >> 4 & 0xF)));
            Packet_ASCII[12] = (Chr2Hx((byte)(Data & 0xF)));

            byte ucLRC = GET_LRC(Packet_ASCII);

            Packet_ASCII[13] = (Chr2Hx((byte)(ucLRC >> 4)));
            Packet_ASCII[14] = (Chr2Hx((byte)(ucLRC & 0xF)));
            Packet_ASCII[15] = (byte)ASCII_ComCode.END_CR;
            Packet_ASCII[16] = (byte)ASCII_ComCode.END_LF;

            return Packet_ASCII;
        }

        /// <summary>
        /// RTU counterpart of GetASCII_W_Packet: address, 0x06, register, then the 16-bit value
        /// big-endian and the CRC, 8 bytes in all.
        /// </summary>
        public byte[] GetRTU_W_Packet(byte VFD_Address, short Parameter, short Data)
        {
            byte[] Packet_RTU = new byte[8];
            Packet_RTU[0] = VFD_Address;
            Packet_RTU[1] = (byte)Function_ComCode.Write;
            Packet_RTU[2] = (byte)(Parameter >> 8);
            Packet_RTU[3] = (byte)(Parameter & 0xFF);
            Packet_RTU[4] = (byte)(Data >> 8);
            Packet_RTU[5] = (byte)(Data & 0xFF);

            int wCRC = GET_CRC(Packet_RTU);

            Packet_RTU[6] = (byte)(wCRC & 0xFF);
            Packet_RTU[7] = (byte)(wCRC >> 8);
            return Packet_RTU;
        }

        /// <summary>
        /// Custom read frame: head bytes, four zero reserved bytes, address at offset 7, function
        /// code, request, type, mode, big-endian start address, quantity, then Value from offset
        /// 15. The CRC and two tail bytes follow right after the last value byte.
        /// </summary>
        public byte[] GetUnique_R_Packet(byte VFD_Address, byte Requst, byte Type, byte Mode, short Start_Address, byte Quantity, List<byte> Value)
        {
            // Value.Count must be at most 1 + Quantity / 2, otherwise the CRC or tail writes below
            // index past the array and throw IndexOutOfRangeException. Example: Quantity 4 gives a
            // 22-byte array.
            byte[] Packet_RTU = new byte[20 + Quantity / 2];
            Packet_RTU[0] = (byte)Unique_ComCode.Head1;
            Packet_RTU[1] = (byte)Unique_ComCode.Head2;
            Packet_RTU[2] = (byte)Unique_ComCode.Head3;
            Packet_RTU[3] = (byte)Unique_ComCode.Reserved_Bytes;
            Packet_RTU[4] = (byte)Unique_ComCode.Reserved_Bytes;
            Packet_RTU[5] = (byte)Unique_ComCode.Reserved_Bytes;
            Packet_RTU[6] = (byte)Unique_ComCode.Reserved_Bytes;
            Packet_RTU[7] = VFD_Address;
            Packet_RTU[8] = (byte)Unique_ComCode.Function_Code;
            Packet_RTU[9] = Requst;
            Packet_RTU[10] = Type;
            Packet_RTU[11] = Mode;
            Packet_RTU[12] = (byte)((Start_Address >> 8) & 0xFF);
            Packet_RTU[13] = (byte)((Start_Address) & 0xFF);
            Packet_RTU[14] = Quantity;
            int value_count = Value.Count;
            for (int i = 0; i < value_count; i++)
            {
                Packet_RTU[15 + i] = Value[i];
            }
            //cal CRC
            int wCRC = GET_UNIQUE_CRC(Packet_RTU, 16 + Quantity / 2);
            // Placement follows Value.Count, not Quantity, so the CRC always sits directly after
            // the last value byte.
            Packet_RTU[14 + value_count +1] = (byte)(wCRC & 0xFF);
            Packet_RTU[14 + value_count +2] = (byte)(wCRC >> 8);
            Packet_RTU[14 + value_count +3] = (byte)Unique_ComCode.Tail1;
            Packet_RTU[14 + value_count +4] = (byte)Unique_ComCode.Tail2;

            return Packet_RTU;
        }

        /// <summary>
        /// Builds a Modbus function 0x08 (diagnostics) frame with sub-function 0x0000 and data 0x55
        /// 0xAA. In Modbus this sub-function asks the device to return the same data, so an
        /// identical reply shows the link works.
        /// </summary>
        public byte[] GetRTU_Detectbuf_Packet(byte VFD_Address)
        {
            byte[] Packet_RTU = new byte[8];
            Packet_RTU[0] = VFD_Address;
            Packet_RTU[1] = 0x08;
            Packet_RTU[2] = 0x00;
            Packet_RTU[3] = 0x00;
            Packet_RTU[4] = 0x55;
            Packet_RTU[5] = 0xAA;
            int wCRC = GET_CRC(Packet_RTU);
            Packet_RTU[6] = (byte)(wCRC & 0xFF);
            Packet_RTU[7] = (byte)(wCRC >> 8);
            return Packet_RTU;
        }

        /// <summary>
        /// Same frame as GetUnique_R_Packet, except offsets 3–7 carry identity bytes parsed from
        /// dev_code. This requires dev_code to be at least 24 characters long.
        /// </summary>
        public byte[] GetBurnInUnique_R_Packet(string dev_code, byte Requst, byte Type, byte Mode, short Start_Address, byte Quantity, List<byte> Value)
        {
            // The five characters from index 2 are the key into VFD_GlobalValue.BurnIn_O2_03; the
            // value found is stored as byte 4.
            int com = VFD_GlobalValue.BurnIn_O2_03[dev_code.Substring(2, 5)];
            // char + string is concatenation in C#. Example: dev_code[13] = '1' and "2345" give
            // "12345", so model is 12345 = 0x3039, stored as 0x30, 0x39. Non-digit characters make
            // Convert.ToInt32 throw FormatException.
            int model = Convert.ToInt32(dev_code[13] + dev_code.Substring(20, 4));
            byte[] Packet_RTU = new byte[20 + Quantity / 2];
            Packet_RTU[0] = (byte)Unique_ComCode.Head1;
            Packet_RTU[1] = (byte)Unique_ComCode.Head2;
            Packet_RTU[2] = (byte)Unique_ComCode.Head3;
            // Packs two decimal digit characters into one byte, high nibble then low nibble.
            // Example: '3' and '5' give 0x35. The maximum is 9 << 4 + 9 = 153, so Convert.ToByte
            // cannot overflow for digits.
            Packet_RTU[3] = Convert.ToByte((Convert.ToInt32(dev_code[1].ToString()) << 4) + Convert.ToInt32(dev_code[11].ToString()));
            Packet_RTU[4] = (byte)com;
            Packet_RTU[5] = Convert.ToByte((Convert.ToInt32(dev_code[9].ToString()) << 4) + Convert.ToInt32(dev_code[10].ToString()));
            // Only the low 16 bits of model are sent, big-endian, and the address byte is replaced
            // by its low byte.
            Packet_RTU[6] = (byte)((model >> 8) & 0xFF);
            Packet_RTU[7] = (byte)((model) & 0xFF);
            Packet_RTU[8] = (byte)Unique_ComCode.Function_Code;
            Packet_RTU[9] = Requst;
            Packet_RTU[10] = Type;
            Packet_RTU[11] = Mode;
            Packet_RTU[12] = (byte)((Start_Address >> 8) & 0xFF);
            Packet_RTU[13] = (byte)((Start_Address) & 0xFF);
            Packet_RTU[14] = Quantity;
            int value_count = Value.Count;
            for (int i = 0; i < value_count; i++)
            {
                Packet_RTU[15 + i] = Value[i];
            }
            //cal CRC
            int wCRC = GET_UNIQUE_CRC(Packet_RTU, 16 + Quantity / 2);
            Packet_RTU[14 + value_count +1] = (byte)(wCRC & 0xFF);
            Packet_RTU[14 + value_count +2] = (byte)(wCRC >> 8);
            Packet_RTU[14 + value_count +3] = (byte)Unique_ComCode.Tail1;
            Packet_RTU[14 + value_count +4] = (byte)Unique_ComCode.Tail2;

            return Packet_RTU;
        }

        /// <summary>
        /// Write variant of the burn-in frame: offset 14 is the register count, offset 15 the byte
        /// count Quantity * 2, and data starts at 16. Example: Quantity 2 with four value bytes
        /// gives a 24-byte array, the CRC over bytes 0–19, the CRC at 20–21 and the tails at 22–23.
        /// </summary>
        public byte[] GetBurnInUnique_W_Packet(string dev_code, byte Requst, byte Type, byte Mode, short Start_Address, byte Quantity, List<byte> Value)
        {
            int com = VFD_GlobalValue.BurnIn_O2_03[dev_code.Substring(2, 5)];
            int model = Convert.ToInt32(dev_code[13] + dev_code.Substring(20, 4));
            byte[] Packet_RTU = new byte[20 + Quantity * 2];
            Packet_RTU[0] = (byte)Unique_ComCode.Head1;
            Packet_RTU[1] = (byte)Unique_ComCode.Head2;
            Packet_RTU[2] = (byte)Unique_ComCode.Head3;
            Packet_RTU[3] = Convert.ToByte((Convert.ToInt32(dev_code[1].ToString()) << 4) + Convert.ToInt32(dev_code[11].ToString()));
            Packet_RTU[4] = (byte)com;
            Packet_RTU[5] = Convert.ToByte((Convert.ToInt32(dev_code[9].ToString()) << 4) + Convert.ToInt32(dev_code[10].ToString()));
            Packet_RTU[6] = (byte)((model >> 8) & 0xFF);
            Packet_RTU[7] = (byte)((model) & 0xFF);
            Packet_RTU[8] = (byte)Unique_ComCode.Function_Code;
            Packet_RTU[9] = Requst;
            Packet_RTU[10] = Type;
            Packet_RTU[11] = Mode;
            Packet_RTU[12] = (byte)((Start_Address >> 8) & 0xFF);
            Packet_RTU[13] = (byte)((Start_Address) & 0xFF);
            Packet_RTU[14] = Quantity;
            // The byte count is cast to byte, so Quantity above 127 wraps here.
            Packet_RTU[15] = (byte)((Quantity) * 2);
            int value_count = Value.Count;
            for (int i = 0; i < value_count; i++)
            {
                // Value.Count should equal Quantity * 2. Fewer bytes leave trailing zeros after
                // the tails, and more bytes overrun the array.
                Packet_RTU[16 + i] = Value[i];
            }
            //cal CRC
            int wCRC = GET_UNIQUE_CRC(Packet_RTU, 16 + Quantity * 2);
            Packet_RTU[15 + value_count + 1] = (byte)(wCRC & 0xFF);
            Packet_RTU[15 + value_count + 2] = (byte)(wCRC >> 8);
            Packet_RTU[15 + value_count + 3] = (byte)Unique_ComCode.Tail1;
            Packet_RTU[15 + value_count + 4] = (byte)Unique_ComCode.Tail2;


            return Packet_RTU;
        }

        /// <summary>
        /// Frame with only the 8-byte device header (head bytes plus dev_code identity) before
        /// caller-supplied data, then CRC and tails. The length is exactly 12 + data.Count, so any
        /// data length fits.
        /// </summary>
        public byte[] GetBurnInUnique_tool_Packet(string dev_code, List<byte> data)
        {
            int com = VFD_GlobalValue.BurnIn_O2_03[dev_code.Substring(2, 5)];
            int model = Convert.ToInt32(dev_code[13] + dev_code.Substring(20, 4));
            byte[] Packet_RTU = new byte[12 + data.Count];
            Packet_RTU[0] = (byte)Unique_ComCode.Head1;
            Packet_RTU[1] = (byte)Unique_ComCode.Head2;
            Packet_RTU[2] = (byte)Unique_ComCode.Head3;
            Packet_RTU[3] = Convert.ToByte((Convert.ToInt32(dev_code[1].ToString()) << 4) + Convert.ToInt32(dev_code[11].ToString()));
            Packet_RTU[4] = (byte)com;
            Packet_RTU[5] = Convert.ToByte((Convert.ToInt32(dev_code[9].ToString()) << 4) + Convert.ToInt32(dev_code[10].ToString()));
            Packet_RTU[6] = (byte)((model >> 8) & 0xFF);
            Packet_RTU[7] = (byte)((model) & 0xFF);
            int value_count = data.Count;
            for (int i = 0; i < value_count; i++)
            {
                Packet_RTU[8 + i] = data[i];
            }
            //cal CRC
            int wCRC = GET_UNIQUE_CRC(Packet_RTU, 8 + data.Count);
            Packet_RTU[7 + value_count + 1] = (byte)(wCRC & 0xFF);
            Packet_RTU[7 + value_count + 2] = (byte)(wCRC >> 8);
            Packet_RTU[7 + value_count + 3] = (byte)Unique_ComCode.Tail1;
            Packet_RTU[7 + value_count + 4] = (byte)Unique_ComCode.Tail2;


            return Packet_RTU;
        }

        /// <summary>
        /// Frame whose reserved bytes, station address, function code and request code all come
        /// from VFD_GlobalValue. Data starts at offset 10 and the total length is exactly 14 +
        /// data.Count. Each global is cast to byte, so only its low 8 bits are sent.
        /// </summary>
        public byte[] GetCopyUnit_R_Packet(List<byte> data)
        {
            byte[] Packet_RTU = new byte[14 + data.Count];
            Packet_RTU[0] = (byte)Unique_ComCode.Head1;
            Packet_RTU[1] = (byte)Unique_ComCode.Head2;
            Packet_RTU[2] = (byte)Unique_ComCode.Head3;
            Packet_RTU[3] = (byte)VFD_GlobalValue.Reserved[0];
            Packet_RTU[4] = (byte)VFD_GlobalValue.Reserved[1];
            Packet_RTU[5] = (byte)VFD_GlobalValue.Reserved[2];
            Packet_RTU[6] = (byte)VFD_GlobalValue.Reserved[3];
            Packet_RTU[7] = (byte)VFD_GlobalValue.Station_Address;
            Packet_RTU[8] = (byte)VFD_GlobalValue.Function_Code;
            Packet_RTU[9] = (byte)VFD_GlobalValue.Request_Code;
            int value_count = data.Count;
            for (int i = 0; i < value_count; i++)
            {
                Packet_RTU[10 + i] = data[i];
            }
            //cal CRC
            int wCRC = GET_UNIQUE_CRC(Packet_RTU, 10 + data.Count);
            Packet_RTU[9 + value_count + 1] = (byte)(wCRC & 0xFF);
            Packet_RTU[9 + value_count + 2] = (byte)(wCRC >> 8);
            Packet_RTU[9 + value_count + 3] = (byte)Unique_ComCode.Tail1;
            Packet_RTU[9 + value_count + 4] = (byte)Unique_ComCode.Tail2;

            return Packet_RTU;
        }

        /// <summary>
        /// Turns a nibble 0–15 into its uppercase hex character: 0–9 become '0'–'9' (+48), and
        /// 10–15 become 'A'–'F' (+55, so 10 gives 65, 'A').
        /// </summary>
        private byte Chr2Hx(byte chr)
        {
            if (chr > 9)
                return (byte)(chr + 55);
            else
                return (byte)(chr + 48);
        }

        /// <summary>
        /// Inverse of Chr2Hx for '0'–'9' and uppercase 'A'–'F'. Example: 'D' (68) gives 13.
        /// </summary>
        private int Hx2Chr(byte Hx)
        {
            if (Hx <= '9')
                return Hx - '0';
            else
                return Hx - 55;
        }

        private double[] Decoder(Int16[] iParameter, List<byte> iCommaand)
        {
            return null;
        }

        /// <summary>
        /// Looks the type code up in AnalysisType and applies its decoder. Example: Type 0x12 with
        /// value 65526 gives (65526 − 65536) × 0.1 = −1.0. A code not listed in TypeCode makes the
        /// Dictionary indexer throw KeyNotFoundException.
        /// </summary>
        public double DecoderPacketType(byte Type, int value)
        {
            return AnalysisType[Type].Invoke(value);
        }


        private static double decoder_0x00(int value)
        {
            return (double)value;
        }

        /// <summary>
        /// Signed 8-bit reading: values above 127 wrap negative, so 200 gives −56.
        /// </summary>
        private static double decoder_0x10(int value)
        {
            if (value > 127)
                return (double)(value - 256);
            else
                return (double)value;
        }

        private static double decoder_0x01(int value)
        {
            return (double)value;
        }

        /// <summary>
        /// Signed 16-bit reading: values above 32767 wrap negative, so 65535 gives −1.
        /// </summary>
        private static double decoder_0x11(int value)
        {
            if (value > 32767)
                return (double)(value - 65536);
            else
                return (double)value;
        }

        private static double decoder_0x02(int value)
        {
            return (double)value * 0.1;
        }

        /// <summary>
        /// Signed 16-bit value scaled by 0.1. Example: 65526 gives −10 × 0.1 = −1.0.
        /// </summary>
        private static double decoder_0x12(int value)
        {
            if (value > 32767)
                return (double)(value - 65536) * 0.1;
            else
                return (double)(value) * 0.1;
        }

        private static double decoder_0x03(int value)
        {
            return (double)value * 0.01;
        }

        /// <summary>
        /// Signed 16-bit value scaled by 0.01. Example: 65436 gives −100 × 0.01 = −1.0.
        /// </summary>
        private static double decoder_0x13(int value)
        {
            if (value > 32767)
                return (double)(value - 65536) * 0.01;
            else
                return (double)(value) * 0.01;
        }

        private static double decoder_0x04(int value)
        {
            return (double)value * 0.001;
        }

        /// <summary>
        /// Signed 16-bit value scaled by 0.001. Example: 64536 gives −1000 × 0.001 = −1.0.
        /// </summary>
        private static double decoder_0x14(int value)
        {
            if (value > 32767)
                return (double)(value - 65536) * 0.001;
            else
                return (double)(value) * 0.001;
        }

        private static double decoder_0x05(int value)
        {
            return (double)value * 0.0001;
        }

        /// <summary>
        /// Signed 16-bit value scaled by 0.0001. Example: 55536 gives −10000 × 0.0001 = −1.0.
        /// </summary>
        private static double decoder_0x15(int value)
        {
            if (value > 32767)
                return (double)(value - 65536) * 0.0001;
            else
                return (double)(value) * 0.0001;
        }

        private static double decoder_0x06(int value)
        {
            return (double)value;
        }

        private static double decoder_0x16(int value)
        {
            if (value > 2147483647)
                return (double)(value - 4294967296);
            else
                return (double)(value);
        }

        private static double decoder_0x07(int value)
        {
            return (double)value;
        }

        private static double decoder_0x17(int value)
        {
            if (value > 140737488355327)
                return (double)(value - 281474976710656);
            else
                return (double)(value);
        }
    }
}
