// Stand-in for the host's BSTASICS library (not available here): the sensor's register map with an indexer and
// named bit fields. Bit positions follow the registers the plug-in names (0x40 accel config, 0x41 range,
// 0x42/0x43 gyro, 0x44 aux, 0x45-0x49 FIFO, 0x53-0x58 interrupts, 0x69 CRT, 0x6D self test, 0x70-0x77 offsets,
// 0x7C/0x7D power, 0x7E command); where nothing names a position it was chosen once here.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using BSTBoard;

namespace BSTASICS
{
    /// <summary>
    /// Register map. On the live map, setting a named field while TransmitToBoard writes its register to the
    /// board; an update through the indexer while TransmitToBoard is off (a board answer) mirrors the value into
    /// the shadow map and raises ASICPropertyUpdateEvent for the fields of that register. The shadow map raises
    /// BinaryViewUpdateEvent when a value changes other than through the binary view (UpdateControl).
    /// </summary>
    public class CAALX31MMP : INotifyPropertyChanged
    {
        /// <summary>Settings the plug-in follows when the board reports them.</summary>
        public enum ResponseType
        {
            AccODR,
            AccRange,
            AccPerformMode,
            AccEnable,
            AdvancePowerSave,
            MagODR,
            MagEnable,
            GyroODR,
            GyroRange,
            GyroBandWidth,
            GyroPerformanceMode,
            GyroNoisePerformanceMode,
            GyroEnable,
            TempEnable,
        }

        /// <summary>A bit field: register, first bit, width, and the response it reports (if any).</summary>
        private sealed class BitField
        {
            public BitField(string name, byte register, int shift, int width, ResponseType? response = null)
            {
                Name = name;
                Register = register;
                Shift = shift;
                Width = width;
                Response = response;
            }

            public string Name { get; }
            public byte Register { get; }
            public int Shift { get; }
            public int Width { get; }
            public ResponseType? Response { get; }
            public int Mask
            {
                get { return ((1 << Width) - 1) << Shift; }
            }
        }

