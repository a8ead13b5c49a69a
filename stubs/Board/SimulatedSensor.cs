// Stand-in for the evaluation board and the sensor on it (no device here): a simulated sensor with a register
// image, feature pages (0x2F/0x30), RAM (0x5B/0x5C/0x5E), a FIFO and an optional aux magnetometer. It answers
// every read/write on its own thread, in order, and queues streaming packets while streaming runs.
//
// Frames it raises (layouts chosen to match the plug-in's parsers):
//  Protocol.ReadWriteFullResponseEvent: [0]=0xAA [1]=frame length [2]=part number (1..) [3]=0x01
//      [4]='B' read answer / 'A' write acknowledgement [5]=GUI mode (0x16 read, 0x22 write) [6]=interface (0 SPI, 1 I2C)
//      [7]=register [8]=byte count [9..10]=0 [11..]=data, then 0x0D 0x0A. A read answer over I2C carries one leading
//      byte before the register data (count = n + 1); over SPI on a chip with id 0xA0 (BMI263) two leading bytes.
//      Register reads longer than 16 bytes are answered as reads of 16, each a frame of its own ([2] = 1) with the
//      leading bytes; a RAM read through 0x5E is one burst in parts of 16 ([2] = 1, 2, ...), only part 1 with them.
//      A soft reset is acknowledged by an 8-byte frame with 'A' at [4].
//  Protocol.MemoryMapUpdate (read answers only): [0]=0xAA [1]=length [2]=1 [3]=0x01 [4]='B' [5]=register,
//      then SPI: one dummy byte and the n register bytes; I2C: the n register bytes.
//  Streaming packets in Protocol.ProtocolDecoder.StreamingData: [0]=0xAA [1]=packet length [2]=packet number
//      (bit 7 = more packets follow) [3]=0x01 [4]=kind, payload from [5], last two bytes 0x0D 0x0A.
//      0x87 polled data: one block per polled sensor in ascending sensor id, then a 2-byte big-endian bit mask
//           (bit n = sensor id n+1 present). A block holds, per register chunk of n, the n-1 registers after the
//           dummy byte (SPI) or one leading byte and the n registers (I2C); over SPI on chip 0xA0 the block starts
//           with two leading bytes. The block of sensor id 1 counts 2 bytes more than its chunks, the others
//           exactly their chunks (as the plug-in's DataParser counts them); a shorter block is padded with zeros.
//      0x8A interrupt data: [5]=sensor id [6..9]=sample counter, chunks from [10]: SPI each chunk one dummy byte and
//           n-1 registers, I2C n registers. FIFO data-block packets: payload from [10], length = [1] - 12 (over SPI
//           the first payload byte is the dummy byte, as in the 0x88 FIFO single read).
//      0x9A feature pages (DMA streaming): pages of 16 bytes from [5] (stride 16), I2C from [6] (stride 17).
//      0x88 FIFO single read: payload from [5], length = [1] - 7, packets numbered 1..N (N = 41 or 9).
//
// Measurement: the sensor lies still and flat. Each register read, streamed sample and FIFO frame takes a new sample
// into the accel (and, BMI2xy, gyro) data registers: accel about 1 g on Z and near 0 on X/Y, gyro near 0 dps, each
// with a small change from sample to sample, in LSB of the ranges in 0x41 and 0x43. A data register set with
// SetRegister keeps what was set (until a reset).
// Gyro trigger (0x7E 0x02): a gyro axis fails when its rate in 0x12..0x17 is beyond ±64 LSB (the sensor moves, as a
// test sets with SetRegister16); at rest every axis passes. The verdicts go to 0x6F on every trigger (bit 0 done,
// bits 1..3 X, Y, Z) and, for gyro BIST, to 0x6E.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using BSTProtocol;

namespace BSTBoard
{
    /// <summary>
    /// The simulated sensor on the board. Which sensor it stands in for is set with Configure (the example's
    /// command line does it); a test sets what streams with SetRegister / SetAuxRegister / PushFifo.
    /// </summary>
    public sealed class SimulatedSensor
    {
        private const int AuxDataBmi = 0x04;
        private const int AuxDataBma = 0x0A;

        /// <summary>Largest gyro rate (LSB) at which the gyro trigger counts an axis as resting.</summary>
        private const int GyroRestLimit = 64;

        private static SimulatedSensor _instance = new SimulatedSensor();

        private readonly object _lock = new object();
        private readonly byte[] _registers = new byte[256];
        private readonly bool[] _set = new bool[256];
        private readonly Random _noise = new Random(1);
        private readonly byte[] _aux = new byte[256];
        private readonly byte[][] _featurePages = new byte[256][];
        private readonly byte[] _ram = new byte[0x10000];
        private readonly List<byte> _fifo = new List<byte>();
        private readonly BlockingCollection<Action> _answers = new BlockingCollection<Action>();
        private readonly List<StreamSensor> _polled = new List<StreamSensor>();
        private readonly List<SSynchronousChunkDataStreamingSetting> _interruptSensors = new List<SSynchronousChunkDataStreamingSetting>();
        private DmaPollingChunkStreamingSettings _dmaSettings;
        private SSensorStreamingSetting _currentSettings;
        private FIFOSettingStructure _fifoRead;
        private Thread _streamThread;
        private volatile bool _streaming;
        private int _packetNumber;
        private uint _sampleCounter;
        private readonly Stopwatch _uptime = Stopwatch.StartNew();
        private double _streamStartMicroseconds;
        private bool _poweredOn = true;

