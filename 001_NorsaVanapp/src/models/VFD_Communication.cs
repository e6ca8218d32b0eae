/*
 * Talks to a drive over a serial link, using the shared port VFD_CommunicationCore.SPort for
 * normal work and VFD_GlobalValue.Tool_SPort for the burn-in and work-order tools. The link is
 * found by auto_detect_comport or auto_detect_OneComport, or opened by manu_connect or
 * Comport_Set. After that, ReadAll, getWorkingValue, WriteParameter, the keypad poll and the
 * status readers each send one request frame and wait for a reply. Each wait is a busy loop on
 * DateTime.Now.Ticks against VFD_GlobalValue.TimeOut, at 10,000,000 ticks per second. The global
 * flags tryConnect and readParameter keep the keypad poll quiet while a connect or a full read is
 * in progress. ParameterDot carries the per-address scale factors from the reads to
 * WriteParameter.
 */
using NorsaVan.app.controllers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO.Ports;
using System.Threading;
using System.Data;
using System.Management;

namespace NorsaVan.app.models
{   
    /// <summary>
    /// Holds no port of its own: every serial method works on the static ports, so two instances
    /// share the same link, while ParameterDot and the narrowed comport list belong to each
    /// instance.
    /// </summary>
    class VFD_Communication
    {
        /// <summary>
        /// Builds the request frames and decodes the replies. CheckConnect is static and creates
        /// its own instance.
        /// </summary>
        private VFD_CommunicationCore myComCore = new VFD_CommunicationCore();
        /// <summary>
        /// Baud rates the full sweeps try, in this order, so 9600 is tried first and 1200 last.
        /// </summary>
        private int[] baudrate = new int[] { 9600, 19200, 38400, 57600, 76800, 115200, 4800,2400,1200 };
        /// <summary>
        /// Each entry reads as: data bits, parity letter (N, E or O), stop bits, then A or R to
        /// pick the ASCII or RTU probe. For example "8E1R" means 8 data bits, even parity, one stop
        /// bit and the RTU probe. There are nine rates and twelve entries, so a full sweep makes
        /// 108 attempts per port.
        /// </summary>
        private string[] com_parameter = new string[] {"8N2R", "8N1R", "8E1R", "8O1R", "8N2A", "8N1A", "8E1A", "8O1A", "7N2A", "7N1A", "7E1A", "7O1A" };
        private static byte[] Detectbuf_rtu = new byte[] { 0x01, 0x08, 0x00, 0x00, 0x55, 0xAA, 0x5F, 0x24 };
        /// <summary>
        /// Sent as-is, all 14 bytes, for the combinations whose fourth character is A.
        /// </summary>
        private byte[] Detectbuf_ascii = new byte[] { 0x30,0x31,0x30,0x38,0x30,0x30,0x30,0x30,0x35,0x35,0x41,0x41,0x46,0x38};
        /// <summary>
        /// Filled once when the object is built. checkLorvezaUSBname may replace it with a single
        /// matching port, and that narrowed list is kept for later sweeps on the same instance.
        /// </summary>
        private string[] comport = SerialPort.GetPortNames();


        /// <summary>
        /// Maps a parameter address to the absolute scale factor the drive reported for it. ReadAll
        /// creates it anew, getWorkingValue adds entries for addresses 0x2200–0x22FF, and
        /// WriteParameter divides by it. It stays null until ReadAll has run.
        /// </summary>
        private Dictionary<int, double> ParameterDot; 

        private static bool b_compen = false;

        /// <summary>
        /// Serialises ReadAll, ReadVfdKeyPadData and GetKeyPadDisplay on the shared port. The other
        /// readers and writers do not take it.
        /// </summary>
        private object _lock = new object();
        private object _keypadlock = new object();

        /// <summary>
        /// Discards pending input only when the port is open, then closes it. Unique_connect relies
        /// on this to free the port before opening the tool port on the same name.
        /// </summary>
        public static void disconnect()
        {
            if (VFD_CommunicationCore.SPort.IsOpen)
            {
                VFD_CommunicationCore.SPort.DiscardInBuffer();
            }
            VFD_CommunicationCore.SPort.Close();
        }

        //-----------------------自動偵測是否盒子---------------------------
        private void checkLorvezaUSBname(VFD_DataStructure.ComPort port = null)
        {
            // Reset first, so the flag is true only when this scan finds a matching port.
            VFD_GlobalValue.VirtualComPort = false;

            // Asks WMI for Win32_SerialPort objects, which supply a readable Caption for each
            // DeviceID.
            using (var searcher = new ManagementObjectSearcher("SELECT * FROM WIN32_SerialPort"))
            {
                string[] portnames = SerialPort.GetPortNames();
                // The join keeps only names that appear both in the OS port list and in WMI,
                // formatted as "name - caption", for example "COM3 - Some Device".
                var ports = searcher.Get().Cast<ManagementBaseObject>().ToList();
                //尋找字串中"Caption"和"DeviceID"的"int"判斷顯示出是否有"USB LORVEZA"顯示
                var tList = (from n in portnames
                             join p in ports on n equals p["DeviceID"].ToString()
                             select n + " - " + p["Caption"]).ToList();
                //select 消除前綴處於消除後綴

                string prefix,postfix;
                // If several ports match, each one overwrites comport, so the last match wins.
                foreach (string s in tList)
                {
                    // The text before the first space is the port name, which is "COM3" in the
                    // example above.
                    prefix = s.Substring(0, s.IndexOf(" "));
                    // Everything after the first "-" and the space that follows it is the caption,
                    // which is "Some Device" in the example.
                    postfix = s.Substring(s.IndexOf("-") + 2, (s.Length- (s.IndexOf("-") + 2))); 
                    // Both substrings must be present, and the test is case-sensitive.
                    if (postfix.Contains("USB") &&  postfix.Contains("LORVEZA") )
                    {
                        comport = new String[] {  prefix };
                        // With no port given, any match sets VirtualComPort. With a port given,
                        // only a match on that same port name does.
                        if (port == null)
                        {
                            VFD_GlobalValue.VirtualComPort = true;
                        }
                        else
                        {
                            if (prefix.Equals(port.PortNumber))
                            {
                                VFD_GlobalValue.VirtualComPort = true;
                            }
                        }
                    }
                }
            }
        }
        //-----------------------自動偵測是否盒子---------------------------

