// The drive stand-in: a plain replacement for the motor drive (a device these machines do not
// have). It answers every request frame the program sends over the serial link, each reply
// computed from its own state: registers, run/stop/reverse, frequency command and output ramp,
// keypad display, fault history, auto-tune progress, factory reset and the copy-unit image.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace DriveStandIn
{
    public class Drive
    {
        private class Register
        {
            public int Value;
            public int Default;
            public byte Type;
            public int CopyWord = -1;
        }

        private const int FrequencyCommand = 0x2402;
        private const int RunCommand = 0x2401;
        private const int TuneProgress = 0x2490;
        private const int Initialize = 0x0003;
        private const int OutputFrequency = 0x1D02;
        private const int OutputCurrent = 0x1D03;
        private const int DriveStatus = 0x1D0B;
        private const int FaultHistory = 0x1D80;
        private const int FaultTrace = 0x1D86;
        private static readonly int[] TuneRunRegisters = { 0x188C, 0x1911 };
        private static readonly byte[] Digits = { 0x3F, 0x06, 0x5B, 0x4F, 0x66, 0x6D, 0x7D, 0x27, 0x7F, 0x6F };

        private readonly object _lock = new object();
        private readonly Dictionary<int, Register> _registers = new Dictionary<int, Register>();
        private readonly ushort[] _copyImage;
        private readonly Dictionary<int, string> _buttons;
        private bool _running;
        private bool _reverse;
        private bool _fault;
        private double _outputHz;
        private DateTime _lastUpdate = DateTime.Now;
        private DateTime? _tuneStart;

        public string Model { get; private set; }
        public byte Address { get; set; }
        public TimeSpan TuneDuration { get; set; }
        public bool BurnIn { get; set; }

        public Drive(string model = "EVO8000")
        {
            Model = model;
            Address = 1;
            TuneDuration = TimeSpan.FromSeconds(5);
            bool small = model.StartsWith("EVO6000") || model.StartsWith("EVO6803");
            _copyImage = new ushort[small ? 512 : 1024];
            _buttons = model.StartsWith("EVO6000")
                ? new Dictionary<int, string> { { 32, "RESET" }, { 2, "v" }, { 1, "^" }, { 8, "MENU" }, { 4, "ENTER" }, { 64, "RUN" }, { 16, "STOP" } }
                : new Dictionary<int, string> { { 1, "RESET" }, { 2, "FWD" }, { 4, "FN1" }, { 8, "v" }, { 16, "^" }, { 32, "MENU" }, { 64, "ENTER" }, { 128, "LO" }, { 256, "FN2" }, { 512, "RUN" }, { 1024, "STOP" } };
            bool linked = !small;
            // address, value, type, word of the copy image (8000 layout)
            Add(0x0000, 0, 0x00, linked ? 100 : -1);   // A1-00
            Add(0x0002, 0, 0x00, linked ? 102 : -1);   // A1-02 control method
            Add(Initialize, 0, 0x00, linked ? 103 : -1);
            Add(0x0006, 0, 0x00, linked ? 106 : -1);   // A1-06 duty
            Add(0x0100, 1, 0x00, linked ? 145 : -1);   // b1-00
            Add(0x0101, 1, 0x00, linked ? 146 : -1);   // b1-01
            Add(0x0581, 30, 0x02, linked ? 246 : -1);  // C1-01 acceleration time, 3.0 s
            Add(0x0582, 30, 0x02, linked ? 247 : -1);  // C1-02 deceleration time
            Add(0x0589, 0, 0x02, linked ? 254 : -1);   // C1-09
            Add(0x0981, 0, 0x00, linked ? 383 : -1);   // d1-01
            Add(0x0A01, 1000, 0x02, linked ? 409 : -1); // d2-01
            Add(0x0A02, 0, 0x02, linked ? 410 : -1);   // d2-02
            Add(0x0A81, 0, 0x02, linked ? 434 : -1);   // d3-01
            Add(0x0B82, 0, 0x00, -1);
            Add(0x0B83, 0, 0x00, -1);
            Add(0x0F09, 0, 0x00, linked ? 515 : -1);   // E6-09
            Add(0x1703, 5, 0x00, linked ? 676 : -1);   // o2-03 capacity code
            Add(0x1881, 0, 0x00, linked ? 700 : -1);   // t1-01 .. t1-07
            Add(0x1882, 75, 0x03, linked ? 701 : -1);
            Add(0x1883, 2200, 0x02, linked ? 702 : -1);
            Add(0x1884, 350, 0x03, linked ? 703 : -1);
            Add(0x1885, 600, 0x02, linked ? 704 : -1);
            Add(0x1886, 4, 0x00, linked ? 705 : -1);
            Add(0x1887, 1750, 0x00, linked ? 706 : -1);
            Add(0x1900, 0, 0x00, linked ? 714 : -1);   // t2-00, t2-02 .. t2-07
            Add(0x1902, 75, 0x03, linked ? 716 : -1);
            Add(0x1903, 2200, 0x02, linked ? 717 : -1);
            Add(0x1904, 350, 0x03, linked ? 718 : -1);
            Add(0x1905, 600, 0x02, linked ? 719 : -1);
            Add(0x1906, 4, 0x00, linked ? 720 : -1);
            Add(0x1907, 1750, 0x00, linked ? 721 : -1);
            Add(0x1C00, 0, 0x00, linked ? 914 : -1);   // S2-00
            Add(0x1D00, 0, 0x03, -1);                  // U1-00 frequency reference
            Add(OutputFrequency, 0, 0x03, -1);
            Add(OutputCurrent, 0, 0x02, -1);
            Add(0x1D09, 0x05, 0x00, -1);               // U1-09 inputs S1..S7
            Add(0x1D0A, 0x01, 0x00, -1);               // U1-10 relays and photo outputs
            Add(DriveStatus, 0, 0x00, -1);
            Add(0x1D10, 18, 0x03, -1);                 // U1-16 software 0.18
            for (int i = 0; i < 5; i++)
                Add(FaultHistory + i, 0, 0x00, -1);
            for (int i = 0; i < 6; i++)
                Add(FaultTrace + i, 0, 0x02, -1);
            foreach (int tuneRun in TuneRunRegisters)
                Add(tuneRun, 0, 0x00, -1);
            Add(0x22E2, 2612, 0x00, -1);               // date code
            Add(RunCommand, 0, 0x00, -1);
            Add(FrequencyCommand, 6000, 0x03, -1);
            Add(TuneProgress, 0, 0x00, -1);
        }

        private void Add(int address, int value, byte type, int copyWord)
        {
            _registers[address] = new Register { Value = value, Default = value, Type = type, CopyWord = copyWord };
        }

        private Register Get(int address)
        {
            Register register;
            if (!_registers.TryGetValue(address, out register))
            {
                register = new Register();
                _registers[address] = register;
            }
            return register;
        }

        public bool Running { get { lock (_lock) return _running; } }
        public bool Reverse { get { lock (_lock) return _reverse; } }

        public int Read(int address)
        {
            lock (_lock)
            {
                Update();
                return Get(address).Value;
            }
        }

        /// <summary>
        /// Records a fault as the drive does: the code goes into U2-00 (older ones move down),
        /// the monitors of the moment into U2-06..U2-11, and the drive stops.
        /// </summary>
        public void Fault(int code)
        {
            lock (_lock)
            {
                Update();
                for (int i = 4; i > 0; i--)
                    Get(FaultHistory + i).Value = Get(FaultHistory + i - 1).Value;
                Get(FaultHistory).Value = code;
                int hz = (int)_outputHz;
                int[] trace = { Get(FrequencyCommand).Value / 10, hz / 10, Get(OutputCurrent).Value, hz / 10, 2200 * hz / 6000, 3110 };
                for (int i = 0; i < trace.Length; i++)
                    Get(FaultTrace + i).Value = trace[i];
                _fault = true;
                _running = false;
                _tuneStart = null;
                Update();
            }
        }

        /// <summary>
        /// Brings the computed registers up to now: the output frequency ramps towards the command
        /// (60 Hz per C1-01 / C1-02 seconds), the current follows it, tuning advances.
        /// </summary>
        private void Update()
        {
            DateTime now = DateTime.Now;
            double seconds = (now - _lastUpdate).TotalSeconds;
            _lastUpdate = now;
            int percent = 0;
            if (_tuneStart.HasValue)
            {
                percent = (int)Math.Min(100, (now - _tuneStart.Value).TotalMilliseconds * 100 / TuneDuration.TotalMilliseconds);
                _outputHz = percent < 100 ? Get(FrequencyCommand).Value * percent / 100.0 : 0;
                if (percent == 100 && Get(0x0F09).Value == 0)
                    Get(0x0F09).Value = 1;
            }
            else
            {
                double target = _running ? Get(FrequencyCommand).Value : 0;
                int time = Get(target > _outputHz ? 0x0581 : 0x0582).Value;
                double step = time <= 0 ? double.MaxValue : 6000 * seconds * 10 / time;
                _outputHz = target > _outputHz ? Math.Min(target, _outputHz + step) : Math.Max(target, _outputHz - step);
            }
            Get(TuneProgress).Value = ((percent == 100 ? 1 : 0) << 8) | percent;
            Get(0x1D00).Value = Get(FrequencyCommand).Value;
            Get(OutputFrequency).Value = (int)Math.Round(_outputHz);
            Get(OutputCurrent).Value = _outputHz > 0 ? 20 + (int)Math.Round(15 * _outputHz / 6000) : 0;
            Get(DriveStatus).Value = (_running ? 0x01 : 0) | (_reverse ? 0x04 : 0) | (_fault ? 0x80 : 0x20);
        }

        private void Write(int address, int value)
        {
            Update();
            Register register = Get(address);
            if (address == Initialize)
            {
                if (value != 0)
                {
                    foreach (Register r in _registers.Values)
                        r.Value = r.Default;
                }
                register.Value = 0;
            }
            else if (address == RunCommand)
            {
                register.Value = value;
                if ((value & 0x10) != 0 || value == 0)
                {
                    _running = false;
                    _tuneStart = null;
                }
                else if ((value & 1) != 0 && !_fault)
                {
                    if (TuneRunRegisters.Any(r => Get(r).Value == 1))
                        _tuneStart = DateTime.Now;
                    else
                    {
                        _running = true;
                        _reverse = (value & 2) != 0;
                    }
                }
            }
            else if (address == FrequencyCommand)
                register.Value = Math.Max(0, Math.Min(60000, value));
            else if (TuneRunRegisters.Contains(address))
            {
                register.Value = value;
                if (value == 0)
                    _tuneStart = null;
            }
            else if (address >= 0x1D00 && address < 0x1E00 || address == TuneProgress)
                return;
            else
                register.Value = value;
            Update();
        }

        private void Press(int code)
        {
            string button;
            if (!_buttons.TryGetValue(code, out button))
                return;
            switch (button)
            {
                case "RUN":
                    if (!_fault)
                        _running = true;
                    break;
                case "STOP":
                    _running = false;
                    break;
                case "FWD":
                    _reverse = !_reverse;
                    break;
                case "^":
                    Write(FrequencyCommand, Get(FrequencyCommand).Value + 100);
                    break;
                case "v":
                    Write(FrequencyCommand, Get(FrequencyCommand).Value - 100);
                    break;
                case "RESET":
                    _fault = false;
                    break;
            }
        }

        /// <summary>
        /// The keypad's five (EVO6000: four) seven-segment cells: the output frequency while
        /// running, else the frequency command, as "60.00" right-aligned, the point folded into
        /// the digit before it.
        /// </summary>
        private byte[] Display()
        {
            int cells = Model.StartsWith("EVO6000") ? 4 : 5;
            int value = _running ? Get(OutputFrequency).Value : Get(FrequencyCommand).Value;
            string text = string.Format("{0}.{1:00}", value / 100, value % 100);
            List<byte> segments = new List<byte>();
            foreach (char c in text)
            {
                if (c == '.')
                    segments[segments.Count - 1] |= 0x80;
                else
                    segments.Add(Digits[c - '0']);
            }
            while (segments.Count < cells)
                segments.Insert(0, 0x00);
            return segments.Skip(segments.Count - cells).ToArray();
        }

        private int StatusWord()
        {
            // RUN 0x01, REV 0x04, CAN_RUN 0x20 (the "run" lamp), Fault 0x40, HZ 0x80
            return (_running ? 0x21 : 0) | (_reverse ? 0x04 : 0) | (_fault ? 0x40 : 0) | 0x80;
        }

        public static int Crc(IList<byte> data, int count)
        {
            int crc = 0xFFFF;
            for (int i = 0; i < count; i++)
            {
                crc ^= data[i];
                for (int bit = 0; bit < 8; bit++)
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xA001 : crc >> 1;
            }
            return crc;
        }

        private static byte[] Seal(List<byte> frame, bool tail)
        {
            int crc = Crc(frame, frame.Count);
            frame.Add((byte)(crc & 0xFF));
            frame.Add((byte)(crc >> 8));
            if (tail)
            {
                frame.Add(0x49);
                frame.Add(0x41);
            }
            return frame.ToArray();
        }

        /// <summary>
        /// Takes one complete frame off the front of the buffer and returns the reply (null: no
        /// reply). Returns false when the buffer holds no complete frame yet; a byte that cannot
        /// start a frame is dropped.
        /// </summary>
        public bool TakeFrame(List<byte> buffer, bool stale, out byte[] reply)
        {
            reply = null;
            if (buffer.Count == 0)
                return false;
            bool ltn = buffer[0] == 0x4C && (buffer.Count < 2 || buffer[1] == 0x54) && (buffer.Count < 3 || buffer[2] == 0x4E);
            if (ltn)
            {
                for (int n = 12; n <= buffer.Count; n++)
                {
                    if (buffer[n - 2] == 0x49 && buffer[n - 1] == 0x41 && Crc(buffer, n - 4) == (buffer[n - 4] | buffer[n - 3] << 8))
                    {
                        byte[] frame = buffer.Take(n).ToArray();
                        buffer.RemoveRange(0, n);
                        lock (_lock)
                            reply = AnswerLtn(frame);
                        return true;
                    }
                }
            }
            else if (buffer.Count >= 8 && (buffer[1] == 0x03 || buffer[1] == 0x06 || buffer[1] == 0x08) && Crc(buffer, 6) == (buffer[6] | buffer[7] << 8))
            {
                byte[] frame = buffer.Take(8).ToArray();
                buffer.RemoveRange(0, 8);
                lock (_lock)
                    reply = frame[0] == Address ? AnswerRtu(frame) : null;
                return true;
            }
            bool waiting = ltn || buffer[0] == Address && buffer.Count < 8;
            if (stale || !waiting)
            {
                buffer.RemoveAt(0);
                return true;
            }
            return false;
        }

        private byte[] AnswerRtu(byte[] frame)
        {
            int address = frame[2] << 8 | frame[3];
            int value = frame[4] << 8 | frame[5];
            switch (frame[1])
            {
                case 0x03:
                    Update();
                    // Exactly one register comes back, whatever quantity the request asks for in
                    // bytes 4..5. A Modbus read returns as many registers as requested, with a
                    // byte count of twice that number.
                    int read = Get(address).Value & 0xFFFF;
                    return Seal(new List<byte> { Address, 0x03, 0x02, (byte)(read >> 8), (byte)read }, false);
                case 0x06:
                    Write(address, value);
                    return frame;
                default:
                    return frame;
            }
        }

        private byte[] AnswerLtn(byte[] frame)
        {
            bool burnIn = frame[3] != 0 || frame[4] != 0 || frame[5] != 0 || frame[6] != 0;
            if (burnIn)
                return BurnIn ? AnswerBurnIn(frame) : null;
            if (frame[7] != Address)
                return null;
            List<byte> reply = new List<byte>(frame.Take(9));
            if (frame[8] == 0x66)
                return AnswerCopyUnit(frame, reply);
            if (frame[8] != 0x65)
                return null;
            switch (frame[9])
            {
                case 0x00:
                    reply.AddRange(new byte[] { 0x00, 0x00, 0x01, 0x00, 0x00, 0x10 });
                    reply.AddRange(Encoding.ASCII.GetBytes(Model.PadRight(16).Substring(0, 16)));
                    reply.Add(0x00);
                    return Seal(reply, true);
                case 0x07:
                    Press(frame[15] << 8 | frame[16]);
                    Update();
                    reply.AddRange(new byte[] { 0x07, 0x00, 0x00, 0x00, 0x00, 0x00 });
                    reply.AddRange(Display());
                    int word = StatusWord();
                    if (Model.StartsWith("EVO6000"))
                        reply.Add((byte)word);
                    else
                        reply.AddRange(new byte[] { (byte)((word >> 7) & 1), (byte)(word >> 8), (byte)(word & 0x7F) });
                    reply.Add(0x00);
                    return Seal(reply, true);
                case 0x08:
                    return Seal(ParameterReply(reply, frame[12] << 8 | frame[13]), true);
                default:
                    return null;
            }
        }

        private List<byte> ParameterReply(List<byte> reply, int address)
        {
            Update();
            Register register = Get(address);
            reply.AddRange(new byte[] { 0x08, register.Type, 0x00, (byte)(address >> 8), (byte)address, 0x00, 0x00, 0x00, 0xFF, 0xFF });
            reply.AddRange(new byte[] { (byte)(register.Default >> 8), (byte)register.Default, (byte)(register.Value >> 8), (byte)register.Value });
            return reply;
        }

        private ushort CopyWord(int index)
        {
            Register linked = _registers.Values.FirstOrDefault(r => r.CopyWord == index);
            return linked != null ? (ushort)linked.Value : _copyImage[index];
        }

        private byte[] AnswerCopyUnit(byte[] frame, List<byte> reply)
        {
            int offset = frame[12] << 8 | frame[13];
            int first = offset / 2;
            if (frame[9] == 0x00)
            {
                reply.Add(0x01);
                reply.AddRange(frame.Skip(10).Take(6));
                for (int i = first; i < first + 64; i++)
                {
                    ushort word = i < _copyImage.Length ? CopyWord(i) : (ushort)0;
                    reply.Add((byte)word);
                    reply.Add((byte)(word >> 8));
                }
                return Seal(reply, true);
            }
            for (int i = 0; i < 64 && first + i < _copyImage.Length && 17 + 2 * i < frame.Length - 4; i++)
            {
                ushort word = (ushort)(frame[16 + 2 * i] | frame[17 + 2 * i] << 8);
                _copyImage[first + i] = word;
                Register linked = _registers.Values.FirstOrDefault(r => r.CopyWord == first + i);
                if (linked != null)
                    linked.Value = word;
            }
            reply.Add(frame[9]);
            reply.AddRange(frame.Skip(10).Take(6));
            reply.Add(0x00);
            return Seal(reply, true);
        }

        /// <summary>
        /// Burn-in frames carry a device code in bytes 3..7: a parameter read (27 bytes), a
        /// parameter write (the request echoed) or a tool frame (echoed).
        /// </summary>
        private byte[] AnswerBurnIn(byte[] frame)
        {
            List<byte> reply = new List<byte>(frame.Take(9));
            if (frame.Length >= 20 && frame[8] == 0x65 && frame[9] == 0x08)
                return Seal(ParameterReply(reply, frame[12] << 8 | frame[13]), true);
            if (frame.Length >= 22 && frame[8] == 0x65 && frame[9] == 0x0D)
                Write(frame[12] << 8 | frame[13], frame[16] << 8 | frame[17]);
            return frame;
        }
    }
}