        private SimulatedSensor()
        {
            for (int page = 0; page < _featurePages.Length; page++)
            {
                _featurePages[page] = new byte[16];
            }
            ResetRegisters();
            Thread answerThread = new Thread(AnswerLoop) { IsBackground = true, Name = "Board answers" };
            answerThread.Start();
        }

        #region Configuration (which sensor the board stands in for)

        /// <summary>Chip id in register 0x00.</summary>
        public static byte ChipId { get; private set; } = 0x24;

        /// <summary>Revision in register 0x01.</summary>
        public static byte Revision { get; private set; } = 0x00;

        /// <summary>True when an aux magnetometer (chip id 0x32 at aux register 0x40) answers behind the sensor.</summary>
        public static bool AuxMagnetometerPresent { get; private set; } = true;

        /// <summary>
        /// Chooses the sensor the board stands in for and resets it: chip id, revision, board SID (CBoard.SID),
        /// sensor name (CBoard.SensorName) and whether an aux magnetometer is present.
        /// </summary>
        public static void Configure(byte chipId, byte revision, int sid, string sensorName, bool auxMagnetometer)
        {
            ChipId = chipId;
            Revision = revision;
            AuxMagnetometerPresent = auxMagnetometer;
            CBoard.SID = sid;
            CBoard.SensorName = sensorName;
            _instance.Reset();
        }

        /// <summary>The board.</summary>
        public static SimulatedSensor Instance
        {
            get { return _instance; }
        }

        /// <summary>True for the BMI2xy family (board SID 440 or 504), whose aux data sit at 0x04.</summary>
        private static bool IsBmi2xy
        {
            get { return CBoard.SID == 440 || CBoard.SID == 504; }
        }

        /// <summary>Interface the plug-in drives the sensor over; chosen by the Asic.</summary>
        public ESensorInterface Interface { get; set; } = ESensorInterface.SPI;

        /// <summary>VDD current in µA reported by the current channel; when 0 it follows the enabled sensors.</summary>
        public double VddCurrentMicroAmps { get; set; }

        /// <summary>VDDIO current in µA reported by the current channel.</summary>
        public double VddioCurrentMicroAmps { get; set; } = 5;

        #endregion

        #region Register image (tests set what streams here)

        /// <summary>Current value of a register.</summary>
        public byte GetRegister(byte address)
        {
            lock (_lock)
            {
                return _registers[address];
            }
        }

        /// <summary>Sets a register directly (a data register set here is no longer simulated; streaming reads it).</summary>
        public void SetRegister(byte address, byte value)
        {
            lock (_lock)
            {
                _registers[address] = value;
                _set[address] = true;
            }
        }

        /// <summary>Sets a 16-bit little-endian value (e.g. an accel axis) at address and address + 1.</summary>
        public void SetRegister16(byte address, short value)
        {
            lock (_lock)
            {
                SetRegister(address, (byte)(value & 0xFF));
                SetRegister((byte)(address + 1), (byte)((value >> 8) & 0xFF));
            }
        }

        /// <summary>Sets a register of the aux magnetometer.</summary>
        public void SetAuxRegister(byte address, byte value)
        {
            lock (_lock)
            {
                _aux[address] = value;
            }
        }

        /// <summary>Current value of an aux magnetometer register.</summary>
        public byte GetAuxRegister(byte address)
        {
            lock (_lock)
            {
                return _aux[address];
            }
        }

        /// <summary>Copy of a 16-byte feature page (reached through 0x2F/0x30).</summary>
        public byte[] GetFeaturePage(byte page)
        {
            lock (_lock)
            {
                return (byte[])_featurePages[page].Clone();
            }
        }

        /// <summary>Copy of RAM bytes written through 0x5B/0x5C/0x5E.</summary>
        public byte[] GetRam(int start, int count)
        {
            lock (_lock)
            {
                byte[] data = new byte[count];
                Array.Copy(_ram, start, data, 0, count);
                return data;
            }
        }

        /// <summary>Queues raw bytes into the FIFO (read through 0x26).</summary>
        public void PushFifo(byte[] data)
        {
            lock (_lock)
            {
                _fifo.AddRange(data);
                UpdateFifoLength();
            }
        }

        #endregion

        #region Commands from the Asic / Protocol

        /// <summary>Reads count registers from address and answers on the board thread.</summary>
        public void Read(byte address, int count)
        {
            _answers.Add(() => AnswerRead(address, count));
        }

        /// <summary>Writes data from address on; acknowledges on the board thread when respond is true.</summary>
        public void Write(byte address, byte[] data, bool respond)
        {
            byte[] copy = (byte[])data.Clone();
            _answers.Add(() => AnswerWrite(address, copy, respond));
        }

        /// <summary>Switches the supplies; switching off and on again resets the sensor.</summary>
        public void SetPower(bool on)
        {
            lock (_lock)
            {
                if (on && !_poweredOn)
                {
                    ResetRegistersLocked();
                }
                _poweredOn = on;
            }
        }

        /// <summary>Sets direction, level and analog switch of the multi-IO pins and reports them back.</summary>
        public void SetMultiIO(ushort direction, ushort state, ushort analogSwitch)
        {
            _answers.Add(() =>
            {
                for (ushort pin = 0; pin <= 8; pin++)
                {
                    Protocol.RaiseControlsupdate(0x03, new ushort[] { (ushort)((analogSwitch >> pin) & 1), pin });
                    Protocol.RaiseControlsupdate(0x04, new ushort[] { (ushort)((direction >> pin) & 1), pin });
                    Protocol.RaiseControlsupdate(0x05, new ushort[] { (ushort)((state >> pin) & 1), pin });
                }
            });
        }