        //----------------------------------------------auto connect
        public VFD_DataStructure.ComPort auto_detect_comport()
        {
            // Closed before anything else, because the name and framing of an open port are
            // reassigned on every attempt below.
            VFD_CommunicationCore.SPort.Close();
            // May narrow comport to one port, which shortens both sweeps below.
            checkLorvezaUSBname(null);

            // These limits apply to blocking calls. The reply loops below read only what
            // BytesToRead reports, so they are bounded by TimeOut instead.
            VFD_CommunicationCore.SPort.ReadTimeout = 3000;
            VFD_CommunicationCore.SPort.WriteTimeout = 3000;
            //com port

            //-------------------- 自動偵測 GUI預設倍率------------------------
            try
            {
                // First pass: each port is tried only at 9600 baud with 8N2 framing and the RTU
                // probe, before the slow full sweep.
                for (int i = 0; i < comport.Length; i++)
                {
                    VFD_CommunicationCore.SPort.Close();
                    VFD_CommunicationCore.SPort.PortName = comport[i];
                    // Same framing as the entry "8N2R", which is the value reported back on
                    // success.
                    VFD_CommunicationCore.SPort.BaudRate = 9600;
                    VFD_CommunicationCore.SPort.DataBits = Convert.ToInt16("8N2R".Substring(0, 1));
                    VFD_CommunicationCore.SPort.StopBits = StopBits.Two;
                    VFD_CommunicationCore.SPort.Parity = Parity.None;

                    try
                    {
                        // If Open or Write throws (port busy or missing), the inner catch closes
                        // the port and the loop moves to the next port.
                        VFD_CommunicationCore.SPort.Open();
                        Console.WriteLine(" PortName: " + VFD_CommunicationCore.SPort.PortName + " Baudrate: " + Convert.ToString(VFD_CommunicationCore.SPort.BaudRate) + " Databit: " + Convert.ToString(VFD_CommunicationCore.SPort.DataBits) + " Stopbit: " + VFD_CommunicationCore.SPort.StopBits + " Parity: " + VFD_CommunicationCore.SPort.Parity);
                        // Addressed to VFD_GlobalValue.VFD_Address, so a drive at another address
                        // will not answer as expected.
                        byte[] detectbuf_packet = myComCore.GetRTU_Detectbuf_Packet(VFD_GlobalValue.VFD_Address);
                        VFD_CommunicationCore.SPort.Write(detectbuf_packet, 0, 8);
                        // This pass waits for whatever TimeOut already holds; only the second pass
                        // sets it.
                        long tick1 = DateTime.Now.Ticks;
                        List<byte> RTU_packet_again = new List<byte>();
                        // Collects bytes until at least 8 have arrived or the tick difference
                        // passes TimeOut. One read can add several bytes, so the count may go past
                        // 8.
                        while(RTU_packet_again.Count < 8)
                        {
                            long tick2 = DateTime.Now.Ticks;
                            if (tick2 - tick1 > VFD_GlobalValue.TimeOut)
                            {
                                break;
                            }

                            // Reads only what has already arrived. A count of 0 skips the read
                            // (Mono's Read waits for data even then) and spins the loop again.
                            int available = VFD_CommunicationCore.SPort.BytesToRead;
                            if (available == 0) continue;
                            byte[] data = new byte[available];
                            VFD_CommunicationCore.SPort.Read(data, 0, available);
                            for (int j = 0; j < available; j++)
                            {
                                RTU_packet_again.Add(data[j]);
                            }
                        }
                        // Accepted only on exactly 8 bytes whose first byte is the configured
                        // address and whose second byte is 0x08.
                        if (RTU_packet_again.Count == 8)
                        {
                            if (RTU_packet_again[0] == VFD_GlobalValue.VFD_Address && RTU_packet_again[1] == 0x08 )
                            {
                                Console.WriteLine("Success!!!");
                                // The port is left open on success, so the caller can use it
                                // straight away.
                                VFD_DataStructure.ComPort tmpcnn = new VFD_DataStructure.ComPort("RS-485", VFD_CommunicationCore.SPort.PortName, VFD_CommunicationCore.SPort.BaudRate.ToString(), "8N2R");
                                VFD_CommunicationCore.SPort.DiscardInBuffer();
                                return tmpcnn;
                            }
                            else
                            {
                                // A wrong reply is thrown away so it cannot be mixed into the next
                                // attempt's bytes.
                                VFD_CommunicationCore.SPort.DiscardInBuffer();
                            }
                        }
                    }
                    catch
                    {
                        VFD_CommunicationCore.SPort.Close();
                    }
                }
            }
            catch
            {
                VFD_CommunicationCore.SPort.Close();
            }
            //-------------------- 自動偵測 GUI預設倍率------------------------
            //-------------------- 自動偵測 倍率 顏色 ------------------------
            for (int i = 0; i < comport.Length; i++)
            {
                // Second pass: every port, every rate, every framing entry, in that order.
                // Unanswered attempts wait 0.25 s each, so a silent port costs at least about 27
                // s.
                for (int j = 0; j < baudrate.Length; j++)
                {
                    for (int color = 0; color < com_parameter.Length; color++)
                    {

                        VFD_CommunicationCore.SPort.Close();
                        VFD_CommunicationCore.SPort.PortName = comport[i];
                        VFD_CommunicationCore.SPort.BaudRate = baudrate[j];
                        // The first character of the entry gives the data bits, 7 or 8.
                        VFD_CommunicationCore.SPort.DataBits = Convert.ToInt16(com_parameter[color].Substring(0, 1));
                        // The third character gives the stop bits. Any other character would keep
                        // the value from the previous attempt.
                        switch (com_parameter[color].Substring(2, 1))
                        {
                            case "1":
                                {
                                    VFD_CommunicationCore.SPort.StopBits = StopBits.One;
                                } break;
                            case "2":
                                {
                                    VFD_CommunicationCore.SPort.StopBits = StopBits.Two;
                                } break;
                        }
                        // The second character gives the parity.
                        switch (com_parameter[color].Substring(1, 1))
                        {
                            case "N": { VFD_CommunicationCore.SPort.Parity = Parity.None; } break;
                            case "O": { VFD_CommunicationCore.SPort.Parity = Parity.Odd; } break;
                            case "E": { VFD_CommunicationCore.SPort.Parity = Parity.Even; } break;
                        }

                        try
                        {
                            VFD_CommunicationCore.SPort.Open();
                            Console.WriteLine(" PortName: " + VFD_CommunicationCore.SPort.PortName + " Baudrate: " + Convert.ToString(VFD_CommunicationCore.SPort.BaudRate) + " Databit: " + Convert.ToString(VFD_CommunicationCore.SPort.DataBits) + " Stopbit: " + VFD_CommunicationCore.SPort.StopBits + " Parity: " + VFD_CommunicationCore.SPort.Parity);
                            //connect

                            if (com_parameter[color].Substring(3, 1).Equals("A"))
                            {
                                // The ASCII entries send the fixed 14-byte buffer, but the reply
                                // is still judged by the same 8-byte check as RTU.
                                VFD_CommunicationCore.SPort.Write(Detectbuf_ascii, 0, 14);
                                
                            }
                            else if (com_parameter[color].Substring(3, 1).Equals("R"))
                            {
                                // Built fresh on each attempt from the configured address.
                                byte[] detectbuf_packet = myComCore.GetRTU_Detectbuf_Packet(VFD_GlobalValue.VFD_Address);
                                VFD_CommunicationCore.SPort.Write(detectbuf_packet, 0, 8);


                                
                            }
                            // 2,500,000 ticks, or 0.25 s, per attempt during the sweep.
                            VFD_GlobalValue.TimeOut = 2500000;

                            // Same collection loop as in the first pass. It is a busy spin that
                            // polls BytesToRead with no sleep.
                            long tick1 = DateTime.Now.Ticks;
                            List<byte> RTU_packet_again = new List<byte>();
                            while (RTU_packet_again.Count < 8)
                            {
                                long tick2 = System.DateTime.Now.Ticks;
                                if (tick2 - tick1 > VFD_GlobalValue.TimeOut)
                                {
                                    break;
                                }

                                int available = VFD_CommunicationCore.SPort.BytesToRead;
                                if (available == 0) continue;
                                byte[] data = new byte[available];
                                VFD_CommunicationCore.SPort.Read(data, 0, available);
                                for (int k = 0; k < available; k++)
                                {
                                    RTU_packet_again.Add(data[k]);
                                }
                            }
                            if (RTU_packet_again.Count == 8)//EB 0C 01 E3 00 01 00 00 00 46 BD 03 84 07 00 00 01 00 00 00 9E 5E 
                            {
                                // Same test as in the first pass: configured address in byte 0 and
                                // 0x08 in byte 1.
                                if (RTU_packet_again[0] == VFD_GlobalValue.VFD_Address && RTU_packet_again[1] == 0x08 )
                                {

                                    Console.WriteLine("Success!!!");
                                    // The framing string reported back is the entry that worked,
                                    // for example "8E1R", and manu_connect and Comport_Set later
                                    // parse it.
                                    VFD_DataStructure.ComPort tmpcnn = new VFD_DataStructure.ComPort("RS-485", VFD_CommunicationCore.SPort.PortName, VFD_CommunicationCore.SPort.BaudRate.ToString(), com_parameter[color]);
                                    // After detection the wait is raised: 10,000,000 ticks (1 s)
                                    // below 9600 baud, otherwise 5,000,000 ticks (0.5 s).
                                    if(VFD_CommunicationCore.SPort.BaudRate < 9600) 
                                        VFD_GlobalValue.TimeOut = 10000000;
                                    else
                                        VFD_GlobalValue.TimeOut = 5000000;
                                    VFD_CommunicationCore.SPort.DiscardInBuffer();
                                    return tmpcnn;
                                }
                                else
                                {
                                    VFD_CommunicationCore.SPort.DiscardInBuffer();
                                }
                            }
                        }
                        catch
                        {
                            // Failures are silent here. The port is closed and the next
                            // combination is tried.
                            VFD_CommunicationCore.SPort.Close();
                        }

                    }
                }
            }
            // Reached only when nothing answered. The port is left closed and null tells the
            // caller so.
            VFD_CommunicationCore.SPort.Close();
            return null;

        }

        /// <summary>
        /// Runs the same rate-by-framing sweep as the second pass above, but on the one named port
        /// only. It does not run the 9600 pre-pass or the WMI scan.
        /// </summary>
        public VFD_DataStructure.ComPort auto_detect_OneComport(object portName)
        {
            // Closed first, because the port name is set below and an open port takes no new name.
            VFD_CommunicationCore.SPort.Close();
            VFD_CommunicationCore.SPort.ReadTimeout = 3000;
            VFD_CommunicationCore.SPort.WriteTimeout = 3000;
            //-------------------- 自動偵測 倍率 顏色 ------------------------
            try
            {
                    // There is no try around each attempt here, so the first Open or Write that
                    // throws ends the whole sweep through the outer catch and returns null.
                    for (int j = 0; j < baudrate.Length; j++)
                    {
                        for (int color = 0; color < com_parameter.Length; color++)
                        {
                            VFD_CommunicationCore.SPort.Close();
                            VFD_CommunicationCore.SPort.PortName = portName.ToString();
                            VFD_CommunicationCore.SPort.BaudRate = baudrate[j];
                            VFD_CommunicationCore.SPort.DataBits = Convert.ToInt16(com_parameter[color].Substring(0, 1));
                            switch (com_parameter[color].Substring(2, 1))
                            {
                                case "1":
                                    {
                                        VFD_CommunicationCore.SPort.StopBits = StopBits.One;
                                    } break;
                                case "2":
                                    {
                                        VFD_CommunicationCore.SPort.StopBits = StopBits.Two;
                                    } break;
                            }
                            switch (com_parameter[color].Substring(1, 1))
                            {
                                case "N": { VFD_CommunicationCore.SPort.Parity = Parity.None; } break;
                                case "O": { VFD_CommunicationCore.SPort.Parity = Parity.Odd; } break;
                                case "E": { VFD_CommunicationCore.SPort.Parity = Parity.Even; } break;
                            }
                            // The port must exist and be free here. If not, the exception jumps
                            // straight to the outer catch.
                            VFD_CommunicationCore.SPort.Open();

                            Console.WriteLine(" PortName: " + VFD_CommunicationCore.SPort.PortName + " Baudrate: " + Convert.ToString(VFD_CommunicationCore.SPort.BaudRate) + " Databit: " + Convert.ToString(VFD_CommunicationCore.SPort.DataBits) + " Stopbit: " + VFD_CommunicationCore.SPort.StopBits + " Parity: " + VFD_CommunicationCore.SPort.Parity);

                            //connect

                            if (com_parameter[color].Substring(3, 1).Equals("A"))
                            {

                                VFD_CommunicationCore.SPort.Write(Detectbuf_ascii, 0, 14);

                            }
                            else if (com_parameter[color].Substring(3, 1).Equals("R"))
                            {
                                byte[] detectbuf_packet = myComCore.GetRTU_Detectbuf_Packet(VFD_GlobalValue.VFD_Address);
                                VFD_CommunicationCore.SPort.Write(detectbuf_packet, 0, 8);
                            }
                            // 0.25 s per attempt, as in auto_detect_comport.
                            VFD_GlobalValue.TimeOut = 2500000;
                            long tick1 = DateTime.Now.Ticks;
                            List<byte> RTU_packet_again = new List<byte>();
                            while (RTU_packet_again.Count < 8)
                            {
                                long tick2 = System.DateTime.Now.Ticks;
                                if (tick2 - tick1 > VFD_GlobalValue.TimeOut)
                                {
                                    break;
                                }

                                int available = VFD_CommunicationCore.SPort.BytesToRead;
                                if (available == 0) continue;
                                byte[] data = new byte[available];
                                VFD_CommunicationCore.SPort.Read(data, 0, available);
                                for (int k = 0; k < available; k++)
                                {
                                    RTU_packet_again.Add(data[k]);
                                }
                            }
                            // Success is judged and the timeout chosen as in auto_detect_comport,
                            // so the two methods leave the same state behind.
                            if (RTU_packet_again.Count == 8)//EB 0C 01 E3 00 01 00 00 00 46 BD 03 84 07 00 00 01 00 00 00 9E 5E 
                            {
                                if (RTU_packet_again[0] == VFD_GlobalValue.VFD_Address && RTU_packet_again[1] == 0x08 )
                                {

                                    Console.WriteLine("Success!!!");
                                    VFD_DataStructure.ComPort tmpcnn = new VFD_DataStructure.ComPort("RS-485", VFD_CommunicationCore.SPort.PortName, VFD_CommunicationCore.SPort.BaudRate.ToString(), com_parameter[color]);
                                    if (VFD_CommunicationCore.SPort.BaudRate < 9600)
                                        VFD_GlobalValue.TimeOut = 10000000;
                                    else
                                        VFD_GlobalValue.TimeOut = 5000000;
                                    VFD_CommunicationCore.SPort.DiscardInBuffer();
                                    return tmpcnn;
                                }
                                else
                                {
                                    VFD_CommunicationCore.SPort.DiscardInBuffer();
                                }
                            }
                        }
                    }
            }
            catch
            {
                // Either path ends with the port closed and null returned.
                VFD_CommunicationCore.SPort.Close();
            }
            VFD_CommunicationCore.SPort.Close();
            return null;

        }