        private static readonly BitField[] Fields =
        {
            new BitField(nameof(FIFOLength), 0x24, 0, 8),
            new BitField(nameof(FIFOLength), 0x25, 0, 6),
            new BitField(nameof(AccelODR), 0x40, 0, 4, ResponseType.AccODR),
            new BitField(nameof(AccelBW), 0x40, 4, 3),
            new BitField(nameof(PerformanceMode), 0x40, 7, 1, ResponseType.AccPerformMode),
            new BitField(nameof(AccelRange), 0x41, 0, 2, ResponseType.AccRange),
            new BitField(nameof(GyroODR), 0x42, 0, 4, ResponseType.GyroODR),
            new BitField(nameof(GyroBW), 0x42, 4, 2, ResponseType.GyroBandWidth),
            new BitField(nameof(GyroNoisePerformanceMode), 0x42, 6, 1, ResponseType.GyroNoisePerformanceMode),
            new BitField(nameof(GyroPerformanceMode), 0x42, 7, 1, ResponseType.GyroPerformanceMode),
            new BitField(nameof(GyroRange), 0x43, 0, 3, ResponseType.GyroRange),
            new BitField(nameof(MagODR), 0x44, 0, 4, ResponseType.MagODR),
            new BitField(nameof(GyroFIFODownSampling), 0x45, 0, 3),
            new BitField(nameof(GyroFIFOFiltdata), 0x45, 3, 1),
            new BitField(nameof(AccFIFODownSampling), 0x45, 4, 3),
            new BitField(nameof(AccFIFOFiltdata), 0x45, 7, 1),
            new BitField(nameof(FIFOWM), 0x46, 0, 8),
            new BitField(nameof(FIFOWM), 0x47, 0, 5),
            new BitField(nameof(FifoStopOnFull), 0x48, 0, 1),
            new BitField(nameof(FifoTimeEn), 0x48, 1, 1),
            new BitField(nameof(FifoTagInt1En), 0x49, 0, 1),
            new BitField(nameof(FifoTagInt2En), 0x49, 2, 1),
            new BitField(nameof(FifoHeaderEn), 0x49, 4, 1),
            new BitField(nameof(FifoMagEn), 0x49, 5, 1),
            new BitField(nameof(FifoAccEn), 0x49, 6, 1),
            new BitField(nameof(FifoGyroEn), 0x49, 7, 1),
            new BitField(nameof(Int1Lvl), 0x53, 1, 1),
            new BitField(nameof(Int1OutputEn), 0x53, 3, 1),
            new BitField(nameof(Int2Lvl), 0x54, 1, 1),
            new BitField(nameof(Int2OutputEn), 0x54, 3, 1),
            new BitField(nameof(IntLatch), 0x55, 0, 1),
            new BitField(nameof(Int2Intc), 0x57, 0, 1),
            new BitField(nameof(FifoFullInt1), 0x58, 0, 1),
            new BitField(nameof(FifoWMInt1), 0x58, 1, 1),
            new BitField(nameof(Int1Drdy), 0x58, 2, 1),
            new BitField(nameof(FifoFullInt2), 0x58, 4, 1),
            new BitField(nameof(FifoWMInt2), 0x58, 5, 1),
            new BitField(nameof(CrtRunning), 0x69, 2, 1),
            new BitField(nameof(RdyForDl), 0x69, 3, 1),
            new BitField(nameof(OISEnable), 0x6B, 4, 1),
            new BitField(nameof(AccSelfTestEn), 0x6D, 0, 1),
            new BitField(nameof(AccSelfTestSign), 0x6D, 2, 1),
            new BitField(nameof(AccSelfTestAmp), 0x6D, 3, 1),
            new BitField(nameof(AccOffsetEn), 0x70, 3, 1),
            new BitField(nameof(AccOffsetX), 0x71, 0, 8),
            new BitField(nameof(AccOffsetY), 0x72, 0, 8),
            new BitField(nameof(AccOffsetZ), 0x73, 0, 8),
            new BitField(nameof(GyroOffsetX), 0x74, 0, 8),
            new BitField(nameof(GyroOffsetY), 0x75, 0, 8),
            new BitField(nameof(GyroOffsetZ), 0x76, 0, 8),
            new BitField(nameof(GyroOffsetX), 0x77, 0, 2),
            new BitField(nameof(GyroOffsetY), 0x77, 2, 2),
            new BitField(nameof(GyroOffsetZ), 0x77, 4, 2),
            new BitField(nameof(GyroOffsetEnable), 0x77, 6, 1),
            new BitField(nameof(FastOffsetCompenGyroEnable), 0x77, 7, 1),
            new BitField(nameof(AdvancePowerSave), 0x7C, 0, 1, ResponseType.AdvancePowerSave),
            new BitField(nameof(MagEnable), 0x7D, 0, 1, ResponseType.MagEnable),
            new BitField(nameof(GyroEnable), 0x7D, 1, 1, ResponseType.GyroEnable),
            new BitField(nameof(AccelEnable), 0x7D, 2, 1, ResponseType.AccEnable),
            new BitField(nameof(TempEnable), 0x7D, 3, 1, ResponseType.TempEnable),
        };

        private readonly byte[] _memoryMap = new byte[256];

        /// <summary>Registers the board has answered; before its first answer a register has no value to compare.</summary>
        private readonly bool[] _answered = new bool[256];

        /// <summary>Raised for each reported field of a register the board answered (field value as index).</summary>
        public static event Action<ResponseType, byte> ASICPropertyUpdateEvent;

        /// <summary>Raised with the register address when a shadow register changed.</summary>
        public static event Action<byte> BinaryViewUpdateEvent;

        /// <summary>Raised for data bindings when a field changed.</summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>Shadow map the live map mirrors board answers into.</summary>
        internal CAALX31MMP Shadow { get; set; }

        internal bool IsShadow { get; set; }

        /// <summary>When true, named fields set on the live map are written to the board.</summary>
        public bool TransmitToBoard { get; set; } = true;

        /// <summary>When true, every answered field is reported even if its value did not change.</summary>
        public bool FirstTimeUpdate { get; set; }

        /// <summary>True while the binary view itself sets a shadow register (no echo to the view).</summary>
        public bool UpdateControl { get; set; }

        /// <summary>The register values (256 registers).</summary>
        public byte[] MemoryMap
        {
            get { return _memoryMap; }
        }

        /// <summary>Register value.</summary>
        public byte this[byte address]
        {
            get { return _memoryMap[address]; }
            set { SetRegister(address, value, !IsShadow && !TransmitToBoard); }
        }