        /// <summary>Common timing of the polled sensors (the sensors keep their own sampling times); the feature page
        /// streaming set before it (BMI290) stays.</summary>
        public void SetGeneralStreaming(ushort samplingTime, ESamplingTimeUnit units)
        {
            StopStreaming();
            lock (_lock)
            {
                _polled.Clear();
                _currentSettings = null;
            }
        }

        /// <summary>Adds (or replaces) a polled sensor.</summary>
        public void AddPollingSensor(PollingChunkStreamingSettings settings, List<ushort> samplingTime)
        {
            lock (_lock)
            {
                _polled.RemoveAll(sensor => sensor.SensorId == settings.SensorID);
                _polled.Add(new StreamSensor
                {
                    SensorId = settings.SensorID,
                    Chunks = settings.ListOfBlockOfRegisters.Take(Math.Max(1, (int)settings.NumberOfBlockOfRegisterstoRead)).ToList(),
                    PeriodMicroseconds = ToMicroseconds(samplingTime),
                });
                _polled.Sort((a, b) => a.SensorId.CompareTo(b.SensorId));
            }
        }

        /// <summary>Adds (or replaces) an interrupt driven sensor.</summary>
        public void AddInterruptSensor(SSynchronousChunkDataStreamingSetting settings)
        {
            lock (_lock)
            {
                _interruptSensors.RemoveAll(sensor => sensor.SensorID == settings.SensorID);
                _interruptSensors.Add(settings);
            }
        }

        /// <summary>Sets the feature page (DMA) streaming.</summary>
        public void SetDmaStreaming(DmaPollingChunkStreamingSettings settings, List<ushort> samplingTime)
        {
            lock (_lock)
            {
                _dmaSettings = settings;
            }
        }

        /// <summary>Adds the board's current channel (sensor id 3) to polled streaming.</summary>
        public void SetCurrentStreaming(SSensorStreamingSetting settings)
        {
            lock (_lock)
            {
                _currentSettings = settings;
                _polled.RemoveAll(sensor => sensor.SensorId == settings.SensorID);
                _polled.Add(new StreamSensor
                {
                    SensorId = settings.SensorID,
                    IsCurrent = true,
                    Chunks = new List<ChunkDataSettingdetails>(),
                    PeriodMicroseconds = ToMicroseconds(new List<ushort> { settings.SamplingTime, (ushort)settings.SamplingTimeUnits }),
                });
                _polled.Sort((a, b) => a.SensorId.CompareTo(b.SensorId));
            }
        }

        /// <summary>Sets up a single FIFO read (started with EStreamingFeature.FIFOData).</summary>
        public void SetFifoRead(FIFOSettingStructure settings)
        {
            lock (_lock)
            {
                _fifoRead = settings;
            }
        }

        /// <summary>Starts (samples != None) or stops (None) streaming of the given feature.</summary>
        public void StartStopStreaming(EStreamingFeature feature, ESamples samples)
        {
            StopStreaming();
            if (samples == ESamples.None)
            {
                if (feature == EStreamingFeature.BMxxxInterruptData || feature == EStreamingFeature.Synchronous_Interrupt_Streaming
                    || feature == EStreamingFeature.DataBlock || feature == EStreamingFeature.Fifo)
                {
                    lock (_lock)
                    {
                        _interruptSensors.Clear();
                    }
                }
                return;
            }
            if (feature == EStreamingFeature.FIFOData)
            {
                _answers.Add(AnswerFifoRead);
                return;
            }
            bool interrupt = feature == EStreamingFeature.Synchronous_Interrupt_Streaming || feature == EStreamingFeature.BMxxxInterruptData
                || feature == EStreamingFeature.DataBlock;
            _streaming = true;
            _streamThread = new Thread(() => StreamLoop(interrupt)) { IsBackground = true, Name = "Board streaming" };
            _streamThread.Start();
        }

        #endregion

        #region Answers

        private void AnswerLoop()
        {
            foreach (Action answer in _answers.GetConsumingEnumerable())
            {
                try
                {
                    answer();
                }
                catch (Exception exception)
                {
                    Console.WriteLine("Board: " + exception.Message);
                }
            }
        }

        private void AnswerRead(byte address, int count)
        {
            byte[] data;
            lock (_lock)
            {
                if (!_poweredOn)
                {
                    return;
                }
                data = ReadRegistersLocked(address, count);
            }
            int leading = Interface == ESensorInterface.I2C ? 1 : (ChipId == 0xA0 ? 2 : 0);
            // Answers carry at most 16 register bytes per frame, as the board's payload limit.
            bool burst = address == 0x5E;
            int part = 1;
            for (int offset = 0; offset < count; offset += 16)
            {
                // Part 1 carries the interface's leading bytes; later parts of a RAM burst continue the data.
                int lead = part == 1 ? leading : 0;
                int length = Math.Min(16, count - offset);
                byte[] payload = new byte[lead + length];
                Array.Copy(data, offset, payload, lead, length);
                Protocol.RaiseReadWriteFullResponse(FullFrame((byte)'B', 0x16, (byte)(address + offset), payload, burst ? part++ : 1));
            }
            byte[] shortFrame = new byte[6 + (Interface == ESensorInterface.SPI ? 1 : 0) + count];
            shortFrame[0] = 0xAA;
            shortFrame[1] = (byte)shortFrame.Length;
            shortFrame[2] = 1;
            shortFrame[3] = 0x01;
            shortFrame[4] = (byte)'B';
            shortFrame[5] = address;
            Array.Copy(data, 0, shortFrame, shortFrame.Length - count, count);
            Protocol.RaiseMemoryMapUpdate(shortFrame);
        }