        //----------------------------------------------manual connect
        public VFD_DataStructure.ConnectStatus manu_connect(VFD_DataStructure.ConnectMethod connect_method, object connect_data)
        {
            // Declared outside the try so the length can be logged at the end even when the switch
            // falls through.
            List<byte> RTU_packet_again = new List<byte>();

            try
            {
                // Only ComPort does any work. Every other method falls to the final ConnectError
                // with the port closed.
                switch (connect_method)
                {
                    case VFD_DataStructure.ConnectMethod.ComPort:
                        {
                            // While this flag is set, ReadVfdKeyPadData skips its keypad poll.
                            // Every exit through the ComPort branch or the catch clears it.
                            VFD_GlobalValue.tryConnect = true;
                            // Sleeps 10 ms before touching the port.
                            Thread.Sleep(10);
                            if (VFD_CommunicationCore.SPort.IsOpen) 
                            {
                                VFD_CommunicationCore.SPort.Close();
                            }
                            VFD_CommunicationCore.SPort.ReadTimeout = 3000;
                            VFD_CommunicationCore.SPort.WriteTimeout = 3000;
                            // connect_data must be a ComPort for this method. Any other type makes
                            // the cast throw, which is reported as ConnectError.
                            VFD_DataStructure.ComPort cp = (VFD_DataStructure.ComPort)connect_data;
                            VFD_CommunicationCore.SPort.PortName = cp.PortNumber;
                            VFD_CommunicationCore.SPort.BaudRate = Convert.ToInt32(cp.BaudRate);
                            // ExtraSetting is parsed like an entry of com_parameter, for example
                            // "8E1R", but only the first three characters are used here.
                            VFD_CommunicationCore.SPort.DataBits = Convert.ToInt32(cp.ExtraSetting.Substring(0, 1));

                            if (cp.ExtraSetting.Substring(1, 1).Equals("N"))
                            {
                                VFD_CommunicationCore.SPort.Parity = Parity.None;
                            }
                            if (cp.ExtraSetting.Substring(1, 1).Equals("E"))
                            {
                                VFD_CommunicationCore.SPort.Parity = Parity.Even;
                            }
                            if (cp.ExtraSetting.Substring(1, 1).Equals("O"))
                            {
                                VFD_CommunicationCore.SPort.Parity = Parity.Odd;
                            }
                            if (cp.ExtraSetting.Substring(2, 1).Equals("1"))
                            {
                                VFD_CommunicationCore.SPort.StopBits = StopBits.One;
                            }
                            if (cp.ExtraSetting.Substring(2, 1).Equals("2"))
                            {
                                VFD_CommunicationCore.SPort.StopBits = StopBits.Two;
                            }
                            //connect
                            VFD_CommunicationCore.SPort.Open();
                            // The wait is set before the probe: 1 s below 9600 baud, otherwise 0.5
                            // s.
                            if (VFD_CommunicationCore.SPort.BaudRate < 9600)
                                VFD_GlobalValue.TimeOut = 10000000;
                            else
                                VFD_GlobalValue.TimeOut = 5000000;
                            byte[] detectbuf_packet = myComCore.GetRTU_Detectbuf_Packet(VFD_GlobalValue.VFD_Address);
                            // Stale bytes are dropped before the probe so they are not counted as
                            // its reply.
                            VFD_CommunicationCore.SPort.DiscardInBuffer();
                            VFD_CommunicationCore.SPort.Write(detectbuf_packet, 0, 8);
                            int Count = VFD_CommunicationCore.SPort.BytesToRead;

                            // Collects until at least 8 bytes arrive or the wait runs out. Because
                            // one read can bring many bytes, the total can be larger than 8.
                            long tick1 = DateTime.Now.Ticks;
                            while (RTU_packet_again.Count < 8)
                            {
                                long tick2 = DateTime.Now.Ticks;
                                if (tick2 - tick1 > VFD_GlobalValue.TimeOut)
                                {
                                    break;
                                }

                                int available = VFD_CommunicationCore.SPort.BytesToRead;
                                if (available == 0) continue;
                                byte[] data = new byte[available];
                                VFD_CommunicationCore.SPort.Read(data, 0, available);
                                for (int j = 0; j < available; j++)
                                {
                                    RTU_packet_again.Add(data[j]);
                                }
                            }
                            // Cleared before the result is judged, so the keypad poll can resume.
                            VFD_GlobalValue.tryConnect = false;
                            // Only the reply length is checked here, not its content. Exactly 8
                            // bytes, or exactly 28 when one read brought that many, counts as
                            // connected.
                            if (RTU_packet_again.Count == 8)
                            {
                                // Rescans the USB captions with the chosen port, so VirtualComPort
                                // is set only if this port is the matching one.
                                checkLorvezaUSBname(cp);
                                return VFD_DataStructure.ConnectStatus.ConnectSuccess;
                            } else if (RTU_packet_again.Count == 28)
                            {
                                // The 28-byte case skips the USB rescan, so VirtualComPort keeps
                                // whatever value it had.
                                return VFD_DataStructure.ConnectStatus.ConnectSuccess;
                            }
                            // Any other length falls through to the logging, close and
                            // ConnectError below.
                            break;

                        }
                    // These methods are accepted by the switch but do nothing, so they end in
                    // ConnectError.
                    case VFD_DataStructure.ConnectMethod.DirectConnect:
                    case VFD_DataStructure.ConnectMethod.Ethernet:
                    default:
                        {
                            break;
                        }
                }
            }
            catch(Exception ex) 
            {
                // Any exception, whether from the cast, Open or Write, clears tryConnect and
                // closes the port before returning the error.
                Console.WriteLine(ex);
                VFD_GlobalValue.tryConnect = false;
                VFD_CommunicationCore.SPort.Close();
                return VFD_DataStructure.ConnectStatus.ConnectError;
            }
            // Logs how many bytes arrived, which is 0 when nothing answered.
            Console.WriteLine(RTU_packet_again.Count);
            VFD_CommunicationCore.SPort.Close();
            return VFD_DataStructure.ConnectStatus.ConnectError;
        }

        //----------------------------------------------check connect
        public static bool CheckConnect()
        {
            // Static, so it can be called while another read holds _lock. It uses the port as it
            // is and does not open it.
            try
            {
                // The probe goes to the configured address, and its echo is checked against it.
                byte[] probe = new VFD_CommunicationCore().GetRTU_Detectbuf_Packet(VFD_GlobalValue.VFD_Address);
                VFD_CommunicationCore.SPort.Write(probe, 0, 8);
                // A fixed 100 ms pause, then only what has arrived by then is read. There is no
                // loop, so a slower reply makes the check fail.
                Thread.Sleep(100);
                int Count = VFD_CommunicationCore.SPort.BytesToRead;
                byte[] Packet_again = new byte[Count];
                VFD_CommunicationCore.SPort.Read(Packet_again, 0, Count);
                // Anything but exactly 8 bytes returns false. If 8 bytes fail the content test,
                // control reaches the last return false.
                if (Count == 8)
                {
                    // Besides the address and 0x08, the last two bytes must equal the probe's last
                    // two, so the reply must echo the probe's checksum.
                    if (Packet_again[0] == VFD_GlobalValue.VFD_Address && Packet_again[1] == 0x08 && Packet_again[6] == probe[6] && Packet_again[7] == probe[7])
                    {
                        return true;
                    }
                }
                else
                {
                    return false;
                }   
            }
            catch(Exception ex)
            {
                Console.WriteLine("CheckConnect is fail:" + ex.Message);
                return false;
            }
            return false;
        }

        //----------------------------------------------讀取所有參數值 A0-0* 傳全部參數的檔
        public List<VFD_DataStructure.data_cell> ReadAll(DataTable parameters)
        {

            VFD_GlobalValue.readParameter = true;          //在讀所有參數值時 控制其餘function讀值為過 防止鎖port衝突
            ParameterDot = new Dictionary<int, double>();  //宣告空字典做子參數倍率容器

            // Gets one entry per row that the drive answered or that failed the header test. If
            // the method stops early, it holds the rows done so far.
            List<VFD_DataStructure.data_cell> camboxParameter = new List<VFD_DataStructure.data_cell>();

            // Loaded but passed on only to correctParCell, which does not read it.
            DataTable parameter_options = VFD_Database.getAllData(VFD_Database.Table.PARAMETER_OPTIONS);
            // Forced to RTU, so the switch below takes the RTU branch for every row.
            VFD_CommunicationCore.comport_model = VFD_CommunicationCore.Comport_Model.RTU;

            string[] portname = SerialPort.GetPortNames();
            // With no serial ports on the machine there is nothing to talk to, so an empty list is
            // returned.
            if (portname.Length == 0)
            {
                VFD_GlobalValue.readParameter = false;
                return camboxParameter;
            }

            // Any exception in the loop leaves the flag cleared and returns the rows read up to
            // that point.
            try
            {
                // Held for the whole parameter list, so the keypad poll waits until every row is
                // done.
                lock (_lock)
                {
                    for (int i = 0; i < parameters.Rows.Count; i++) //參數單位全部拿出來做倍率
                    {

                        // addr_mapped must be a string of at least six characters. Characters 2 to
                        // 5 are read as hex, so "0x0102" gives 0x0102, which is 258.
                        String Addr = (String)parameters.Rows[i]["addr_mapped"];
                        // The same number is the request address and the key in ParameterDot.
                        int parameter = Convert.ToInt32(Addr.Substring(2, 4), 16);

                        //-------將全部參數值和倍率讀出來-------
                        switch (VFD_CommunicationCore.comport_model)    //強制rs485
                        {
                            // Never reached here, because comport_model was set to RTU above. A
                            // row in this branch would be skipped with no entry.
                            case VFD_CommunicationCore.Comport_Model.ASCII:   // RS-232
                                {    
                                    continue;
                                }
                            case VFD_CommunicationCore.Comport_Model.RTU:     // RS-485
                                {
                                    // A single zero byte is the payload the request builder is
                                    // given for a read.
                                    List<byte> tmpList = new List<byte>();
                                    tmpList.Add(0x00);
                                    // The same request shape is used by getWorkingValue and
                                    // getParDot, and all three expect a reply of at least 27
                                    // bytes.
                                    byte[] buf = myComCore.GetUnique_R_Packet(VFD_GlobalValue.VFD_Address, 0x08, 0, 0, (short)parameter, 0x00, tmpList);
                                    // Leftover bytes from the previous row are dropped so they are
                                    // not taken as part of this reply.
                                    VFD_CommunicationCore.SPort.DiscardInBuffer();
                                    VFD_CommunicationCore.SPort.Write(buf, 0, buf.Length);

                                    long tick1 = System.DateTime.Now.Ticks;
                                    List<byte> Packet_again = new List<byte>();
                                    // Unlike the connect probes, this loop does not give up on a
                                    // timeout. It returns only when CheckConnect fails; otherwise
                                    // it resends and waits again.
                                    while (Packet_again.Count < 27)
                                    {
                                        long tick2 = System.DateTime.Now.Ticks;
                                        if (tick2 - tick1 > VFD_GlobalValue.TimeOut)
                                        {
                                            // Pauses 10 ms, then probes the link. The probe's own
                                            // 8-byte echo is discarded by the DiscardInBuffer
                                            // before the resend.
                                            Thread.Sleep(10);
                                            // If CheckConnect fails, the method returns early.
                                            if (!CheckConnect()) //if(false) 就當機
                                            {
                                                VFD_GlobalValue.readParameter = false;
                                                return camboxParameter;
                                            }
                                            Console.WriteLine("重傳");
                                            // The partial reply is dropped, so the next count
                                            // starts from a clean buffer.
                                            Packet_again.Clear();
                                            VFD_CommunicationCore.SPort.DiscardInBuffer();
                                            VFD_CommunicationCore.SPort.Write(buf, 0, buf.Length);
                                            Thread.Sleep(10);
                                            tick1 = System.DateTime.Now.Ticks; //讀不到TimeOut重傳，要把時間歸0
                                        }

                                        int available = VFD_CommunicationCore.SPort.BytesToRead;
                                        if (available == 0) continue;
                                        byte[] data = new byte[available];
                                        VFD_CommunicationCore.SPort.Read(data, 0, available);
                                        for (int j = 0; j < available; j++)
                                        {
                                            Packet_again.Add(data[j]);
                                        }
                                    }
                                    String s = "";
                                    foreach (byte b in Packet_again)
                                    {
                                        s += Convert.ToString(b) + " ";
                                    }

                                    // A reply is accepted only if its first two bytes are 0x4C and
                                    // 0x54. Anything else becomes a "NULL" cell rather than an
                                    // error.
                                    if (Packet_again[0] == 0x4C && Packet_again[1] == 0x54)
                                    {
                                       // When bytes 12 and 13 are 11 and 129, the type byte 10 is
                                       // forced to 1 before anything is decoded. getWorkingValue
                                       // and getParDot apply the same override so they decode the
                                       // same way.
                                       if((Packet_again[12] == 11) && (Packet_again[13] == 129))
                                         Packet_again[10] = 1;
                                        // Decoding a raw value of 1 with this type gives the size
                                        // of one count, that is, the scale factor for the address.
                                        double Dot1 = myComCore.DecoderPacketType(Packet_again[10], (1));

                                        // Stored without its sign, because WriteParameter divides
                                        // by it.
                                        Dot1 = Math.Abs(Dot1);

                                        // Add throws if a row repeats an address. The catch then
                                        // ends the read with the rows done so far.
                                        ParameterDot.Add(parameter, Dot1);
                                        // Gets the decoded values from bytes 21–22 and 19–20 of
                                        // the same reply.
                                        VFD_DataStructure.data_cell tmpdata = correctParCell(parameters, i, parameter_options, Packet_again); //目前camboxParameter是要顯示在表單預設值裡

                                        camboxParameter.Add(tmpdata);

                                    }
                                    else
                                    {
                                        // Keeps the list aligned with the rows: a bad reply still
                                        // gives one entry, with "NULL" values.
                                        VFD_DataStructure.data_cell tmpdata = errorParCell(parameters, i);

                                        camboxParameter.Add(tmpdata);
                                    }
                                } break;
                            default:
                                break;
                        }

                    }
                    // Cleared before returning so the keypad poll and other readers can run again.
                    VFD_GlobalValue.readParameter = false;
                    return camboxParameter;
                }
                
            }
            catch (Exception ex)
            {
                // Same cleanup as the normal exit. The caller cannot tell a partial list from a
                // complete one.
                VFD_GlobalValue.readParameter = false;

                return camboxParameter;
            }
         }