        private void SetRegister(byte address, byte value, bool fromBoard)
        {
            byte previous = _memoryMap[address];
            _memoryMap[address] = value;
            if (IsShadow)
            {
                NotifyFields(address);
                if (!UpdateControl)
                {
                    BinaryViewUpdateEvent?.Invoke(address);
                }
                return;
            }
            if (fromBoard)
            {
                if (Shadow != null)
                {
                    Shadow.FirstTimeUpdate = FirstTimeUpdate;
                    Shadow[address] = value;
                }
                NotifyFields(address);
                // A register's first answer reports every field, as a map that has not held it yet.
                bool first = !_answered[address];
                _answered[address] = true;
                foreach (BitField field in Fields.Where(f => f.Register == address && f.Response.HasValue))
                {
                    byte fieldValue = (byte)((value & field.Mask) >> field.Shift);
                    byte previousValue = (byte)((previous & field.Mask) >> field.Shift);
                    if (fieldValue != previousValue || FirstTimeUpdate || first)
                    {
                        ASICPropertyUpdateEvent?.Invoke(field.Response.Value, fieldValue);
                    }
                }
            }
            else
            {
                NotifyFields(address);
                SimulatedSensor.Instance.Write(address, new[] { value }, true);
            }
        }

        private void NotifyFields(byte address)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            foreach (string name in Fields.Where(f => f.Register == address).Select(f => f.Name).Distinct())
            {
                handler?.Invoke(this, new PropertyChangedEventArgs(name));
                EventHandler changed;
                if (_changed.TryGetValue(name, out changed))
                {
                    changed?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        private int Get(string name)
        {
            int value = 0;
            int bits = 0;
            foreach (BitField field in Fields.Where(f => f.Name == name))
            {
                value |= ((_memoryMap[field.Register] & field.Mask) >> field.Shift) << bits;
                bits += field.Width;
            }
            return value;
        }

        /// <summary>Sets a named field; on the live map with TransmitToBoard the changed registers are written.</summary>
        private void Set(string name, int value)
        {
            int bits = 0;
            foreach (BitField field in Fields.Where(f => f.Name == name))
            {
                int part = (value >> bits) & ((1 << field.Width) - 1);
                bits += field.Width;
                byte register = (byte)((_memoryMap[field.Register] & ~field.Mask) | (part << field.Shift));
                _memoryMap[field.Register] = register;
                NotifyFields(field.Register);
                if (IsShadow)
                {
                    if (!UpdateControl)
                    {
                        BinaryViewUpdateEvent?.Invoke(field.Register);
                    }
                }
                else if (TransmitToBoard)
                {
                    SimulatedSensor.Instance.Write(field.Register, new[] { register }, true);
                }
            }
        }

        private int GetSigned(string name, int bits)
        {
            int value = Get(name);
            return (value & (1 << (bits - 1))) != 0 ? value - (1 << bits) : value;
        }

        #region Accel, gyro, aux

        public byte AccelODR { get { return (byte)Get(nameof(AccelODR)); } set { Set(nameof(AccelODR), value); } }
        public byte AccelBW { get { return (byte)Get(nameof(AccelBW)); } set { Set(nameof(AccelBW), value); } }
        public byte PerformanceMode { get { return (byte)Get(nameof(PerformanceMode)); } set { Set(nameof(PerformanceMode), value); } }
        public byte AccelRange { get { return (byte)Get(nameof(AccelRange)); } set { Set(nameof(AccelRange), value); } }
        public byte GyroODR { get { return (byte)Get(nameof(GyroODR)); } set { Set(nameof(GyroODR), value); } }
        public byte GyroBW { get { return (byte)Get(nameof(GyroBW)); } set { Set(nameof(GyroBW), value); } }
        public byte GyroNoisePerformanceMode { get { return (byte)Get(nameof(GyroNoisePerformanceMode)); } set { Set(nameof(GyroNoisePerformanceMode), value); } }
        public byte GyroPerformanceMode { get { return (byte)Get(nameof(GyroPerformanceMode)); } set { Set(nameof(GyroPerformanceMode), value); } }
        public byte GyroRange { get { return (byte)Get(nameof(GyroRange)); } set { Set(nameof(GyroRange), value); } }
        public byte MagODR { get { return (byte)Get(nameof(MagODR)); } set { Set(nameof(MagODR), value); } }

        #endregion

        #region FIFO

        public int FIFOLength { get { return Get(nameof(FIFOLength)); } set { Set(nameof(FIFOLength), value); } }
        public int FIFOWM { get { return Get(nameof(FIFOWM)); } set { Set(nameof(FIFOWM), value); } }
        public int AccFIFODownSampling { get { return Get(nameof(AccFIFODownSampling)); } set { Set(nameof(AccFIFODownSampling), value); } }
        public int GyroFIFODownSampling { get { return Get(nameof(GyroFIFODownSampling)); } set { Set(nameof(GyroFIFODownSampling), value); } }
        public int AccFIFOFiltdata { get { return Get(nameof(AccFIFOFiltdata)); } set { Set(nameof(AccFIFOFiltdata), value); } }
        public int GyroFIFOFiltdata { get { return Get(nameof(GyroFIFOFiltdata)); } set { Set(nameof(GyroFIFOFiltdata), value); } }
        public bool FifoStopOnFull { get { return Get(nameof(FifoStopOnFull)) != 0; } set { Set(nameof(FifoStopOnFull), value ? 1 : 0); } }
        public bool FifoTimeEn { get { return Get(nameof(FifoTimeEn)) != 0; } set { Set(nameof(FifoTimeEn), value ? 1 : 0); } }
        public bool FifoTagInt1En { get { return Get(nameof(FifoTagInt1En)) != 0; } set { Set(nameof(FifoTagInt1En), value ? 1 : 0); } }
        public bool FifoTagInt2En { get { return Get(nameof(FifoTagInt2En)) != 0; } set { Set(nameof(FifoTagInt2En), value ? 1 : 0); } }
        public bool FifoHeaderEn { get { return Get(nameof(FifoHeaderEn)) != 0; } set { Set(nameof(FifoHeaderEn), value ? 1 : 0); } }
        public bool FifoMagEn { get { return Get(nameof(FifoMagEn)) != 0; } set { Set(nameof(FifoMagEn), value ? 1 : 0); } }
        public bool FifoAccEn { get { return Get(nameof(FifoAccEn)) != 0; } set { Set(nameof(FifoAccEn), value ? 1 : 0); } }
        public bool FifoGyroEn { get { return Get(nameof(FifoGyroEn)) != 0; } set { Set(nameof(FifoGyroEn), value ? 1 : 0); } }

        #endregion

        #region Interrupts

        public byte Int1Lvl { get { return (byte)Get(nameof(Int1Lvl)); } set { Set(nameof(Int1Lvl), value); } }
        public byte Int1OutputEn { get { return (byte)Get(nameof(Int1OutputEn)); } set { Set(nameof(Int1OutputEn), value); } }
        public byte Int2Lvl { get { return (byte)Get(nameof(Int2Lvl)); } set { Set(nameof(Int2Lvl), value); } }
        public byte Int2OutputEn { get { return (byte)Get(nameof(Int2OutputEn)); } set { Set(nameof(Int2OutputEn), value); } }
        public byte IntLatch { get { return (byte)Get(nameof(IntLatch)); } set { Set(nameof(IntLatch), value); } }
        public bool Int2Intc { get { return Get(nameof(Int2Intc)) != 0; } set { Set(nameof(Int2Intc), value ? 1 : 0); } }
        public bool FifoFullInt1 { get { return Get(nameof(FifoFullInt1)) != 0; } set { Set(nameof(FifoFullInt1), value ? 1 : 0); } }
        public bool FifoWMInt1 { get { return Get(nameof(FifoWMInt1)) != 0; } set { Set(nameof(FifoWMInt1), value ? 1 : 0); } }
        public bool Int1Drdy { get { return Get(nameof(Int1Drdy)) != 0; } set { Set(nameof(Int1Drdy), value ? 1 : 0); } }
        public bool FifoFullInt2 { get { return Get(nameof(FifoFullInt2)) != 0; } set { Set(nameof(FifoFullInt2), value ? 1 : 0); } }
        public bool FifoWMInt2 { get { return Get(nameof(FifoWMInt2)) != 0; } set { Set(nameof(FifoWMInt2), value ? 1 : 0); } }

        #endregion

        #region Self test, CRT, offsets

        public bool CrtRunning { get { return Get(nameof(CrtRunning)) != 0; } set { Set(nameof(CrtRunning), value ? 1 : 0); } }
        public bool RdyForDl { get { return Get(nameof(RdyForDl)) != 0; } set { Set(nameof(RdyForDl), value ? 1 : 0); } }
        public bool OISEnable { get { return Get(nameof(OISEnable)) != 0; } set { Set(nameof(OISEnable), value ? 1 : 0); } }
        public byte AccSelfTestEn { get { return (byte)Get(nameof(AccSelfTestEn)); } set { Set(nameof(AccSelfTestEn), value); } }
        public byte AccSelfTestSign { get { return (byte)Get(nameof(AccSelfTestSign)); } set { Set(nameof(AccSelfTestSign), value); } }
        public byte AccSelfTestAmp { get { return (byte)Get(nameof(AccSelfTestAmp)); } set { Set(nameof(AccSelfTestAmp), value); } }
        public bool AccOffsetEn { get { return Get(nameof(AccOffsetEn)) != 0; } set { Set(nameof(AccOffsetEn), value ? 1 : 0); } }
        public int AccOffsetX { get { return GetSigned(nameof(AccOffsetX), 8); } set { Set(nameof(AccOffsetX), value); } }
        public int AccOffsetY { get { return GetSigned(nameof(AccOffsetY), 8); } set { Set(nameof(AccOffsetY), value); } }
        public int AccOffsetZ { get { return GetSigned(nameof(AccOffsetZ), 8); } set { Set(nameof(AccOffsetZ), value); } }
        public int GyroOffsetX { get { return GetSigned(nameof(GyroOffsetX), 10); } set { Set(nameof(GyroOffsetX), value); } }
        public int GyroOffsetY { get { return GetSigned(nameof(GyroOffsetY), 10); } set { Set(nameof(GyroOffsetY), value); } }
        public int GyroOffsetZ { get { return GetSigned(nameof(GyroOffsetZ), 10); } set { Set(nameof(GyroOffsetZ), value); } }
        public bool GyroOffsetEnable { get { return Get(nameof(GyroOffsetEnable)) != 0; } set { Set(nameof(GyroOffsetEnable), value ? 1 : 0); } }
        public bool FastOffsetCompenGyroEnable { get { return Get(nameof(FastOffsetCompenGyroEnable)) != 0; } set { Set(nameof(FastOffsetCompenGyroEnable), value ? 1 : 0); } }

        #endregion

        #region Change events for data binding

        // Mono's data binding follows a "<Property>Changed" event of its source, not INotifyPropertyChanged:
        // the fields the plug-in binds to controls (offset view, FIFO view) raise one when their register changes.
        private readonly Dictionary<string, EventHandler> _changed = new Dictionary<string, EventHandler>();

        private void Subscribe(string name, EventHandler handler, bool add)
        {
            EventHandler current;
            _changed.TryGetValue(name, out current);
            _changed[name] = add ? current + handler : current - handler;
        }

        public event EventHandler AccOffsetEnChanged { add { Subscribe(nameof(AccOffsetEn), value, true); } remove { Subscribe(nameof(AccOffsetEn), value, false); } }
        public event EventHandler AccOffsetXChanged { add { Subscribe(nameof(AccOffsetX), value, true); } remove { Subscribe(nameof(AccOffsetX), value, false); } }
        public event EventHandler AccOffsetYChanged { add { Subscribe(nameof(AccOffsetY), value, true); } remove { Subscribe(nameof(AccOffsetY), value, false); } }
        public event EventHandler AccOffsetZChanged { add { Subscribe(nameof(AccOffsetZ), value, true); } remove { Subscribe(nameof(AccOffsetZ), value, false); } }
        public event EventHandler GyroOffsetEnableChanged { add { Subscribe(nameof(GyroOffsetEnable), value, true); } remove { Subscribe(nameof(GyroOffsetEnable), value, false); } }
        public event EventHandler GyroOffsetXChanged { add { Subscribe(nameof(GyroOffsetX), value, true); } remove { Subscribe(nameof(GyroOffsetX), value, false); } }
        public event EventHandler GyroOffsetYChanged { add { Subscribe(nameof(GyroOffsetY), value, true); } remove { Subscribe(nameof(GyroOffsetY), value, false); } }
        public event EventHandler GyroOffsetZChanged { add { Subscribe(nameof(GyroOffsetZ), value, true); } remove { Subscribe(nameof(GyroOffsetZ), value, false); } }
        public event EventHandler FastOffsetCompenGyroEnableChanged { add { Subscribe(nameof(FastOffsetCompenGyroEnable), value, true); } remove { Subscribe(nameof(FastOffsetCompenGyroEnable), value, false); } }
        public event EventHandler FIFOLengthChanged { add { Subscribe(nameof(FIFOLength), value, true); } remove { Subscribe(nameof(FIFOLength), value, false); } }
        public event EventHandler FIFOWMChanged { add { Subscribe(nameof(FIFOWM), value, true); } remove { Subscribe(nameof(FIFOWM), value, false); } }
        public event EventHandler AccFIFODownSamplingChanged { add { Subscribe(nameof(AccFIFODownSampling), value, true); } remove { Subscribe(nameof(AccFIFODownSampling), value, false); } }
        public event EventHandler GyroFIFODownSamplingChanged { add { Subscribe(nameof(GyroFIFODownSampling), value, true); } remove { Subscribe(nameof(GyroFIFODownSampling), value, false); } }
        public event EventHandler AccFIFOFiltdataChanged { add { Subscribe(nameof(AccFIFOFiltdata), value, true); } remove { Subscribe(nameof(AccFIFOFiltdata), value, false); } }
        public event EventHandler GyroFIFOFiltdataChanged { add { Subscribe(nameof(GyroFIFOFiltdata), value, true); } remove { Subscribe(nameof(GyroFIFOFiltdata), value, false); } }
        public event EventHandler FifoStopOnFullChanged { add { Subscribe(nameof(FifoStopOnFull), value, true); } remove { Subscribe(nameof(FifoStopOnFull), value, false); } }
        public event EventHandler FifoTimeEnChanged { add { Subscribe(nameof(FifoTimeEn), value, true); } remove { Subscribe(nameof(FifoTimeEn), value, false); } }
        public event EventHandler FifoTagInt1EnChanged { add { Subscribe(nameof(FifoTagInt1En), value, true); } remove { Subscribe(nameof(FifoTagInt1En), value, false); } }
        public event EventHandler FifoTagInt2EnChanged { add { Subscribe(nameof(FifoTagInt2En), value, true); } remove { Subscribe(nameof(FifoTagInt2En), value, false); } }
        public event EventHandler FifoHeaderEnChanged { add { Subscribe(nameof(FifoHeaderEn), value, true); } remove { Subscribe(nameof(FifoHeaderEn), value, false); } }
        public event EventHandler FifoMagEnChanged { add { Subscribe(nameof(FifoMagEn), value, true); } remove { Subscribe(nameof(FifoMagEn), value, false); } }
        public event EventHandler FifoAccEnChanged { add { Subscribe(nameof(FifoAccEn), value, true); } remove { Subscribe(nameof(FifoAccEn), value, false); } }
        public event EventHandler FifoGyroEnChanged { add { Subscribe(nameof(FifoGyroEn), value, true); } remove { Subscribe(nameof(FifoGyroEn), value, false); } }
        public event EventHandler FifoFullInt1Changed { add { Subscribe(nameof(FifoFullInt1), value, true); } remove { Subscribe(nameof(FifoFullInt1), value, false); } }
        public event EventHandler FifoFullInt2Changed { add { Subscribe(nameof(FifoFullInt2), value, true); } remove { Subscribe(nameof(FifoFullInt2), value, false); } }
        public event EventHandler FifoWMInt1Changed { add { Subscribe(nameof(FifoWMInt1), value, true); } remove { Subscribe(nameof(FifoWMInt1), value, false); } }
        public event EventHandler FifoWMInt2Changed { add { Subscribe(nameof(FifoWMInt2), value, true); } remove { Subscribe(nameof(FifoWMInt2), value, false); } }

        #endregion

        #region Power and command

        public bool AdvancePowerSave { get { return Get(nameof(AdvancePowerSave)) != 0; } set { Set(nameof(AdvancePowerSave), value ? 1 : 0); } }
        public bool MagEnable { get { return Get(nameof(MagEnable)) != 0; } set { Set(nameof(MagEnable), value ? 1 : 0); } }
        public bool GyroEnable { get { return Get(nameof(GyroEnable)) != 0; } set { Set(nameof(GyroEnable), value ? 1 : 0); } }
        public bool AccelEnable { get { return Get(nameof(AccelEnable)) != 0; } set { Set(nameof(AccelEnable), value ? 1 : 0); } }
        public bool TempEnable { get { return Get(nameof(TempEnable)) != 0; } set { Set(nameof(TempEnable), value ? 1 : 0); } }

        /// <summary>Command register 0x7E: writing a command (e.g. 0xB6 soft reset) sends it to the board.</summary>
        public byte ResetSensor
        {
            get { return _memoryMap[0x7E]; }
            set
            {
                if (!IsShadow && TransmitToBoard)
                {
                    SimulatedSensor.Instance.Write(0x7E, new[] { value }, true);
                }
            }
        }

        #endregion
    }
}