        private void AnswerWrite(byte address, byte[] data, bool respond)
        {
            bool reset;
            lock (_lock)
            {
                if (!_poweredOn)
                {
                    return;
                }
                reset = WriteRegistersLocked(address, data);
            }
            if (!respond)
            {
                return;
            }
            if (reset)
            {
                Protocol.RaiseReadWriteFullResponse(new byte[] { 0xAA, 0x08, 0x01, 0x01, (byte)'A', 0x22, address, 0x0D });
                return;
            }
            Protocol.RaiseReadWriteFullResponse(FullFrame((byte)'A', 0x22, address, data, 1));
        }

        private byte[] FullFrame(byte kind, byte guiMode, byte address, byte[] payload, int part)
        {
            byte[] frame = new byte[11 + payload.Length + 2];
            frame[0] = 0xAA;
            frame[1] = (byte)Math.Min(255, frame.Length);
            frame[2] = (byte)part;
            frame[3] = 0x01;
            frame[4] = kind;
            frame[5] = guiMode;
            frame[6] = (byte)(Interface == ESensorInterface.I2C ? 1 : 0);
            frame[7] = address;
            frame[8] = (byte)payload.Length;
            Array.Copy(payload, 0, frame, 11, payload.Length);
            frame[frame.Length - 2] = 0x0D;
            frame[frame.Length - 1] = 0x0A;
            return frame;
        }

        #endregion

        #region Register behaviour

        private void Reset()
        {
            StopStreaming();
            lock (_lock)
            {
                ResetRegistersLocked();
                _poweredOn = true;
            }
        }

        private void ResetRegisters()
        {
            lock (_lock)
            {
                ResetRegistersLocked();
            }
        }

        /// <summary>Reset values the plug-in relies on (configuration registers, status, aux interface).</summary>
        private void ResetRegistersLocked()
        {
            Array.Clear(_registers, 0, _registers.Length);
            _registers[0x00] = ChipId;
            _registers[0x01] = Revision;
            _registers[0x03] = 0x10;                 // command ready
            _registers[0x40] = 0xA8;                 // accel: ODR 100 Hz, normal bandwidth, performance mode
            _registers[0x41] = IsBmi2xy ? (byte)0x02 : (byte)0x01;  // accel range ±8 g / ±4 g
            _registers[0x42] = 0xA9;                 // gyro: ODR 200 Hz
            _registers[0x44] = 0x46;                 // aux ODR
            _registers[0x45] = 0x88;                 // FIFO downsampling
            _registers[0x47] = 0x02;                 // FIFO watermark
            _registers[0x48] = 0x02;                 // FIFO config 0 (time frame)
            _registers[0x49] = 0x10;                 // FIFO config 1 (header mode)
            _registers[0x4B] = 0x20;                 // aux device address
            _registers[0x7C] = 0x03;                 // advanced power save
            Array.Clear(_set, 0, _set.Length);
            SampleLocked();
            _fifo.Clear();
            foreach (byte[] page in _featurePages)
            {
                Array.Clear(page, 0, page.Length);
            }
            Array.Clear(_aux, 0, _aux.Length);
            if (AuxMagnetometerPresent)
            {
                _aux[0x40] = 0x32;                   // aux magnetometer chip id
            }
        }

        private byte[] ReadRegistersLocked(byte address, int count)
        {
            byte[] data = new byte[Math.Max(0, count)];
            int page = _registers[0x2F] & 0xFF;
            SampleLocked();
            for (int i = 0; i < data.Length; i++)
            {
                int register = address + i;
                if (address == 0x26)
                {
                    // FIFO data: every byte read comes from the FIFO.
                    data[i] = PopFifoLocked();
                }
                else if (address == 0x5E)
                {
                    data[i] = _ram[(RamAddressLocked() + i) & 0xFFFF];
                }
                else if (register >= 0x30 && register <= 0x3F)
                {
                    data[i] = _featurePages[page][register - 0x30];
                }
                else
                {
                    data[i] = register <= 0xFF ? DataRegisterLocked((byte)register) : (byte)0;
                }
            }
            if (address == 0x26)
            {
                UpdateFifoLength();
            }
            return data;
        }

        /// <summary>Register value as read; the accel data registers carry the self-test excitation.</summary>
        private byte DataRegisterLocked(byte register)
        {
            int accelBase = IsBmi2xy ? 0x0C : 0x12;
            byte selfTest = _registers[0x6D];
            if ((selfTest & 0x01) != 0 && register >= accelBase && register < accelBase + 6)
            {
                int axis = (register - accelBase) / 2;
                short raw = (short)(_registers[accelBase + axis * 2] | (_registers[accelBase + axis * 2 + 1] << 8));
                // Excitation of 4 g (amplitude high) or 2 g, in LSB of the selected range; bit 2 is the sign.
                int excitation = AccelLsbPerGLocked() * ((selfTest & 0x08) != 0 ? 4 : 2);
                int value = raw + (((selfTest & 0x04) != 0) ? excitation : -excitation);
                value = Math.Max(short.MinValue, Math.Min(short.MaxValue, value));
                return (byte)(((register - accelBase) % 2 == 0) ? (value & 0xFF) : ((value >> 8) & 0xFF));
            }
            return _registers[register];
        }