        //----------------------------------------------讀取單一參數實際值
        public double getWorkingValue(int parameter)
        {
            // Opens the port with whatever settings it last had if it is closed. An Open that
            // throws here is not caught.
            if (!VFD_CommunicationCore.SPort.IsOpen)
            {
                VFD_CommunicationCore.SPort.Open();
            }
            List<byte> tmpList = new List<byte>();
            tmpList.Add(0x00);
            // Same request as in ReadAll, but sent once with no resend.
            byte[] buf = myComCore.GetUnique_R_Packet(VFD_GlobalValue.VFD_Address, 0x08, 0, 0, (short)parameter, 0x00, tmpList);
            try
            { 
                VFD_CommunicationCore.SPort.DiscardInBuffer();
                VFD_CommunicationCore.SPort.Write(buf, 0, buf.Length);
                long tick1 = System.DateTime.Now.Ticks;
                List<byte> Packet_again = new List<byte>();
                // Waits for at least 27 bytes. A timeout returns 0.0, which a caller cannot tell
                // apart from a real zero.
                while (Packet_again.Count < 27)
                {
                    long tick2 = System.DateTime.Now.Ticks;
                    if (tick2 - tick1 > VFD_GlobalValue.TimeOut)
                    {
                        return 0.0;
                    }
                    int available = VFD_CommunicationCore.SPort.BytesToRead;
                    if (available == 0) continue;
                    byte[] data = new byte[available];
                    VFD_CommunicationCore.SPort.Read(data, 0, available);
                    for (int j = 0; j < available; j++)
                    {
                        Packet_again.Add(data[j]);
                    }
                }

                String s = "";
                foreach (byte b in Packet_again)
                {
                    s += Convert.ToString(b) + " ";
                }

                // Only a reply starting with 0x4C, 0x54 is decoded. Any other reply gives 0.0.
                if (Packet_again[0] == 0x4C && Packet_again[1] == 0x54)
                {
                    // The type byte is overridden first, as in ReadAll, so the cached factor is
                    // the one the value is decoded with.
                    if ((Packet_again[12] == 11) && (Packet_again[13] == 129))
                        Packet_again[10] = 1;
                    // Addresses 0x2200–0x22FF that ReadAll did not cache get their scale factor
                    // cached now, so WriteParameter can scale them later.
                    if ((parameter >= 0x2200) && (parameter < 0x2300) && (!ParameterDot.ContainsKey(parameter)))
                    {
                        double Dot1 = myComCore.DecoderPacketType(Packet_again[10], (1));
                        Dot1 = Math.Abs(Dot1);
                        ParameterDot.Add(parameter, Dot1);
                    }
                    // The value is the big-endian 16-bit number in bytes 21 and 22, decoded with
                    // type byte 10. Bytes 0x01 and 0x2C give a raw 300 before decoding.
                    double Message = myComCore.DecoderPacketType(Packet_again[10], Packet_again[21] << 8 | Packet_again[22]);

                    return Message;
                }
                else
                {
                    return 0.0;
                }                
            }
            catch(Exception ex)
            {
                Console.WriteLine(ex);
                // An exception gives 888888.0. The status methods below use this value like any
                // other reading.
                return 888888.0;
            }   
        }

        /// <summary>
        /// Builds the cell for a good reply. The group code comes from the row, then the value in
        /// bytes 21–22 and the value in bytes 19–20, both decoded with type byte 10 and turned to
        /// strings.
        /// </summary>
        private VFD_DataStructure.data_cell correctParCell(DataTable parameters, Int32 i, DataTable parameter_options, List<byte> partmp)
        {
            int a_parameter = Convert.ToInt32(parameters.Rows[i]["id"]);
            VFD_DataStructure.data_cell tmpdata = new VFD_DataStructure.data_cell(Convert.ToString(parameters.Rows[i]["parameter_group_code"]), Convert.ToString(myComCore.DecoderPacketType(partmp[10],(partmp[21] << 8 | partmp[22])))
                                                                                        , Convert.ToString(myComCore.DecoderPacketType(partmp[10], (partmp[19] << 8 | partmp[20]))));

            return tmpdata;

        }

        /// <summary>
        /// Builds the cell for a row whose reply failed the header test, with "NULL" in both value
        /// slots.
        /// </summary>
        private VFD_DataStructure.data_cell errorParCell(DataTable parameters, Int32 i)
        {
            int a_parameter = Convert.ToInt32(parameters.Rows[i]["id"]);


            VFD_DataStructure.data_cell tmpdata = new VFD_DataStructure.data_cell(Convert.ToString(parameters.Rows[i]["parameter_group_code"]), "NULL", "NULL");
            return tmpdata;

        }

        //----------------------------------------------讀vfd 各鍵入數值
        public void ReadVfdKeyPadData(int parameters)
        {
            try
            {
                // Shares _lock with ReadAll, so a poll that arrives during a full read waits for
                // it to finish. The flag test below then skips the keypad part.
                lock (_lock) 
                {
                    // The keypad is polled only when it is in use and no connect or full read is
                    // running. GetKeyPadDisplay takes the same lock again, which a C# lock allows
                    // on the same thread.
                    if (VFD_GlobalValue.useKeyPad && !VFD_GlobalValue.tryConnect && !VFD_GlobalValue.readParameter)
                    {
                        GetKeyPadDisplay(VFD_GlobalValue.KeyPadbtnID);
                    }
                    // Reads one register with a plain 0x03 request, separately from the keypad
                    // request.
                    if (VFD_GlobalValue.readSignal)
                    {
                        {
                            //此函式為功能碼0x03與特定暫存器位址範圍內去讀取參數實際值。
                            byte[] buf = myComCore.GetRTU_R_Packet(VFD_GlobalValue.VFD_Address, (short)parameters, 0x01);
                            //例如 : 讀取頻率命令0x2101，數量1組，
                            //Modbus地址 : 0xEB,0xC0,0x01,0x48,0x00,0x01,0x00,0x00,0x00,0x67,0xA9,0x41,0x05,0x21,0x01,0x20,0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x55,0x28
                            VFD_GlobalValue.ParameterProperty[parameters].value = 0;
                            // The stored value is zeroed before the request, so a timeout or a
                            // wrong reply leaves 0 in place.
                            VFD_CommunicationCore.SPort.DiscardInBuffer();
                            VFD_CommunicationCore.SPort.Write(buf, 0, buf.Length);

                            long tick1 = DateTime.Now.Ticks;
                            List<byte> Packet = new List<byte>();
                            // A 0x03 reply for one register is 7 bytes: address, function code,
                            // byte count, two data bytes and two CRC bytes.
                            while (Packet.Count < 7)
                            {
                                long tick2 = DateTime.Now.Ticks;
                                if (tick2 - tick1 > VFD_GlobalValue.TimeOut)
                                {
                                    break;
                                }

                                int available = VFD_CommunicationCore.SPort.BytesToRead;
                                if (available == 0) continue;
                                byte[] data = new byte[available];
                                VFD_CommunicationCore.SPort.Read(data, 0, available);
                                for (int j = 0; j < available; j++)
                                {
                                    Packet.Add(data[j]);
                                }
                            }
                            // A timeout with no bytes makes this indexing throw, and the catch
                            // below sets the value to 0.
                            if (Packet[0] == VFD_GlobalValue.VFD_Address && Packet[1] == 3)
                            {
                                // Raw big-endian register value with no scaling: bytes 0x00 and
                                // 0x64 give 100.
                                double Data = Packet[3] << 8 | Packet[4];
                                long newTS = DateTime.Now.Ticks;
                                // The value and its timestamp in ticks are written together, so a
                                // reader can tell how fresh the value is.
                                VFD_GlobalValue.ParameterProperty[parameters].value = Data;
                                VFD_GlobalValue.ParameterProperty[parameters].ticks = newTS;

                            }
                        }
                    }
                }
            }
            catch(Exception)
            {
                // A keypad-only poll (address 0) or a poll before ResetChannel has no entry here.
                if (VFD_GlobalValue.ParameterProperty != null && VFD_GlobalValue.ParameterProperty.ContainsKey(parameters))
                    VFD_GlobalValue.ParameterProperty[parameters].value = 0;
            }
        }

