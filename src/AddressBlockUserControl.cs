/*
 * Builds a panel of FieldUserControl editors for the registers of one address block, and moves
 * register values between raw byte arrays and those editors. A setup method (SetFeatureInfo, or
 * SetFeaturesInfoBMA456Hearables for the hearables layout) must run first. It stores the block's
 * registers, width and writeability, and fills RegistertoFieldCtrl, which maps each register to
 * the control for each of its fields; a synthetic whole-register field stands in for a register
 * that has none. SetData then splits each 8- or 16-bit register value into its fields and pushes
 * them into the controls, and GetData reads the controls back and packs them into bytes. During
 * 16-bit transfers it also rebuilds GPIOFeatureMap, a lookup from a routing value to feature
 * names.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace BMy42
{
    public partial class AddressBlockUserControl : UserControl
    {
        /// <summary>
        /// Raised from FieldDropdownChanged when the hmc_mode field is set to HmcModeId. Only
        /// controls built by SetFeatureInfo are wired to that handler.
        /// </summary>
        public Action HmcModeUpdated { get; set; }
        private const string HmcMode = "hmc_mode";
        private const ushort HmcModeId = 2;

        /// <summary>
        /// For each register, the editor control of each of its fields; a register without fields
        /// maps its entry in _objDummyFields to a single control. SetData and GetData index this by
        /// _objRegisters, so every register there needs an entry.
        /// </summary>
        public Dictionary<Register, Dictionary<Field, FieldUserControl>> RegistertoFieldCtrl { get; set; }

        /// <summary>
        /// Registers of the current block, in order. Register i reads byte i of the data array at
        /// width 8, or bytes 2i and 2i+1 at width 16.
        /// </summary>
        private List<Register> _objRegisters = new List<Register>();

        /// <summary>
        /// Scratch list, cleared and refilled on each SetData or GetData call.
        /// </summary>
        private List<ushort> _obj16BitData = new List<ushort>();

        private List<byte> _obj8BitData = new List<byte>();

        /// <summary>
        /// When true, GetData returns an empty array and whole-register controls are disabled.
        /// Controls for real fields follow each field's own Writeable flag instead.
        /// </summary>
        private bool _isReadOnly = false;

        /// <summary>
        /// Synthetic fields built for registers without fields, keyed by register, so the same
        /// control lookup works for both kinds of register.
        /// </summary>
        private Dictionary<Register, Field> _objDummyFields = new Dictionary<Register, Field>();

        /// <summary>
        /// Register width in bits. SetData handles only 8 and 16, and GetData treats any value but
        /// 16 as 8.
        /// </summary>
        private int _width = 8;

        /// <summary>
        /// Supplies the HearableContext and _bmi270wh flags, which choose how GPIOFeatureMap is
        /// filled.
        /// </summary>
        private BMy42 _obj;

        public AddressBlockUserControl(BMy42 objBMy42)
        {
            _obj = objBMy42;
            InitializeComponent();
            RegistertoFieldCtrl = new Dictionary<Register, Dictionary<Field, FieldUserControl>>();
            GPIOFeatureMap = new Dictionary<ushort, string>();
        }

        public Dictionary<ushort, string> GPIOFeatureMap { get; private set; }

        /// <summary>
        /// Builds one control per field, or one per register when the register has no fields,
        /// adding them top-down with consecutive tab indexes starting at 1. In a read-only block,
        /// field controls stay editable unless the field itself is not Writeable.
        /// </summary>
        public void SetFeatureInfo(AddressBlock addressBlock)
        {
            grpLabel.Text = addressBlock.Name;
            int tabIndex = 1;
            _objRegisters = addressBlock.Registers;
            _width = addressBlock.Width;
            _isReadOnly = !addressBlock.Writeable;
            fieldColletionPanel.FlowDirection = FlowDirection.TopDown;
            foreach (var item in addressBlock.Registers)
            {
                Dictionary<Field, FieldUserControl> dictRegCtrlMap = new Dictionary<Field, FieldUserControl>();
                if (item.Fields.Count == 0)
                {
                    // With no fields, a synthetic field covering bits 0 to Size-1 lets one control
                    // edit the whole register.
                    FieldUserControl fieldCtrl = new FieldUserControl();
                    fieldCtrl.TabIndex = tabIndex++;
                    Field tempField = new Field();
                    tempField.BitOffset = 0;
                    tempField.BitWidth = item.Size;
                    tempField.Name = item.Name;
                    tempField.Description = item.Description;
                    fieldCtrl.SetFieldInfo(tempField);
                    // Only this setup path connects value changes to FieldDropdownChanged.
                    fieldCtrl.FieldValueChanged = FieldDropdownChanged;
                    fieldColletionPanel.Controls.Add(fieldCtrl);
                    _objDummyFields[item] = tempField; // updating the dummy field
                    dictRegCtrlMap[tempField] = fieldCtrl;
                    if (_isReadOnly)
                    {
                        fieldCtrl.ReadOnly = true;
                    }
                }
                else
                {
                    foreach (var val in item.Fields)
                    {
                        FieldUserControl fieldCtrl = new FieldUserControl();
                        fieldCtrl.TabIndex = tabIndex++;
                        fieldCtrl.SetFieldInfo(val);
                        fieldCtrl.FieldValueChanged = FieldDropdownChanged;
                        fieldColletionPanel.Controls.Add(fieldCtrl);
                        dictRegCtrlMap[val] = fieldCtrl;
                        if (!val.Writeable)
                        {
                            fieldCtrl.ReadOnly = true;
                        }
                    }
                }
                RegistertoFieldCtrl[item] = dictRegCtrlMap;
            }
        }

        /// <summary>
        /// fieldInfo is the field name passed by FieldUserControl. Any other name or value is
        /// ignored.
        /// </summary>
        private void FieldDropdownChanged(ushort value, string fieldInfo)
        {
            if (fieldInfo == HmcMode && value == HmcModeId)
            {
                HmcModeUpdated?.Invoke();
            }
        }

        /// <summary>
        /// If addressBlock is given, its registers drive SetData and GetData, and MapBlockData
        /// pulls in the feature-enable controls from registerCtrl by name. If only featureEnable is
        /// given, controls are built for its registers. If both are null, no state changes and
        /// nothing is added.
        /// </summary>
        public void SetFeaturesInfoBMA456Hearables(AddressBlock featureEnable, Dictionary<Register, Dictionary<Field, FieldUserControl>> registerCtrl, AddressBlock addressBlock)
        {
            int tabIndex = 1;
            fieldColletionPanel.FlowDirection = FlowDirection.TopDown;
            if (addressBlock != null)
            {
                grpLabel.Text = addressBlock.Name;
                _objRegisters = addressBlock.Registers;
                _width = addressBlock.Width;
                _isReadOnly = !addressBlock.Writeable;
            }
            else if (featureEnable != null)
            {
                _objRegisters = featureEnable.Registers;
                _width = featureEnable.Width;
                _isReadOnly = !featureEnable.Writeable;
            }

            if (addressBlock == null && featureEnable != null)
            {
                MapFeatureenableBlockData(tabIndex, featureEnable);
            }
            else
            {
                MapBlockData(tabIndex, featureEnable, addressBlock, registerCtrl);
            }
        }

        /// <summary>
        /// Same layout as SetFeatureInfo, but with no value-change handler. Each field's Name is
        /// overwritten with its DataSheetName before its label is built, which changes the shared
        /// Field object.
        /// </summary>
        private void MapFeatureenableBlockData(int tabIndex, AddressBlock featureEnable)
        {
            foreach (var item in featureEnable.Registers)
            {
                Dictionary<Field, FieldUserControl> dictRegCtrlMap = new Dictionary<Field, FieldUserControl>();
                if (item.Fields.Count == 0)
                {
                    FieldUserControl fieldCtrl = new FieldUserControl();
                    fieldCtrl.TabIndex = tabIndex++;
                    Field tempField = new Field();
                    tempField.BitOffset = 0;
                    tempField.BitWidth = item.Size;
                    tempField.Name = item.Name;
                    tempField.Description = item.Description;
                    fieldCtrl.SetFieldInfo(tempField);
                    fieldColletionPanel.Controls.Add(fieldCtrl);
                    _objDummyFields[item] = tempField;
                    dictRegCtrlMap[tempField] = fieldCtrl;
                    if (_isReadOnly)
                    {
                        fieldCtrl.ReadOnly = true;
                    }
                }
                else
                {
                    foreach (var val in item.Fields)
                    {
                        FieldUserControl fieldCtrl = new FieldUserControl();
                        fieldCtrl.TabIndex = tabIndex++;

                        val.Name = val.DataSheetName;
                        fieldCtrl.SetFieldInfo(val);
                        fieldColletionPanel.Controls.Add(fieldCtrl);
                        dictRegCtrlMap[val] = fieldCtrl;
                        if (!val.Writeable)
                        {
                            fieldCtrl.ReadOnly = true;
                        }
                    }
                }

                RegistertoFieldCtrl[item] = dictRegCtrlMap;
            }
        }

        /// <summary>
        /// Builds controls for addressBlock's registers, then moves the matching controls owned by
        /// registerCtrl, which were built for featureEnable, into this panel. Tab indexes start at
        /// the passed value.
        /// </summary>
        private void MapBlockData(int tabIndex, AddressBlock featureEnable, AddressBlock addressBlock, Dictionary<Register, Dictionary<Field, FieldUserControl>> registerCtrl)
        {
            if (addressBlock != null)
            {
                foreach (var item in addressBlock.Registers)
                {
                    Dictionary<Field, FieldUserControl> dictRegCtrlMap = new Dictionary<Field, FieldUserControl>();
                    if (item.Fields.Count == 0)
                    {
                        FieldUserControl fieldCtrl = new FieldUserControl();
                        fieldCtrl.TabIndex = tabIndex++;
                        Field tempField = new Field();
                        tempField.BitOffset = 0;
                        tempField.BitWidth = item.Size;
                        tempField.Name = item.Name;
                        tempField.Description = item.Description;
                        fieldCtrl.SetFieldInfo(tempField);
                        fieldColletionPanel.Controls.Add(fieldCtrl);
                        _objDummyFields[item] = tempField;
                        dictRegCtrlMap[tempField] = fieldCtrl;
                        if (_isReadOnly)
                        {
                            fieldCtrl.ReadOnly = true;
                        }
                    }
                    else
                    {
                        foreach (var val in item.Fields)
                        {
                            FieldUserControl fieldCtrl = new FieldUserControl();
                            fieldCtrl.TabIndex = tabIndex++;
                            fieldCtrl.SetFieldInfo(val);
                            fieldColletionPanel.Controls.Add(fieldCtrl);
                            dictRegCtrlMap[val] = fieldCtrl;
                            if (!val.Writeable)
                            {
                                fieldCtrl.ReadOnly = true;
                            }
                        }
                    }

                    RegistertoFieldCtrl[item] = dictRegCtrlMap;
                }

                // The featureEnable registers are not added to _objRegisters or
                // RegistertoFieldCtrl here, so SetData and GetData of this control do not touch
                // them.
                if (featureEnable != null)
                {
                    foreach (var item in featureEnable.Registers)
                    {
                        // registerCtrl must hold an entry for each featureEnable register and each
                        // of its fields, or the Dictionary indexer throws KeyNotFoundException.
                        Dictionary<Field, FieldUserControl> dictRegCtrlMap = registerCtrl[item];
                        foreach (var val in item.Fields)
                        {
                            // Names are reset to TempName before matching. This replaces the
                            // DataSheetName set in MapFeatureenableBlockData when the same Field
                            // objects are shared.
                            val.Name = val.TempName;
                            FieldUserControl fieldCtrl = dictRegCtrlMap[val];
                            // A control is taken when the block name contains the first four
                            // characters of the field name, or when both names contain "tap". In
                            // WinForms, adding a control to this panel's Controls removes it from
                            // its previous parent.
                            if (addressBlock.Name.Contains(val.Name.Substring(0, 4)) || (addressBlock.Name.Contains("tap") && val.Name.Contains("tap")))
                            {
                                fieldColletionPanel.Controls.Add(fieldCtrl);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Expects the layout GetData produces: one byte per register at width 8, two per register
        /// at width 16. Other widths are ignored.
        /// </summary>
        public void SetData(byte[] data)
        {
            if (_width == 16)
            {
                ExtractMultiByteData(data);
            }
            else if (_width == 8)
            {
                ExtractByteData(data);
            }
        }

        /// <summary>
        /// A null array is only logged. The controls keep their values, and GPIOFeatureMap stays
        /// empty because it has already been cleared.
        /// </summary>
        private void ExtractMultiByteData(byte[] data)
        {
            _obj16BitData.Clear();
            GPIOFeatureMap.Clear();
            if (data == null)
            {
                BSTUtil.BSTTraceLog.WriteLineIf(BSTUtil.BSTTraceLog.Sm_TraceLevelSwitch.TraceError,
                    "The data, to be updated in each control of image configuration, is null. \n");
            }
            else
            {
                for (int index = 0; index < _objRegisters.Count; index++)
                {
                    // Register i is read from bytes 2i and 2i+1 in BitConverter's byte order, the
                    // same order GetData writes.
                    _obj16BitData.Add(BitConverter.ToUInt16(data, index * 2));
                    ushort regData = _obj16BitData[index];
                    if (_objRegisters[index].Fields.Count == 0)
                    {
                        RegistertoFieldCtrl[_objRegisters[index]][_objDummyFields[_objRegisters[index]]].SetData(regData);
                    }
                    else
                    {
                        ExtractGpioRegisters(index, regData);
                    }
                }
            }
        }

        /// <summary>
        /// Each field takes bits BitOffset to BitOffset+BitWidth-1, shifted down to bit 0. For 0xB4
        /// with offset 2 and width 3, 0xB4 &gt;&gt; 2 is 0x2D, and its low three bits give 5.
        /// </summary>
        private void ExtractGpioRegisters(int index, ushort registerData)
        {
            foreach (var field in _objRegisters[index].Fields)
            {
                ushort data = (ushort)(registerData >> field.BitOffset);
                ushort retData = 0;
                string featureName = null;
                for (int i = 0; i < field.BitWidth; i++)
                {
                    retData |= (ushort)(data & (1 << i));
                }

                RegistertoFieldCtrl[_objRegisters[index]][field].SetData(retData);

                // With neither flag set, out_conf fields map their value minus one to a feature
                // name. With _bmi270wh set, INT1_MAP_FEAT fields map their bit offset to a name.
                // With only HearableContext set, nothing is mapped.
                if (!_obj.HearableContext && !_obj._bmi270wh)
                {
                    if (field.Name.StartsWith("out_conf"))
                    {
                        if (field.Name != "out_conf")
                        {
                            // Takes the text after "out_conf" and one separator character, so
                            // "out_conf_tap" gives "tap". A field named exactly "out_conf" uses
                            // the block label instead.
                            featureName = field.Name.Substring("out_conf".Length + 1);
                        }

                        featureName = featureName ?? grpLabel.Text;
                        // The key is the field value minus one, so a value of 3 is stored under 2.
                        // Two features with the same value share one key, stored as
                        // "first/second".
                        retData -= 1;
                        if (GPIOFeatureMap.ContainsKey(retData))
                        {
                            GPIOFeatureMap[retData] = GPIOFeatureMap[retData] + "/" + featureName;
                        }
                        else
                        {
                            GPIOFeatureMap[retData] = featureName;
                        }
                    }
                }
                else if (_obj._bmi270wh && _objRegisters[index].Name.StartsWith("INT1_MAP_FEAT")
                    && field.Name?.ToLower() != "reserved")
                {
                    // The key is the field's bit position, not its value, so every non-reserved
                    // field of the register is listed whatever its setting.
                    retData = (ushort)field.BitOffset;
                    GPIOFeatureMap.Add(retData, Bmi270whFeatureName(field));
                }
            }
        }

        /// <summary>
        /// The routing-map name of a _bmi270wh INT1_MAP_FEAT field: its name without "_out", with
        /// step_counter_out named step_detector.
        /// </summary>
        private static string Bmi270whFeatureName(Field field)
        {
            string featureName = field.Name;
            if (field.Name?.ToLower() == "step_counter_out")
            {
                featureName = "step_detector";
            }

            // Replace removes every occurrence of "_out", not only a trailing one.
            return featureName.Replace("_out", "");
        }

        /// <summary>
        /// Reads one byte per register, and an empty array leaves every control unchanged. Fields
        /// are sliced as in ExtractGpioRegisters but within 8 bits, and no GPIOFeatureMap entries
        /// are made.
        /// </summary>
        private void ExtractByteData(byte[] data)
        {
            _obj8BitData.Clear();
            if (data == null)
            {
                BSTUtil.BSTTraceLog.WriteLineIf(BSTUtil.BSTTraceLog.Sm_TraceLevelSwitch.TraceError,
                    "The data, to be updated in each control of image configuration, is null. \n");
            }
            else
            {
                for (int index = 0; index < _objRegisters.Count; index++)
                {
                    if (data?.Count() > 0)
                    {
                        _obj8BitData.Add(data[index]);

                        byte regData = _obj8BitData[index];
                        if (_objRegisters[index].Fields.Count == 0)
                        {
                            RegistertoFieldCtrl[_objRegisters[index]][_objDummyFields[_objRegisters[index]]].SetData(regData);
                        }
                        else
                        {
                            foreach (var val in _objRegisters[index].Fields)
                            {
                                byte data1 = (byte)(regData >> val.BitOffset);
                                byte retData = 0;
                                for (int i = 0; i < val.BitWidth; i++)
                                {
                                    retData |= (byte)(data1 & (1 << i));
                                }

                                RegistertoFieldCtrl[_objRegisters[index]][val].SetData(retData);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Packs the controls into the layout SetData reads. A read-only block gives an empty array
        /// rather than its values.
        /// </summary>
        public byte[] GetData()
        {
            if (_isReadOnly)
            {
                return new byte[0];
            }

            // Both scratch lists are cleared so the stream holds only this call's values.
            _obj16BitData.Clear();
            _obj8BitData.Clear();
            byte[] stream;
            if (_width == 16)
            {
                Read16BitData();
                // Two bytes per register, each pair written at the next free offset in
                // BitConverter's byte order, so register i fills bytes 2i and 2i+1.
                stream = new byte[_obj16BitData.Count * 2];

                int counter = 0;
                foreach (var val in _obj16BitData)
                {
                    byte[] arrBytes = BitConverter.GetBytes(val);
                    arrBytes.CopyTo(stream, counter);
                    counter += arrBytes.Length;
                }
            }
            else
            {
                Read8BitData();
                stream = new byte[_obj8BitData.Count];
                _obj8BitData.CopyTo(stream);
            }

            return stream;
        }

        /// <summary>
        /// Rebuilds GPIOFeatureMap from the control values while collecting register values, using
        /// the same naming rules as ExtractGpioRegisters. The bmi270wh branch assigns through the
        /// indexer.
        /// </summary>
        private void Read16BitData()
        {
            int counter = 0;
            GPIOFeatureMap.Clear();
            foreach (Register objRefReg in _objRegisters)
            {
                Dictionary<Field, FieldUserControl> refRegCtrl = RegistertoFieldCtrl[objRefReg];
                if (objRefReg.Fields.Count > 0)
                {
                    // list holds the field values in the order of objRefReg.Fields. FormulateData
                    // relies on this order to pair each value with its field.
                    List<ushort> list = new List<ushort>(objRefReg.Fields.Count);
                    foreach (Field objField in objRefReg.Fields)
                    {
                        ushort featureData = 0;
                        string featureName = null;
                        FieldUserControl objFieldCtrl = refRegCtrl[objField];
                        list.Add(objFieldCtrl.GetData());
                        if (!_obj.HearableContext && !_obj._bmi270wh)
                        {
                            if (objField.Name.StartsWith("out_conf"))
                            {
                                // Value minus one, as in ExtractGpioRegisters, so reading a
                                // control back gives the same key it was loaded with.
                                featureData = (ushort)(objFieldCtrl.GetData() - 1);
                                if (objField.Name != "out_conf")
                                {
                                    featureName = objField.Name.Substring("out_conf".Length + 1);
                                }

                                featureName = featureName ?? grpLabel.Text;
                                if (GPIOFeatureMap.ContainsKey(featureData))
                                {
                                    GPIOFeatureMap[featureData] = GPIOFeatureMap[featureData] + "/" + featureName;
                                }
                                else
                                {
                                    GPIOFeatureMap[featureData] = featureName;
                                }
                            }
                        }
                        else if (_obj._bmi270wh && objRefReg.Name.StartsWith("INT1_MAP_FEAT")
                            && objField.Name?.ToLower() != "reserved")
                        {
                            GPIOFeatureMap[(ushort)objField.BitOffset] = Bmi270whFeatureName(objField);
                        }
                    }

                    _obj16BitData.Add(FormulateData(objRefReg.Fields, list));
                    counter++;
                }
                else
                {
                    // counter always equals the position of objRefReg, so this reads the
                    // register's single whole-register control.
                    _obj16BitData.Add(RegistertoFieldCtrl[_objRegisters[counter]][_objDummyFields[_objRegisters[counter]]].GetData());
                    counter++;
                }
            }
        }

        /// <summary>
        /// Same walk as Read16BitData, but each control value is cast to a byte and no
        /// GPIOFeatureMap entries are made.
        /// </summary>
        private void Read8BitData()
        {
            int counter = 0;
            foreach (Register objRefReg in _objRegisters)
            {
                Dictionary<Field, FieldUserControl> refRegCtrl = RegistertoFieldCtrl[objRefReg];
                if (objRefReg.Fields.Count > 0)
                {
                    List<byte> list = new List<byte>(objRefReg.Fields.Count);
                    foreach (Field objField in objRefReg.Fields)
                    {
                        FieldUserControl objFieldCtrl = refRegCtrl[objField];
                        list.Add((byte)objFieldCtrl.GetData());
                    }

                    _obj8BitData.Add(FormulateData(objRefReg.Fields, list));
                    counter++;
                }
                else
                {
                    _obj8BitData.Add((byte)RegistertoFieldCtrl[_objRegisters[counter]][_objDummyFields[_objRegisters[counter]]].GetData());
                    counter++;
                }
            }
        }

        /// <summary>
        /// Shifts each field value to its BitOffset and ORs them together: a field at offset 0
        /// holding 5 and one at offset 4 holding 3 give 0x35. Values are not masked, so this relies
        /// on each control's Maximum keeping them within BitWidth. The shifted values are written
        /// back into retData.
        /// </summary>
        private ushort FormulateData(List<Field> fields, List<ushort> retData)
        {
            ushort temp = 0;
            for (int i = 0; i < fields.Count; i++)
            {
                retData[i] = (ushort)(retData[i] << fields[i].BitOffset);
                temp = (ushort)(temp | retData[i]);
            }

            return temp;
        }

        /// <summary>
        /// Byte version of the same packing. Bits shifted past bit 7 are dropped by the byte cast.
        /// </summary>
        private byte FormulateData(List<Field> fields, List<byte> retData)
        {
            byte temp = 0;
            for (int i = 0; i < fields.Count; i++)
            {
                retData[i] = (byte)(retData[i] << fields[i].BitOffset);
                temp |= retData[i];
            }

            return temp;
        }
    }
}