        /// <summary>Accel LSB per g for the range in 0x41 (0 = ±2 g ... 3 = ±16 g).</summary>
        private int AccelLsbPerGLocked()
        {
            return 32768 / (2 << (_registers[0x41] & 0x03));
        }

        /// <summary>
        /// A new sample of the sensor lying still and flat into the data registers not set with SetRegister:
        /// accel about 1 g on Z, near 0 g on X/Y; BMI2xy gyro near 0 dps (range in 0x43: 0 = ±2000 ... 4 = ±125 dps).
        /// </summary>
        private void SampleLocked()
        {
            int accelBase = IsBmi2xy ? 0x0C : 0x12;
            int lsbPerG = AccelLsbPerGLocked();
            SampleAxisLocked(accelBase, 0.01 * lsbPerG);
            SampleAxisLocked(accelBase + 2, 0.01 * lsbPerG);
            SampleAxisLocked(accelBase + 4, 0.01 * lsbPerG, lsbPerG);
            if (IsBmi2xy)
            {
                double lsbPerDps = 32768.0 / (2000 >> Math.Min(4, _registers[0x43] & 0x07));
                for (int axis = 0; axis < 3; axis++)
                {
                    SampleAxisLocked(0x12 + axis * 2, 0.1 * lsbPerDps);
                }
            }
        }

        /// <summary>One axis: mean plus a random change within ±spread (LSB), unless its bytes were set.</summary>
        private void SampleAxisLocked(int address, double spread, double mean = 0)
        {
            int value = (int)Math.Round(mean + spread * (2 * _noise.NextDouble() - 1));
            if (!_set[address])
            {
                _registers[address] = (byte)(value & 0xFF);
            }
            if (!_set[address + 1])
            {
                _registers[address + 1] = (byte)((value >> 8) & 0xFF);
            }
        }

        /// <summary>Writes registers; returns true for a soft reset.</summary>
        private bool WriteRegistersLocked(byte address, byte[] data)
        {
            if (address == 0x5E)
            {
                int ramAddress = RamAddressLocked();
                for (int i = 0; i < data.Length; i++)
                {
                    _ram[(ramAddress + i) & 0xFFFF] = data[i];
                }
                return false;
            }
            if (address == 0x26)
            {
                return false;
            }
            for (int i = 0; i < data.Length; i++)
            {
                int register = address + i;
                if (register > 0xFF)
                {
                    break;
                }
                if (register >= 0x30 && register <= 0x3F)
                {
                    _featurePages[_registers[0x2F]][register - 0x30] = data[i];
                    continue;
                }
                if (register == 0x00)
                {
                    continue;                          // chip id is read only
                }
                if (register == 0x7E)
                {
                    if (Command(data[i]))
                    {
                        return true;
                    }
                    continue;
                }
                _registers[register] = data[i];
                AfterWriteLocked((byte)register, data[i]);
            }
            return false;
        }

        private void AfterWriteLocked(byte register, byte value)
        {
            switch (register)
            {
                case 0x59:
                    // Initialisation done: internal status reports "init OK".
                    if ((value & 0x01) != 0)
                    {
                        _registers[IsBmi2xy ? 0x21 : 0x2A] = 0x01;
                    }
                    break;
                case 0x4D:
                    // Aux read: 8 bytes from the aux address into the aux data registers.
                    for (int i = 0; i < 8; i++)
                    {
                        _registers[(IsBmi2xy ? AuxDataBmi : AuxDataBma) + i] = _aux[(value + i) & 0xFF];
                    }
                    break;
                case 0x4E:
                    // Aux write: the byte in 0x4F goes to the aux address.
                    _aux[value] = _registers[0x4F];
                    break;
            }
        }

        /// <summary>Command register 0x7E; returns true for a soft reset.</summary>
        private bool Command(byte command)
        {
            switch (command)
            {
                case 0xB6:
                    ResetRegistersLocked();
                    return true;
                case 0xB0:
                    _fifo.Clear();
                    UpdateFifoLength();
                    break;
                case 0xA0:
                    // NVM program: taken only when the sensor is ready for a command (0x03 bit 4) and NVM programming
                    // is enabled (0x6A bit 1); it is written at once and leaves command ready as it was, so a sensor
                    // still busy with an earlier command (ready clear) never reports the write done.
                    break;
                case 0x02:
                    // Gyro CRT / self test: finishes at once, clears "running", toggles "ready for download".
                    _registers[0x69] = (byte)((_registers[0x69] & ~0x04) ^ 0x08);
                    GyroTriggerLocked();
                    break;
            }
            return false;
        }

        /// <summary>
        /// Gyro trigger (0x7E 0x02) on the feature page selected in 0x2F: byte 3 bit 0 chooses CRT (1) or gyro
        /// BIST (0). A gyro axis passes when the sensor rests on it (its rate in 0x12..0x17 within ±GyroRestLimit);
        /// the gyro self-test result 0x6F gets the axes on every trigger (bit 0 done, bits 1..3 X, Y, Z);
        /// BIST reports them in 0x6E (bit 0 all, bits 1..3 X, Y, Z), CRT its status in byte 6 bits 3..4
        /// (0 done, 1 pre-condition error while the sensor moves).
        /// </summary>
        private void GyroTriggerLocked()
        {
            byte[] page = _featurePages[_registers[0x2F]];
            int result = 0;
            for (int axis = 0; axis < 3; axis++)
            {
                short rate = (short)(_registers[0x12 + axis * 2] | (_registers[0x13 + axis * 2] << 8));
                if (Math.Abs((int)rate) <= GyroRestLimit)
                {
                    result |= 0x02 << axis;
                }
            }
            bool resting = result == 0x0E;
            _registers[0x6F] = (byte)(result | 0x01);
            if ((page[3] & 0x01) != 0)
            {
                page[6] = (byte)((page[6] & ~0x18) | ((resting ? 0 : 1) << 3));
            }
            else
            {
                _registers[0x6E] = (byte)(result | (resting ? 0x01 : 0));
            }
        }