        //----------------------------------------------Workorder_Data_handler
        public double getRTU_Rvalue(int parameters)
        {
            //此函式為功能碼0x03與特定暫存器位址範圍內去讀取參數實際值。
            byte[] buf = myComCore.GetRTU_R_Packet(VFD_GlobalValue.VFD_Address, (short)parameters, 0x01);
            //例如 : 讀取頻率命令0x2101，數量1組，
            //Modbus地址 : 0xEB,0xC0,0x01,0x48,0x00,0x01,0x00,0x00,0x00,0x67,0xA9,0x41,0x05,0x21,0x01,0x20,0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x55,0x28
            VFD_CommunicationCore.SPort.DiscardInBuffer();
            // Unlike ReadVfdKeyPadData, this takes no lock and does not check whether the port is
            // open.
            VFD_CommunicationCore.SPort.Write(buf, 0, buf.Length);

            long tick1 = DateTime.Now.Ticks;
            List<byte> Packet = new List<byte>();
            // Waits for the 7-byte reply to a one-register 0x03 read.
            while (Packet.Count < 7)
            {
                long tick2 = DateTime.Now.Ticks;
                if (tick2 - tick1 > VFD_GlobalValue.TimeOut)
                {
                    // 0xFFFFFF (16,777,215) marks a failure. A 16-bit register can never reach it,
                    // so callers can test for it.
                    return 0xFFFFFF;
                }

                int available = VFD_CommunicationCore.SPort.BytesToRead;
                if (available == 0) continue;
                byte[] data = new byte[available];
                VFD_CommunicationCore.SPort.Read(data, 0, available);
                for (int j = 0; j < available; j++)
                {
                    Packet.Add(data[j]);
                }
            }
            // Always true once the loop ends normally. The address and function code still have to
            // match.
            if (Packet.Count >= 7)
            {
                if (Packet[0] == VFD_GlobalValue.VFD_Address && Packet[1] == 3)
                {
                    // The raw register is returned with no scaling: bytes 0x17 and 0x70 give 6000.
                    return Packet[3] << 8 | Packet[4];
                }
            }
            return 0xFFFFFF;
        }

        //----------------------------------------------修改參數值
        public String WriteParameter(int parameter, double value)
        {
            // Opens with the last-used settings if the port is closed. An Open that throws here is
            // not caught.
            if (!VFD_CommunicationCore.SPort.IsOpen)
            {
                VFD_CommunicationCore.SPort.Open();
            }
            
            // Once ReadAll has run, the value is divided by the cached scale factor: with a factor
            // of 0.01, 60.00 becomes 6000. An address ReadAll did not read (a hidden parameter) is
            // written unscaled.
            if (ParameterDot != null && ParameterDot.ContainsKey(parameter))
            {
                double tmpdot = ParameterDot[parameter];
                // In decimal, so that 1.15 / 0.1 is 11.5 and not 11.4999...
                value = (double)((decimal)value / (decimal)tmpdot);
            }

            // Rounded to the nearest count, halves away from zero: 1.15 at a factor of 0.1 is
            // written as 12. The cast to short wraps outside −32768..32767.
            byte[] buf = myComCore.GetRTU_W_Packet(VFD_GlobalValue.VFD_Address, (short)parameter, (short)Math.Round(value, MidpointRounding.AwayFromZero));

            // Up to three sends of the same frame. The input buffer is not cleared before each
            // send, so leftover bytes count towards the reply.
            for (int attmpt = 0; attmpt < 3; attmpt++)
            {

                // Each attempt waits up to TimeOut. With three silent attempts at 0.5 s, the call
                // takes about 1.5 s before returning "Error".
                VFD_CommunicationCore.SPort.Write(buf, 0, buf.Length);
                long tick1 = DateTime.Now.Ticks;
                List<byte> Packet_again = new List<byte>();
                // Waits for as many bytes as were sent.
                while (Packet_again.Count < buf.Length)
                {
                    long tick2 = DateTime.Now.Ticks;
                    if (tick2 - tick1 > VFD_GlobalValue.TimeOut)
                    {
                        break;
                    }
                    int available = VFD_CommunicationCore.SPort.BytesToRead;
                    if (available == 0) continue;
                    byte[] data = new byte[available];
                    VFD_CommunicationCore.SPort.Read(data, 0, available);
                    for (int j = 0; j < available; j++)
                    {
                        Packet_again.Add(data[j]);
                    }
                }
                // Any reply longer than two bytes whose second byte is 0x06 counts as success. The
                // value is not compared with the one sent.
                if (Packet_again.Count > 2)
                {
                    if (Packet_again[1] == 0x06)
                    {
                        return "Success";
                    }
                } 
            }
            // Reached only after three attempts without an accepted reply.
            return "Error";
        }


        /// <summary>
        /// Returns { first min, first max, second min } from the parameter's option list. A list
        /// with only one entry gives null, and 100.0 is the third value only until the second entry
        /// replaces it.
        /// </summary>
        public double[] getParPercentMinMax(String parameter_group_code)
        {   
            
            //mySQL 函式 取得option value
            String option = VFD_Database.GetOptionValue(parameter_group_code);
            // The option string is parsed into min/max pairs. The code below needs at least one
            // pair, or values[0] throws.
            List<VFD_DataStructure.DoubleValue> values = VFD_DataStructure.OptionValue(option);
            //default value 是全FF
            double max_val = 100.0;
            // 100.0 is never returned as it stands, because the single-entry case returns null.
            double[] range = new double[] { values[0].min, values[0].max, max_val};

            if (values.Count > 1)
            {
                range[2] = values[1].min; //設定最高倍率
            }
            else
            {
                return null;
            }

            return range;
        }

        public double getParDot(String _parameter)  // 3bit hex 取得倍率 parameter=7003 dot[0]=*.0, dot[1]=*.00, dot[2]=*.000
        {
            // Returns 0 at once when the port is closed, instead of opening it as getWorkingValue
            // does.
            if (!VFD_CommunicationCore.SPort.IsOpen)
            {
                return 0;
            }
            List<Byte> tmpList = new List<byte>();
            tmpList.Add(0x00);
            // Same addressing rule as ReadAll: characters 2 to 5 of the string are read as hex.
            int parameter = Convert.ToInt32(_parameter.Substring(2, 4), 16);
            byte[] buf = myComCore.GetUnique_R_Packet(VFD_GlobalValue.VFD_Address, 0x08, 0, 0, (short)parameter, 0x00, tmpList);

            VFD_CommunicationCore.SPort.DiscardInBuffer();
            VFD_CommunicationCore.SPort.Write(buf, 0, buf.Length);
            long tick1 = DateTime.Now.Ticks;
            List<byte> Packet = new List<byte>();
            // Same resend-until-CheckConnect-fails wait as ReadAll, so a link that still answers
            // the probe keeps this call waiting.
            while (Packet.Count < 27)
            {
                long tick2 = DateTime.Now.Ticks;
                if (tick2 - tick1 > VFD_GlobalValue.TimeOut)
                {
                    Thread.Sleep(10);
                    // A failed probe returns 0, which means either no link or no factor.
                    if (!CheckConnect()) //if(false) 就當機
                        return 0;
                    Packet.Clear();
                    VFD_CommunicationCore.SPort.DiscardInBuffer();
                    VFD_CommunicationCore.SPort.Write(buf, 0, buf.Length);
                    Thread.Sleep(10);
                    tick1 = System.DateTime.Now.Ticks; //讀不到TimeOut重傳，要把時間歸0
                }

                int available = VFD_CommunicationCore.SPort.BytesToRead;
                if (available == 0) continue;
                byte[] data = new byte[available];
                VFD_CommunicationCore.SPort.Read(data, 0, available);
                for (int j = 0; j < available; j++)
                {
                    Packet.Add(data[j]);
                }
            }

            // Only replies starting with 0x4C, 0x54 give a factor. Any other reply gives 0.
            if (Packet[0] == 0x4C && Packet[1] == 0x54)
            {
                if (Packet[12] == 11 && Packet[13] == 129)
                    Packet[10] = 1;

                // Decoding a raw 1 gives the size of one count, such as 0.1 or 0.01, for this
                // address.
                double DotX = myComCore.DecoderPacketType(Packet[10], 1);

                DotX = Math.Abs(DotX);

                return DotX;
            }
            return 0;

        }


        /// <summary>
        /// Reads U1-11 once and returns five flags from bits 0, 2, 5, 7 and 6, in that order. For a
        /// value of 0x25 (37) the result is true, true, true, false, false.
        /// </summary>
        public List<Boolean> getDriveBasicStatus() //得到MonitorUl_11組態
        {
            //讀暫存區值 i
            //判用每一位元
            List<Boolean> status = new List<Boolean>();


            // The address comes from the database mapping, not from a fixed number.
            String Addr = VFD_Database.getAddrMapped("U1-11");
            int parameter = Convert.ToInt32(Addr.Substring(2, 4), 16);
            // The decoded reading is cast to int, which drops any fraction. A failed read gives
            // 0.0, so every flag is false.
            double workingValue = getWorkingValue(parameter);

            if (((int)workingValue & 0x1) == 0)
            {
                status.Add(false);
            }
            else
            {
                status.Add(true);
            }
            // Each test masks one bit and shifts it down to 0 or 1.
            if (((int)workingValue & 0x4) >> 2 == 0)
            {
                status.Add(false);
            }
            else
            {
                status.Add(true);
            }
            if (((int)workingValue & 0x20) >> 5 == 0)
            {
                status.Add(false);
            }
            else
            {
                status.Add(true);
            }
            if (((int)workingValue & 0x80) >> 7 == 0)
            {
                status.Add(false);
            }
            else
            {
                status.Add(true);
            }
            if (((int)workingValue & 0x40) >> 6 == 0)
            {
                status.Add(false);
            }
            else
            {
                status.Add(true);
            }

            return status;
        }

        /// <summary>
        /// Returns eleven flags: bits 0–6 of U1-09 and then bits 0–3 of U1-10, each in ascending
        /// order.
        /// </summary>
        public List<Boolean> getDriveIoStatus()
        {
            //讀暫存區值 i
            //判用每一位元
            List<Boolean> status = new List<Boolean>();

            String Addr = VFD_Database.getAddrMapped("U1-09");
            int parameter = System.Convert.ToInt32(Addr.Substring(2, 4), 16);
            double workingValue = getWorkingValue(parameter);
            // Bit n of the reading becomes entry n. A reading of 5 gives true, false, true, false,
            // false, false, false.
            for (int n = 0; n < 7; n++)
            {
                int i = ((int)workingValue & (0x1 << n)) >> n;
                if (i == 0)
                {
                    status.Add(false);
                }
                else
                {
                    status.Add(true);
                }
            }

            // The second register is read the same way, and its four bits are appended after the
            // first seven.
            Addr = VFD_Database.getAddrMapped("U1-10");
            parameter = System.Convert.ToInt32(Addr.Substring(2, 4), 16);
            workingValue = getWorkingValue(parameter);
            // These entries start at index 7 of the list.
            for (int n = 0; n < 4; n++)
            {
                int i = ((int)workingValue & (0x1 << n)) >> n;
                if (i == 0)
                {
                    status.Add(false);
                }
                else
                {
                    status.Add(true);
                }
            }

            //燈號出來

            return status;
        }