        private int RamAddressLocked()
        {
            // 0x5B holds address bits 0..3 and 0x5C bits 4..11, both in 16-bit words.
            return ((_registers[0x5B] & 0x0F) | (_registers[0x5C] << 4)) * 2;
        }

        private byte PopFifoLocked()
        {
            if (_fifo.Count == 0)
            {
                FillFifoLocked(64);
            }
            byte value = _fifo.Count > 0 ? _fifo[0] : (byte)0x80;
            if (_fifo.Count > 0)
            {
                _fifo.RemoveAt(0);
            }
            return value;
        }

        /// <summary>
        /// Fills the FIFO with frames built from the current data registers (enabled by 0x49: bit 5 aux,
        /// bit 6 accel, bit 7 gyro; bit 4 header mode) until at least count bytes are queued; with wholeFrames,
        /// only while a whole frame still fits in count bytes.
        /// </summary>
        private void FillFifoLocked(int count, bool wholeFrames = false)
        {
            byte config = _registers[0x49];
            bool aux = (config & 0x20) != 0;
            bool accel = (config & 0x40) != 0;
            bool gyro = (config & 0x80) != 0;
            if (!aux && !accel && !gyro)
            {
                return;
            }
            int accelBase = IsBmi2xy ? 0x0C : 0x12;
            int auxBase = IsBmi2xy ? AuxDataBmi : AuxDataBma;
            int frameLength = ((config & 0x10) != 0 ? 1 : 0) + (aux ? 8 : 0) + (gyro ? 6 : 0) + (accel ? 6 : 0);
            while (wholeFrames ? _fifo.Count + frameLength <= count : _fifo.Count < count)
            {
                SampleLocked();
                byte header = (byte)(0x80 | (aux ? 0x10 : 0) | (gyro ? 0x08 : 0) | (accel ? 0x04 : 0));
                // Header-less mode (0x49 bit 4 clear): the frames hold only the samples.
                if ((config & 0x10) != 0)
                {
                    _fifo.Add(header);
                }
                if (aux)
                {
                    for (int i = 0; i < 8; i++)
                    {
                        _fifo.Add(_registers[auxBase + i]);
                    }
                }
                if (gyro)
                {
                    for (int i = 0; i < 6; i++)
                    {
                        _fifo.Add(_registers[0x12 + i]);
                    }
                }
                if (accel)
                {
                    for (int i = 0; i < 6; i++)
                    {
                        _fifo.Add(DataRegisterLocked((byte)(accelBase + i)));
                    }
                }
            }
            UpdateFifoLength();
        }

        private void UpdateFifoLength()
        {
            _registers[0x24] = (byte)(_fifo.Count & 0xFF);
            _registers[0x25] = (byte)((_fifo.Count >> 8) & 0x3F);
        }

        #endregion

        #region Streaming

        private void StopStreaming()
        {
            _streaming = false;
            Thread thread = _streamThread;
            if (thread != null && thread != Thread.CurrentThread)
            {
                thread.Join(500);
            }
            _streamThread = null;
        }

        private static double ToMicroseconds(List<ushort> samplingTime)
        {
            if (samplingTime == null || samplingTime.Count < 2)
            {
                return 10000;
            }
            double time = samplingTime[0] * ((ESamplingTimeUnit)samplingTime[1] == ESamplingTimeUnit.MilliSecond ? 1000.0 : 1.0);
            return Math.Max(100, time);
        }

        /// <summary>Accel output data rate in Hz from ACC_CONF (0x40 bits 0..3; 8 = 100 Hz).</summary>
        private double AccelOdrLocked()
        {
            int odr = _registers[0x40] & 0x0F;
            return odr == 0 ? 100 : 100 * Math.Pow(2, odr - 8);
        }

        private void StreamLoop(bool interrupt)
        {
            Stopwatch clock = Stopwatch.StartNew();
            _streamStartMicroseconds = _uptime.Elapsed.TotalMilliseconds * 1000;
            Dictionary<object, double> due = new Dictionary<object, double>();
            while (_streaming)
            {
                double now = clock.Elapsed.TotalMilliseconds * 1000;
                int produced = 0;
                lock (_lock)
                {
                    if (interrupt)
                    {
                        double period = 1e6 / Math.Max(1, AccelOdrLocked());
                        foreach (SSynchronousChunkDataStreamingSetting sensor in _interruptSensors)
                        {
                            produced += Produce(due, sensor, now, period, () => InterruptPacketLocked(sensor));
                        }
                        if (_dmaSettings != null)
                        {
                            produced += Produce(due, _dmaSettings, now, period, DmaPacketLocked);
                        }
                    }
                    else
                    {
                        produced += ProducePolled(due, now);
                        if (_dmaSettings != null)
                        {
                            produced += Produce(due, _dmaSettings, now, 1e6 / Math.Max(1, AccelOdrLocked()), DmaPacketLocked);
                        }
                    }
                }
                Thread.Sleep(produced > 0 ? 1 : 2);
            }
        }

        private int Produce(Dictionary<object, double> due, object key, double now, double period, Func<byte[]> build)
        {
            double next;
            if (!due.TryGetValue(key, out next) || now - next > 1e6)
            {
                next = now;
            }
            int count = 0;
            while (next <= now && count < 100)
            {
                SetSensorTimeLocked(next);
                SampleLocked();
                Protocol.ProtocolDecoder.StreamingData.Add(build());
                next += period;
                count++;
            }
            due[key] = next;
            return count;
        }

        private int ProducePolled(Dictionary<object, double> due, double now)
        {
            int count = 0;
            while (count < 100)
            {
                List<StreamSensor> present = new List<StreamSensor>();
                double earliest = double.MaxValue;
                foreach (StreamSensor sensor in _polled)
                {
                    double next;
                    if (!due.TryGetValue(sensor, out next) || now - next > 1e6)
                    {
                        next = now;
                        due[sensor] = next;
                    }
                    earliest = Math.Min(earliest, next);
                }
                if (earliest > now)
                {
                    break;
                }
                foreach (StreamSensor sensor in _polled)
                {
                    if (due[sensor] <= earliest)
                    {
                        present.Add(sensor);
                        due[sensor] += sensor.PeriodMicroseconds;
                    }
                }
                SetSensorTimeLocked(earliest);
                SampleLocked();
                Protocol.ProtocolDecoder.StreamingData.Add(PolledPacketLocked(present));
                count++;
            }
            return count;
        }

        /// <summary>
        /// Sensor time registers 0x18..0x1A (24 bit, 39.0625 µs per LSB) at the time of a streamed sample, given in
        /// µs since the stream started; the sensor time counts from the board's start.
        /// </summary>
        private void SetSensorTimeLocked(double sampleMicroseconds)
        {
            uint ticks = (uint)((_streamStartMicroseconds + sampleMicroseconds) / 39.0625) & 0xFFFFFF;
            _registers[0x18] = (byte)ticks;
            _registers[0x19] = (byte)(ticks >> 8);
            _registers[0x1A] = (byte)(ticks >> 16);
        }

        private byte[] PolledPacketLocked(List<StreamSensor> present)
        {
            List<byte> payload = new List<byte>();
            int mask = 0;
            for (int i = 0; i < present.Count; i++)
            {
                StreamSensor sensor = present[i];
                mask |= 1 << (sensor.SensorId - 1);
                List<byte> block = new List<byte>();
                if (sensor.IsCurrent)
                {
                    block.AddRange(CurrentBlockLocked());
                }
                else
                {
                    if (Interface == ESensorInterface.SPI && ChipId == 0xA0)
                    {
                        block.AddRange(new byte[2]);
                    }
                    foreach (ChunkDataSettingdetails chunk in sensor.Chunks)
                    {
                        // Over SPI the chunk's count includes the dummy byte, which the board does not hand on.
                        int registers = Interface == ESensorInterface.SPI ? chunk.NoofDataRegisters - 1 : chunk.NoofDataRegisters;
                        if (Interface == ESensorInterface.I2C)
                        {
                            block.Add(0x00);
                        }
                        for (int r = 0; r < registers; r++)
                        {
                            int register = (chunk.DataRegisterStartAddress + r) & 0xFF;
                            block.Add(DataRegisterLocked((byte)register));
                        }
                    }
                    int length = sensor.Chunks.Sum(chunk => chunk.NoofDataRegisters) + (sensor.SensorId == 1 ? 2 : 0);
                    while (block.Count < length)
                    {
                        block.Add(0x00);
                    }
                    if (block.Count > length && i < present.Count - 1)
                    {
                        block.RemoveRange(length, block.Count - length);
                    }
                }
                payload.AddRange(block);
            }
            payload.Add((byte)((mask >> 8) & 0xFF));
            payload.Add((byte)(mask & 0xFF));
            return Packet(0x87, payload, 5);
        }

        /// <summary>Current channel block (16 bytes): VDD, VDDIO in mV; VDD, VDDIO current in 0.1 µA (little endian).</summary>
        private byte[] CurrentBlockLocked()
        {
            double vddCurrent = VddCurrentMicroAmps;
            if (vddCurrent <= 0)
            {
                byte power = _registers[0x7D];
                vddCurrent = 3 + ((power & 0x04) != 0 ? 150 : 0) + ((power & 0x02) != 0 ? 850 : 0) + ((power & 0x01) != 0 ? 100 : 0);
            }
            byte[] block = new byte[16];
            ushort vdd = CBoard.VDDValue;
            ushort vddio = CBoard.VDDIOValue;
            uint vddTenths = (uint)(vddCurrent * 10);
            uint vddioTenths = (uint)(VddioCurrentMicroAmps * 10);
            block[1] = (byte)(vdd & 0xFF);
            block[2] = (byte)(vdd >> 8);
            block[3] = (byte)(vddio & 0xFF);
            block[4] = (byte)(vddio >> 8);
            BitConverter.GetBytes(vddTenths).CopyTo(block, 5);
            BitConverter.GetBytes(vddioTenths).CopyTo(block, 9);
            return block;
        }