        /// <summary>
        /// Returns five fault texts, one each for U2-00 to U2-04, in that order.
        /// </summary>
        public List<String> getDriveFaultHistory()
        {
            //讀暫存區值 i
            
            List<String> hists = new List<string>();

            // The list holds five fixed codes, so the result always has five entries unless a
            // lookup throws.
            String[] hist_items = new String[5] { "U2-00", "U2-01", "U2-02", "U2-03", "U2-04" };
            for (int i = 0; i < hist_items.Length; i++)
            {
                String Addr = VFD_Database.getAddrMapped(hist_items[i]);
                int parameter = Convert.ToInt32(Addr.Substring(2, 4), 16);
                // Convert.ToInt32 rounds to the nearest integer, with halves going to the even
                // number, so 2.5 becomes 2.
                int workingValue = Convert.ToInt32(getWorkingValue(parameter));

                // The fault code is turned into text by the database. Sentinels such as 0.0 or
                // 888888.0 are looked up like real codes.
                String his = VFD_Database.getFaultMessage(workingValue);
                hists.Add(his);

            }

            return hists;
        }

        /// <summary>
        /// Returns one string for each name in tracePar, in the same order. An empty list gives an
        /// empty result.
        /// </summary>
        public List<String> getDriveFaulTrace(List<String> tracePar)
        {
            //讀暫存區值 i
            List<String> traceRec = new List<string>();

            for (int i = 0; i < tracePar.Count; i++)
            {
                String Addr =  VFD_Database.getAddrMapped(tracePar[i]);
                int parameter = Convert.ToInt32(Addr.Substring(2, 4), 16);
                // Failed reads show up as "0" or "888888" in the trace.
                double workingValue = getWorkingValue(parameter);

                traceRec.Add(Convert.ToString(workingValue));
            }
            

            return traceRec;
        }


        /// <summary>
        /// Writes default_parameter to register 0x03 and reports whether the drive accepted it.
        /// </summary>
        public bool LoadFactoryDefault(int default_parameter)
        {
            
            // Reads address 7440 and compares it with 0.17. Only when it is above 0.17 and
            // default_parameter is not 0 are addresses 2946 and 2947 read first; their values are
            // not used.
            double Parameter_Value = getWorkingValue(7440);
            if (Parameter_Value > 0.17)
            {
                if (default_parameter != 0)
                {
                    getWorkingValue(2946);
                    getWorkingValue(2947);
                }
            }
            // The write frame targets register 0x03 with the given value cast to short.
            byte[] buf = myComCore.GetRTU_W_Packet(VFD_GlobalValue.VFD_Address, 0x03, (short)default_parameter);
            VFD_CommunicationCore.SPort.DiscardInBuffer();
            VFD_CommunicationCore.SPort.Write(buf, 0, buf.Length);
            // A fixed 100 ms pause, then only the bytes already received are read. There is no
            // retry.
            Thread.Sleep(100);
            int Packet_again_count = VFD_CommunicationCore.SPort.BytesToRead;
            String s = "";
            byte[] Packet_again = new byte[Packet_again_count];
            VFD_CommunicationCore.SPort.Read(Packet_again, 0, Packet_again_count); 
            VFD_CommunicationCore.SPort.DiscardInBuffer();
            foreach (byte b in Packet_again)
            {
                s += Convert.ToString(b) + " ";
            }
            // Success needs at least four bytes with 0x03 in the fourth. No reply gives false.
            if (Packet_again.Length > 3 && Packet_again[3] == 0x03)
            {
                Console.WriteLine("Load Default Success");
                return true;
            }
            else
            {
                Console.WriteLine("Load Default Error");
                return false;
            }
        }

        /// <summary>
        /// Returns a fixed string and does not talk to the drive.
        /// </summary>
        public string GetDriveType()
        { 
            //drive type
            return "EVO series";
        }

        //----------------------------------------------獲得model_ID
        public string GetModel()
        {
            // The model is read from the drive only on first use. After that the cached string is
            // returned.
            if (VFD_GlobalValue.Model_STR == null)
            {
                 GetModelID();
            }
            // Null when the model could not be read (the port is closed or the reply is bad).
            if (VFD_GlobalValue.Model_STR == null)
                return null;
            // Only the first seven characters are returned, which are the characters GetModelID
            // uses to choose the model.
            return VFD_GlobalValue.Model_STR.Substring(0, 7);
        }

        /// <summary>
        /// Reads the same address as LoadFactoryDefault, and returns the decoded value, or a
        /// failure value such as 0 or 888888, as text.
        /// </summary>
        public string GetSoftVersion()
        {
            double softVersion = getWorkingValue(7440);
            return Convert.ToString(softVersion);
        }

        //傳controlmodel字串
        public string GetCntrolmodel()
        {
             
            // Address 2 is read before the try, so only the lookups below are guarded.
            double workingValue = getWorkingValue(2);
            try
            {
                // The option text is split on ":" and line breaks into alternating code and text
                // tokens: "0:X\n1:Y" gives 0, X, 1, Y.
                String[] tmpStr = VFD_Database.GetOptionDescription("A1-02").Split(new String[] { ":", "\n" }, StringSplitOptions.RemoveEmptyEntries);
                // The reading is matched as text. A double 1.0 prints as "1" and would be found at
                // index 2 in the example.
                int i = Array.IndexOf(tmpStr, workingValue.ToString());
                // Set before the description is returned, so the global ID changes even if the
                // indexing below throws.
                VFD_GlobalValue.ControlModeID = VFD_Database.getControlID(workingValue.ToString());
                // In the example this gives "1:Y". A value with no match gives index -1, which
                // throws and returns "default".
                return tmpStr[i] + ":" + tmpStr[i + 1];

            }
            catch(Exception ex)
            {
                // Any failure, including a value not in the list, gives the text "default".
                Console.WriteLine(ex);
                return "default";
            }
        }

        /// <summary>
        /// Turns the A1-03 option text into "code: text" lines. The code "0" is shown as "0000", so
        /// "0:A\n1110:B" gives "0000: A" and "1110: B".
        /// </summary>
        public List<String> getLoadFactoryItems()
        {
            List<String> tmpLoadItem = new List<String>();
            // Same split as GetCntrolmodel, giving alternating code and text tokens.
            String[] tmpStr = VFD_Database.GetOptionDescription("A1-03").Split(new String[] { ":", "\n" }, StringSplitOptions.RemoveEmptyEntries);
            // Works in pairs. An odd last token has no text and is dropped.
            for (int i = 0; i < tmpStr.Length / 2; i++)
            {
                if (tmpStr[i*2] == "0")
                {
                    tmpLoadItem.Add("0000: "+ tmpStr[i*2 + 1]);
                }
                else
                {
                    tmpLoadItem.Add(tmpStr[i*2] + ": " + tmpStr[i*2 + 1]);
                }
            }
            return tmpLoadItem;
        }

        //獲取model_ID_獨自
        public void GetModelID()
        {
            // Does nothing when the port is closed, so Model_STR stays as it was.
            if (VFD_CommunicationCore.SPort.IsOpen) 
            {
                VFD_CommunicationCore.SPort.DiscardInBuffer();
                List<byte> tmpList = new List<byte>();
                tmpList.Add(0x00);
                // This request differs from the parameter reads in the second and fourth
                // arguments, and its reply is up to 36 bytes.
                byte[] buf = myComCore.GetUnique_R_Packet(VFD_GlobalValue.VFD_Address, 0x00, 0, 0x01, 0, 0x00, tmpList);

                VFD_CommunicationCore.SPort.Write(buf, 0, buf.Length);
                long tick1 = DateTime.Now.Ticks;
                List<byte> Packet_again = new List<byte>();
                // Waits until 36 bytes arrive or the wait runs out.
                while (Packet_again.Count < 36)
                {
                    long tick2 = DateTime.Now.Ticks;
                    if (tick2 - tick1 > VFD_GlobalValue.TimeOut)
                    {
                        break;
                    }

                    int available = VFD_CommunicationCore.SPort.BytesToRead;
                    if (available == 0) continue;
                    byte[] data = new byte[available];
                    VFD_CommunicationCore.SPort.Read(data, 0, available);
                    for (int j = 0; j < available; j++)
                    {
                        Packet_again.Add(data[j]);
                    }
                }

                // Cleared first, so a reply that fails the checks below leaves the model unknown
                // and GetModel returns null.
                VFD_GlobalValue.Model_STR = null;
                // A reply of 1 to 36 bytes is checked. No reply at all, or more than 36 bytes,
                // takes the else branch and sets the default model.
                if ((Packet_again.Count <= 36) && Packet_again.Count != 0)
                {
                    // The reply must start with 0x4C, 0x54, 0x4E and end with 0x49, 0x41, the same
                    // framing GetKeyPadDisplay checks.
                    if (Packet_again[0] == 0x4C && Packet_again[1] == 0x54 && Packet_again[2] == 0x4E)
                    {
                        if (Packet_again[Packet_again.Count - 2] == 0x49 && Packet_again[Packet_again.Count - 1] == 0x41)
                        {
                            try
                            {
                                //將各位元依指定順序列出組成字串
                                VFD_GlobalValue.Model_STR = null;
                                // The model string is bytes 15 to 30, one character per byte,
                                // which gives 16 characters.
                                for (int x = 15; x < 31; x++)
                                {
                                    VFD_GlobalValue.Model_STR += System.Convert.ToChar(Packet_again[x]);
                                }

                                // The tenth character chooses the lookup key: if it is "F", an "F"
                                // is added to the first seven characters.
                                String _1f = VFD_GlobalValue.Model_STR.Substring(9, 1);

                                switch (_1f)
                                {
                                    case "F": { VFD_GlobalValue.Model_ID = VFD_Database.getModelID(VFD_GlobalValue.Model_STR.Substring(0, 7) + "F"); } break;
                                    default:
                                        {
                                            VFD_GlobalValue.Model_ID = VFD_Database.getModelID(VFD_GlobalValue.Model_STR.Substring(0, 7));
                                        } break;
                                }

                                // Picks the keypad reply length GetKeyPadDisplay will wait for.
                                // Any other model keeps the previous length.
                                switch (VFD_GlobalValue.Model_STR.Substring(0 , 7))
                                {
                                    case "EVO8000":
                                    case "EVO8002":
                                    case "EVO8003":
                                        {
                                            VFD_GlobalValue.LED_Packet_Count = VFD_GlobalValue.EVO8000_LED_Packet_Count;
                                        } break;

                                    case "EVO6000":     
                                        {
                                            VFD_GlobalValue.LED_Packet_Count = VFD_GlobalValue.EVO6000_LED_Packet_Count;
                                        } break;

                                    case "EVO6800":
                                    case "EVO6801":
                                    case "EVO6803":
                                        {
                                            VFD_GlobalValue.LED_Packet_Count = VFD_GlobalValue.EVO6800_LED_Packet_Count;
                                        } break;

                                    default:
                                        break;
                                }
                            }
                            catch
                            {
                                
                            }
                        }
                    }
                }
                else
                {
                    // With no reply, the first model family and ID "1" are assumed, so later
                    // keypad decoding still has a model to work with.
                    VFD_GlobalValue.Model_STR = "EVO8000";
                    VFD_GlobalValue.Model_ID = "1";
                }
            }
        }
      

        //獲取ModelKeypadID
        public void GetKeyPadDisplay( int ButtonID )
        {
            // Takes _lock again when called from ReadVfdKeyPadData. Called directly, it serialises
            // with ReadAll.
            lock (_lock)
            {
                if (VFD_CommunicationCore.SPort.IsOpen)
                {
                    
                    VFD_CommunicationCore.SPort.DiscardInBuffer();
                    List<byte> tmpList = new List<byte>();
                    // The request carries the global button ID, high byte first, not the ButtonID
                    // argument.
                    tmpList.Add((byte)(VFD_GlobalValue.KeyPadbtnID >> 8));
                    tmpList.Add((byte)(VFD_GlobalValue.KeyPadbtnID & 0xff));
                    // Asks for the keypad display, with the button code as a two-byte payload.
                    byte[] buf = myComCore.GetUnique_R_Packet(VFD_GlobalValue.VFD_Address, 0x07, 0, 0, 0, 0x02, tmpList);

                    VFD_CommunicationCore.SPort.Write(buf, 0, buf.Length);
                    long tick1 = DateTime.Now.Ticks;
                    List<byte> Packet_again = new List<byte>();
                    // Waits for the model-specific length that GetModelID set.
                    while (Packet_again.Count < VFD_GlobalValue.LED_Packet_Count)
                    {
                        long tick2 = DateTime.Now.Ticks;
                        if (tick2 - tick1 > VFD_GlobalValue.TimeOut)
                        {
                            break;
                        }

                        int available = VFD_CommunicationCore.SPort.BytesToRead;
                        if (available == 0) continue;
                        byte[] data = new byte[available];
                        VFD_CommunicationCore.SPort.Read(data, 0, available);
                        for (int j = 0; j < available; j++)
                        {
                            Packet_again.Add(data[j]);
                        }
                    }

                    //例外處理
                    VFD_DataStructure.KeyPadInfo tmpKeyPadInfo = null;
                    // The reply must be exactly the expected length and carry the same start and
                    // end bytes as the model reply. Anything else is dropped with no event.
                    if ((Packet_again.Count == VFD_GlobalValue.LED_Packet_Count) && (Packet_again[0] == 0x4C && Packet_again[1] == 0x54 && Packet_again[2] == 0x4E) && Packet_again[VFD_GlobalValue.LED_Packet_Count - 2] == 0x49 && Packet_again[VFD_GlobalValue.LED_Packet_Count - 1] == 0x41)//add 2120hex
                    {
                        try
                        {
                            //[4609,1,1,6,6,6,6,3,9,10,12,11,0] //LED[0~7], Packet[int],STATUS[8~11], LEDPacket[12]
                            
                            String LEDStatus = null;
                            int LEDPacket = 0;

                            // A null Model_STR throws here, and the catch keeps the button press
                            // for the next poll.
                            switch (VFD_GlobalValue.Model_STR.Substring(0, 7).ToUpper())
                            {
                                case "EVO8000":
                                case "EVO8002":
                                case "EVO8003":
                                    {
                                        // Each LED position in the model's list picks a reply
                                        // byte, and that byte indexes the character table, one
                                        // character per position.
                                        for (int n = 0; n < VFD_GlobalValue.EVO8000_LED.Count; n++)
                                        {
                                            //將8個液晶秀出來
                                            LEDStatus += VFD_GlobalValue.KeyPadLEDArray[Packet_again[VFD_GlobalValue.EVO8000_LED[n]]];
                                        }
                                        // The status number is byte 22 plus byte 20 × 128 plus
                                        // byte 21 × 256. Bytes 1, 2 and 3 give 3 + 128 + 512 =
                                        // 643.
                                        int tmp1 = Packet_again[20] * (256 / 2);//16進位的32項
                                        int tmp2 = Packet_again[21] * (256);//16進位的256項
                                        LEDPacket = Packet_again[22] + tmp1 + tmp2;
                                    } break;

                                case "EVO6000":
                                    {
                                        for (int n = 0; n < VFD_GlobalValue.EVO6000_LED.Count; n++)
                                        {
                                            LEDStatus += VFD_GlobalValue.KeyPadLEDArray[Packet_again[VFD_GlobalValue.EVO6000_LED[n]]];
                                        }
                                        // For this model the status is the single byte 19.
                                        LEDPacket = Packet_again[19];
                                    } break;


                                case "EVO6800":
                                case "EVO6801":
                                case "EVO6803":
                                    {
                                        for (int n = 0; n < VFD_GlobalValue.EVO6800_LED.Count; n++)
                                        {
                                            //將8個液晶秀出來
                                            LEDStatus += VFD_GlobalValue.KeyPadLEDArray[Packet_again[VFD_GlobalValue.EVO6800_LED[n]]];
                                        }
                                        int tmp1 = Packet_again[20] * (256 / 2);//16進位的32項
                                        int tmp2 = Packet_again[21] * (256);//16進位的256項
                                        LEDPacket = Packet_again[22] + tmp1 + tmp2;
                                    } break;

                                // Any other model sends a null LED string and a status of 0.
                                default:
                                    break;

                            }

                            // Sent to every subscriber of the static event, whichever instance
                            // raised it.
                            tmpKeyPadInfo = new VFD_DataStructure.KeyPadInfo(LEDStatus, LEDPacket);
                            if( DisplayKeyPad_event != null)
                                DisplayKeyPad_event(tmpKeyPadInfo);

                            // The button press is cleared only after a display was decoded, so it
                            // is sent once.
                            VFD_GlobalValue.KeyPadbtnID = 0;
                        }
                        catch
                        {
                            // On a decoding failure the caller's ButtonID is put back, so the
                            // press is sent again on the next poll.
                            VFD_GlobalValue.KeyPadbtnID = ButtonID;
                        }

                    }
                }
            }
        }


        /// <summary>
        /// Reads one register and returns (refresh flag, percent). Any failure gives (false, 0).
        /// </summary>
        public VFD_DataStructure.TuneProgress getTuneProgress(int parameter)
        {
            //带自适应时 TurnProgress 
            VFD_DataStructure.TuneProgress tmpProgress = new VFD_DataStructure.TuneProgress(false, 0);
            // A plain 0x03 read of one register, like ReadVfdKeyPadData.
            byte[] buf = myComCore.GetRTU_R_Packet(VFD_GlobalValue.VFD_Address, (short)parameter, 0x01);
            try
            {
                VFD_CommunicationCore.SPort.DiscardInBuffer();
                VFD_CommunicationCore.SPort.Write(buf, 0, buf.Length);
                long tick1 = DateTime.Now.Ticks;
                List<byte> Packet_again = new List<byte>();
                while (Packet_again.Count < 7)
                {
                    long tick2 = DateTime.Now.Ticks;
                    if (tick2 - tick1 > VFD_GlobalValue.TimeOut)
                    {
                        break;
                    }
                    int available = VFD_CommunicationCore.SPort.BytesToRead;
                    if (available == 0) continue;
                    byte[] data = new byte[available];
                    VFD_CommunicationCore.SPort.Read(data, 0, available);
                    for (int j = 0; j < available; j++)
                    {
                        Packet_again.Add(data[j]);
                    }
                }
                // A timeout with too few bytes throws on this indexing and is caught, returning
                // (false, 0).
                if (Packet_again[0] == VFD_GlobalValue.VFD_Address && Packet_again[1] == 3)
                {
                    bool Refresh = false;
                    // Refresh is true only when the register's high byte is exactly 1.
                    if (Packet_again[3] == 1)
                    {
                        Refresh = true;
                    }
                    // The low byte is the percent, 0 to 255 as read, with no range check.
                    int TunePercent = Packet_again[4];
                    long ticks = System.DateTime.Now.Ticks;
                    tmpProgress = new VFD_DataStructure.TuneProgress(Refresh, TunePercent);
                    return tmpProgress;
                }
            }
            catch(Exception )
            {
                // Failures and wrong replies give the same (false, 0) result.
                return tmpProgress;
            }
            return tmpProgress;
        }

        //----------------------------------------------老化

        public double BurnIn_getWorkingValue(string dev_code, int parameter_Addr)
        { 
            List<byte> tmpList = new List<byte>();
            tmpList.Add(0x00);
            // Same read as getWorkingValue, but on the tool port and addressed by dev_code instead
            // of the global address.
            byte[] buf = myComCore.GetBurnInUnique_R_Packet(dev_code, 0x08, 0, 0, (short)parameter_Addr, 0x00, tmpList);
            try
            {
                VFD_GlobalValue.Tool_SPort.DiscardInBuffer();
                VFD_GlobalValue.Tool_SPort.Write(buf, 0, buf.Length);
                long tick1 = DateTime.Now.Ticks;
                List<byte> Packet_again = new List<byte>();
                while (Packet_again.Count < 27)
                {
                    long tick2 = DateTime.Now.Ticks;
                    if (tick2 - tick1 > VFD_GlobalValue.TimeOut)
                    {
                        // Each failure has its own value: 777777.0 for a timeout, 666666.0 for a
                        // wrong header and 888888.0 for an exception.
                        return 777777.0;
                    }
                    int available = VFD_GlobalValue.Tool_SPort.BytesToRead;
                    if (available == 0) continue;
                    byte[] data = new byte[available];
                    VFD_GlobalValue.Tool_SPort.Read(data, 0, available);
                    for (int j = 0; j < available; j++)
                    {
                        Packet_again.Add(data[j]);
                    }
                }

                // No type-byte override and no caching here, unlike getWorkingValue.
                if (Packet_again[0] == 0x4C && Packet_again[1] == 0x54)
                {
                    double Message = myComCore.DecoderPacketType(Packet_again[10], Packet_again[21] << 8 | Packet_again[22]);

                    return Message;
                }
                else
                {
                    return 666666.0;
                }
            }
            catch(Exception ex)
            {
                Console.WriteLine(ex);
                return 888888.0;
            }
        }

        /// <summary>
        /// Writes one 16-bit value on the tool port and returns "Success" only when the reply
        /// echoes the request byte for byte.
        /// </summary>
        public string BurnIn_WriteParameter(string dev_code, int parameter_Addr, int value)
        {
            //帶入數值到位元組
            short valuesTmp = (short)value;
            // The value goes big-endian: 300 gives 0x01, 0x2C. Values outside −32768..32767 wrap
            // when cast, so 40000 is sent as −25536.
            List<byte> valueP = new List<byte>();
            valueP.Add((byte)(valuesTmp >> 8));
            valueP.Add((byte)(valuesTmp & 0xff));

            // Request code 0x0D with a two-byte payload.
            byte[] buf = myComCore.GetBurnInUnique_W_Packet(dev_code, 0x0D, 0, 0, (short)parameter_Addr, 0x01, valueP);
            try
            {

                VFD_GlobalValue.Tool_SPort.DiscardInBuffer();
                VFD_GlobalValue.Tool_SPort.Write(buf, 0, buf.Length);
                long tick1 = DateTime.Now.Ticks;
                List<byte> Packet_again = new List<byte>();
                // Waits for as many bytes as were sent. A timeout returns "TimeOut" rather than
                // "Error".
                while (Packet_again.Count < buf.Length )
                {
                    long tick2 = DateTime.Now.Ticks;
                    if (tick2 - tick1 > VFD_GlobalValue.TimeOut)
                    {
                        return "TimeOut";
                    }
                    int available = VFD_GlobalValue.Tool_SPort.BytesToRead;
                    if (available == 0) continue;
                    byte[] data = new byte[available];
                    VFD_GlobalValue.Tool_SPort.Read(data, 0, available);
                    for (int j = 0; j < available; j++)
                    {
                        Packet_again.Add(data[j]);
                    }
                }

                // Compares the first buf.Length bytes. Any difference makes the result "Error".
                int res = 1;
                for(int n = 0; n < buf.Length; n++)
                {
                    if (buf[n] != Packet_again[n])
                    { 
                        res -= 1;
                        break;
                    }
                }

                if (res == 1)
                {
                    return "Success";
                } 
                else
                {
                    return "Error";
                }

            }
            catch(Exception ex)
            {
                Console.WriteLine(ex);
                return "Error";
            }
        }