        private byte[] InterruptPacketLocked(SSynchronousChunkDataStreamingSetting sensor)
        {
            if (sensor.StreamDetails != null && sensor.StreamDetails.Count == 1 && sensor.StreamDetails[0].DataRegisterStartAddress == 0x26)
            {
                return FifoBlockPacketLocked(sensor.StreamDetails[0].NoofDataRegisters);
            }
            List<byte> payload = new List<byte>();
            payload.Add(sensor.SensorID);
            _sampleCounter++;
            payload.AddRange(BitConverter.GetBytes(_sampleCounter));
            foreach (ChunkDataSettingdetails chunk in sensor.StreamDetails ?? new List<ChunkDataSettingdetails>())
            {
                int registers = chunk.NoofDataRegisters;
                if (Interface == ESensorInterface.SPI)
                {
                    payload.Add(0x00);
                    registers--;
                }
                for (int r = 0; r < registers; r++)
                {
                    int register = (chunk.DataRegisterStartAddress + r) & 0xFF;
                    byte value = DataRegisterLocked((byte)register);
                    if (register == 0x1D)
                    {
                        // Data-ready bits of the interrupt status: new accel (bit 7) and gyro (bit 6) data.
                        value |= 0xC0;
                    }
                    payload.Add(value);
                }
            }
            return Packet(0x8A, payload, 5);
        }

        /// <summary>FIFO data-block streaming: one FIFO read of count bytes split into numbered packets.</summary>
        private byte[] FifoBlockPacketLocked(int count)
        {
            List<byte> data = new List<byte>();
            // Over SPI the read starts with one dummy byte, as the register reads do.
            if (Interface == ESensorInterface.SPI)
            {
                data.Add(0x00);
            }
            // The sensor hands out whole frames: the block holds the frames that fit, then over-read bytes (0x80),
            // so every block starts with a frame (the plug-in parses each block on its own).
            FillFifoLocked(count - data.Count, true);
            while (data.Count < count)
            {
                data.Add(_fifo.Count > 0 ? PopFifoLocked() : (byte)0x80);
            }
            UpdateFifoLength();
            const int perPacket = 240;
            int parts = (count + perPacket - 1) / perPacket;
            for (int part = 1; part <= parts; part++)
            {
                List<byte> payload = new List<byte>(new byte[5]);
                payload.AddRange(data.Skip((part - 1) * perPacket).Take(perPacket));
                byte number = (byte)(part < parts ? (0x80 | part) : part);
                byte[] packet = Packet(0x8A, payload, 5, number);
                if (part < parts)
                {
                    Protocol.ProtocolDecoder.StreamingData.Add(packet);
                }
                else
                {
                    return packet;
                }
            }
            return Packet(0x8A, new List<byte>(new byte[5]), 5, 1);
        }

        /// <summary>Feature-page streaming: four 16-byte pages read through 0x2F/0x30.</summary>
        private byte[] DmaPacketLocked()
        {
            List<byte> payload = new List<byte>();
            if (Interface == ESensorInterface.I2C)
            {
                payload.Add(0x00);
            }
            foreach (DmaChunkSettingDetail chunk in _dmaSettings.ListOfDmaChunks ?? new List<DmaChunkSettingDetail>())
            {
                payload.AddRange(_featurePages[chunk.DmaPageNumber]);
                if (Interface == ESensorInterface.I2C)
                {
                    payload.Add(0x00);
                }
            }
            while (payload.Count < 70)
            {
                payload.Add(0x00);
            }
            return Packet(0x9A, payload, 5);
        }

        /// <summary>Answers a single FIFO read (EStreamingFeature.FIFOData) with numbered packets.</summary>
        private void AnswerFifoRead()
        {
            FIFOSettingStructure settings;
            List<byte> data = new List<byte>();
            lock (_lock)
            {
                settings = _fifoRead;
                if (settings == null)
                {
                    return;
                }
                FillFifoLocked(settings.NoofFIFOBytesToRead);
                // Over SPI the read starts with one dummy byte, as the register reads do.
                if (Interface == ESensorInterface.SPI)
                {
                    data.Add(0x00);
                }
                while (data.Count < settings.NoofFIFOBytesToRead)
                {
                    data.Add(PopFifoLocked());
                }
                UpdateFifoLength();
            }
            int parts = data.Count > 1024 ? 41 : 9;
            int perPacket = parts == 41 ? 51 : Math.Max(1, (data.Count + parts - 1) / parts);
            if (parts == 9 && perPacket == 51)
            {
                perPacket = 52;
            }
            for (int part = 1; part <= parts; part++)
            {
                List<byte> payload = data.Skip((part - 1) * perPacket).Take(perPacket).ToList();
                while (payload.Count < perPacket)
                {
                    payload.Add(0x80);
                }
                Protocol.ProtocolDecoder.StreamingData.Add(Packet(0x88, payload, 5, (byte)part));
            }
        }

        private byte[] Packet(byte kind, List<byte> payload, int payloadStart, byte? number = null)
        {
            byte[] packet = new byte[payloadStart + payload.Count + 2];
            packet[0] = 0xAA;
            packet[1] = (byte)Math.Min(255, packet.Length);
            if (number.HasValue)
            {
                packet[2] = number.Value;
            }
            else
            {
                _packetNumber = (_packetNumber % 127) + 1;
                packet[2] = (byte)_packetNumber;
            }
            packet[3] = 0x01;
            packet[4] = kind;
            payload.CopyTo(packet, payloadStart);
            packet[packet.Length - 2] = 0x0D;
            packet[packet.Length - 1] = 0x0A;
            return packet;
        }

        /// <summary>One polled sensor of the current streaming set-up.</summary>
        private sealed class StreamSensor
        {
            public byte SensorId;
            public bool IsCurrent;
            public List<ChunkDataSettingdetails> Chunks;
            public double PeriodMicroseconds;
        }

        #endregion
    }
}