        /// <summary>
        /// Reopens the main port with the rate and framing of the given ComPort. The port name
        /// comes from Configuration_API.conn_comport, not from the argument.
        /// </summary>
        public string Comport_Set(VFD_DataStructure.ComPort comport)
        {
            try
            {
                if (VFD_CommunicationCore.SPort.IsOpen)
                {
                    VFD_CommunicationCore.SPort.Close();
                }
                // The port was closed just above, because an open port takes no new name.
                VFD_CommunicationCore.SPort.PortName = Configuration_API.conn_comport;
                VFD_CommunicationCore.SPort.BaudRate = Convert.ToInt32(comport.BaudRate);
                VFD_CommunicationCore.SPort.DataBits = Convert.ToInt32(comport.ExtraSetting.Substring(0, 1));

                if (comport.ExtraSetting.Substring(1, 1).Equals("N"))
                {
                    VFD_CommunicationCore.SPort.Parity = Parity.None;
                }
                if (comport.ExtraSetting.Substring(1, 1).Equals("E"))
                {
                    VFD_CommunicationCore.SPort.Parity = Parity.Even;
                }
                if (comport.ExtraSetting.Substring(1, 1).Equals("O"))
                {
                    VFD_CommunicationCore.SPort.Parity = Parity.Odd;
                }
                if (comport.ExtraSetting.Substring(2, 1).Equals("1"))
                {
                    VFD_CommunicationCore.SPort.StopBits = StopBits.One;
                }
                if (comport.ExtraSetting.Substring(2, 1).Equals("2"))
                {
                    VFD_CommunicationCore.SPort.StopBits = StopBits.Two;
                }
                //connect
                VFD_CommunicationCore.SPort.Open();

                // Success means only that the port opened. No probe is sent to the drive.
                return "Success";
            }
            catch(Exception)
            {
                return "Comport_Set Error";
            }
        }


        //--------2019/09/24----------在log檔上傳後續功能-----系統名稱 :工作單號 ;Model;Comport;Baudrate;------
        public string BurnIn_CommunicationTool(string dev_code, List<byte> Value)
        {
            // Sends a caller-built frame on the tool port and returns both directions as hex text.
            byte[] buf = myComCore.GetBurnInUnique_tool_Packet(dev_code, Value); 
            // BitConverter gives "01-02". With the dashes replaced, it becomes "01 02".
            string Send = BitConverter.ToString(buf).Replace("-", " ");
            try
            {

                VFD_GlobalValue.Tool_SPort.DiscardInBuffer();
                VFD_GlobalValue.Tool_SPort.Write(buf, 0, buf.Length);
                long tick1 = DateTime.Now.Ticks;
                List<byte> Packet_again = new List<byte>();
                // Collects up to 150 bytes. A timeout ends the wait but is not treated as an
                // error.
                while (Packet_again.Count < 150)
                {
                    long tick2 = DateTime.Now.Ticks;
                    if (tick2 - tick1 > VFD_GlobalValue.TimeOut)
                    {
                        break;
                    }
                    int available = VFD_GlobalValue.Tool_SPort.BytesToRead;
                    if (available == 0) continue;
                    byte[] data = new byte[available];
                    VFD_GlobalValue.Tool_SPort.Read(data, 0, available);
                    for (int j = 0; j < available; j++)
                    {
                        Packet_again.Add(data[j]);
                    }
                }

                // Copies the list to an array for BitConverter. No reply gives an empty Receive
                // part.
                byte[] transpacket = new byte[Packet_again.Count];
                for (int i = 0; i < Packet_again.Count; i++)
                {
                    transpacket[i] = Packet_again[i];
                }
                string Receive = BitConverter.ToString(transpacket).Replace("-", " ");
                // No separators are added, so the result looks like "Send01 02Receive01 02".
                string successful = "Send" + Send + "Receive" + Receive ;

                return successful;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                return "Error";
            }
        }



        //----------------------------------------------工作單特殊參數
        public List<byte> Unique_Command(List<byte> data, int Request_Quantity)
        {
            // Builds the request from the caller's bytes. The reply is returned raw for the caller
            // to parse.
            byte[] buf = myComCore.GetCopyUnit_R_Packet(data);
            // These globals are set before sending, whether or not the call succeeds.
            VFD_GlobalValue.Function_Code = 0x65;
            VFD_GlobalValue.Request_Code = 0;
            List<byte> Packet_Again = new List<byte>();
            try
            {
                VFD_GlobalValue.Tool_SPort.DiscardInBuffer();
                VFD_GlobalValue.Tool_SPort.Write(buf, 0, buf.Length);
                long tick1 = DateTime.Now.Ticks;
                // Waits for Request_Quantity bytes. A timeout returns what arrived so far, and 0
                // skips the wait.
                while (Packet_Again.Count < Request_Quantity)
                {
                    long tick2 = DateTime.Now.Ticks;
                    if (tick2 - tick1 > VFD_GlobalValue.TimeOut)
                    {
                        // The caller has to check the count: a short list means a timeout.
                        return Packet_Again;
                    }
                    int available = VFD_GlobalValue.Tool_SPort.BytesToRead;
                    if (available == 0) continue;
                    byte[] received = new byte[available];
                    VFD_GlobalValue.Tool_SPort.Read(received, 0, available);
                    for (int j = 0; j < available; j++)
                    {
                        Packet_Again.Add(received[j]);
                    }
                }
                // Both branches return the same list, so the header test does not change the
                // result.
                if (Packet_Again[0] == 0x4C && Packet_Again[1] == 0x54)
                {
                    return Packet_Again;
                }
                else
                {
                    return Packet_Again;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                return Packet_Again;
            }
        }

        /// <summary>
        /// Moves the link from the main port to the tool port with the same name and settings, and
        /// closes the main port.
        /// </summary>
        public static bool Unique_connect()
        {
            // An open port takes no new name, so one left open by an earlier call is closed first.
            if (VFD_GlobalValue.Tool_SPort.IsOpen)
            {
                VFD_GlobalValue.Tool_SPort.Close();
            }
            // Settings are copied before disconnect() closes the main port. The port name can be
            // opened by only one of the two ports at a time.
            VFD_GlobalValue.Tool_SPort.PortName = VFD_CommunicationCore.SPort.PortName;
            VFD_GlobalValue.Tool_SPort.BaudRate = VFD_CommunicationCore.SPort.BaudRate;
            VFD_GlobalValue.Tool_SPort.Parity = VFD_CommunicationCore.SPort.Parity;
            VFD_GlobalValue.Tool_SPort.StopBits = VFD_CommunicationCore.SPort.StopBits;
            VFD_GlobalValue.Tool_SPort.DataBits = VFD_CommunicationCore.SPort.DataBits;

            //驅動器先斷開
            disconnect();
            // Open throws if the port cannot be opened, so the false return below is reached only
            // if Open returns without opening.
            VFD_GlobalValue.Tool_SPort.Open();
            if (!VFD_GlobalValue.Tool_SPort.IsOpen)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Releases the tool port so the main port can open the same name again.
        /// </summary>
        public static void Unique_close()
        {
            //資料有讀取完 , 把COM釋放，要開啟其他功能時可以使用
            if (VFD_GlobalValue.Tool_SPort.IsOpen)
            {
                // Both buffers are emptied before closing, so no bytes are left for the next user
                // of the port.
                VFD_GlobalValue.Tool_SPort.DiscardInBuffer();
                VFD_GlobalValue.Tool_SPort.DiscardOutBuffer();
                VFD_GlobalValue.Tool_SPort.Close();
            }
        }


        //獨立CRC校驗
        public bool Unique_CheckConnect(int m_id)
        {
            // Six bytes of the probe frame. The first byte is replaced with m_id below.
            byte[] buf = new byte[]
                { 0x01, 0x08, 0x00, 0x00, 0x55, 0xAA };
            // Holds the six frame bytes plus two CRC bytes.
            byte[] pTxData = new byte[8];

            // This is the standard Modbus CRC-16: start at 0xFFFF, use the reflected polynomial
            // 0xA001, and go one byte at a time, least significant bit first.
            int crc = 0xFFFF;
            int nRayLen = buf.Length;
            try
            {
                // m_id must be 0 to 255. Anything else throws in Convert.ToByte and returns false.
                buf[0] = Convert.ToByte(m_id.ToString());
                for (int i = 0; i < nRayLen; i++)
                {
                    int byteXOrData = (Int32)(buf[i]);
                    crc ^= byteXOrData;    //將訊息第一個byte內碼和等於0xFFFF的暫存器進行XOR
                    for (int j = 0; j < 8; j++)
                    {
                        if ((crc & 0x0001) > 0)    //取出最低有效位LSB若為0進行SHIFT
                        {
                            crc = (crc >> 1) ^ 0xA001;    //暫存器右移一位後與多項式    
                        }
                        else//若最低有效位
                        {
                            crc >>= 1;
                        }
                    }
                    //2.再將暫存器中的數值與訊息中的下一將個內碼進行XOR訊算
                    //3.重複動作(八次)直到唯讀完整個訊息的內碼
                    //4.迴圈讀下個訊息內碼重複以上動作直到陣列唯讀完成
                }
                // The CRC is appended low byte first, then high byte, which is the Modbus RTU
                // order.
                Array.Copy(buf, pTxData, 6);
                pTxData[6] = (byte)(crc & 0x00FF);
                pTxData[7] = (byte)(crc >> 8);

                VFD_GlobalValue.Tool_SPort.Write(pTxData, 0, 8);
                // Like CheckConnect, this waits a fixed 100 ms and reads only what has arrived.
                Thread.Sleep(100);
                int Count = VFD_GlobalValue.Tool_SPort.BytesToRead;
                byte[] Packet_again = new byte[Count];
                VFD_GlobalValue.Tool_SPort.Read(Packet_again, 0, Count);
                // Exactly 8 bytes are needed. Any other count returns false at once.
                if (Count == 8)
                {
                    // The reply must carry this id, 0x08, and the same two CRC bytes that were
                    // sent.
                    if (Packet_again[0] == buf[0] && Packet_again[1] == 0x08 && Packet_again[6] == pTxData[6] && Packet_again[7] == pTxData[7])
                    {
                        return true;
                    }
                }
                else
                {
                    return false;
                }
            }
            catch (Exception)
            {
                return false;
            }
            return false;
        }

        //---------------------------------------------- event
        public static event DE_DisplayKeyPad DisplayKeyPad_event;
        /// <summary>
        /// Signature for the static DisplayKeyPad_event, which GetKeyPadDisplay raises with the
        /// decoded LED text and status number.
        /// </summary>
        public delegate void DE_DisplayKeyPad(VFD_DataStructure.KeyPadInfo kp_info);
        
    }
}
