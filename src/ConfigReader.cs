/*
 * Parses an IEEE 1685-2009 (IP-XACT) register description, from a file or a memory stream, into
 * AddressBlock, Register and Field objects as soon as a ConfigReader is constructed. Parsing walks
 * the first component's first memory map and reads each address block with its registers and
 * fields. It keeps every block except five names it skips, sorts the kept blocks by base address
 * and repacks DMR page blocks from address zero. While reading fields it also fills a
 * GPIO-to-feature dictionary, a list of INT_STATUS_0 fields and the SPI addresses of output
 * registers, all read afterwards through the public getters. Any failure is reported by a message
 * box and a trace line, not an exception.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using BSTUtil;

namespace BMy42
{
    /// <summary>
    /// An instance parses once, in its constructor; the lists and dictionary only grow, except
    /// spiAddressOfGPIO, which is cleared at the start of each parse.
    /// </summary>
    public class ConfigReader
    {
        #region PRIVATE_DATA_MEMBERS
        /// <summary>
        /// Private variable holds the instance of XDocument class for reading the configuration file
        /// </summary>
        private XDocument _objConfig;

        /// <summary>
        /// To check whether bma4 sensor is connected
        /// </summary>
        private readonly bool _isBma4xySensorConnected;

        /// <summary>
        /// Private variable holds the instance of main form class
        /// </summary>
        private readonly BMy42 _obj;

        /// <summary>
        /// Namespace used in the configuration file which is hook to set_spec_xbow_v4.xml
        /// </summary>
        private readonly XNamespace _nameSpace =
            "http://www.spiritconsortium.org/XMLSchema/SPIRIT/1685-2009";

        /// <summary>
        /// List holding the addressblock items from config xml
        /// </summary>
        private List<AddressBlock> ConfigList = new List<AddressBlock>();

        /// <summary>
        /// INT_STATUS_0 fields in the order they are read, sharing the same Field objects held by
        /// the registers.
        /// </summary>
        private readonly List<Field> _objFieldBitOffset = new List<Field>();

        /// <summary>
        /// GPIO should be 0-7
        /// </summary>
        private readonly Dictionary<ushort, string> _objGPIOToFeatures = new Dictionary<ushort, string>();

        /// <summary>
        /// Enabling the feature addressblock
        /// </summary>
        private readonly string _featureEnable = "feature_enable";

        #endregion PRIVATE_DATA_MEMBERS

       #region PUBLIC_COSNTANTS

        /// <summary>
        /// Integer SPI addresses of registers in the block named output that have fields, parsed
        /// from hex in ReadRegister; for example 0x1A gives 26.
        /// </summary>
        public List<int> spiAddressOfGPIO { get; set; } = new List<int>();

        #endregion PUBLIC_CONSTANTS

        #region PUBLIC_CONSTRUCTOR

        /// <summary>
        /// Sets the sensor flags and main form before loading, because ReadField consults
        /// BMA456Connected and the form's properties during the parse.
        /// </summary>
        public ConfigReader(string configFileName, MemoryStream configFile, bool isBma4xy, BMy42 objBMy42, bool isBma456 = false)
        {
            _obj = objBMy42;
            _isBma4xySensorConnected = isBma4xy;
            BMA456Connected = isBma456;
          
            // An empty name selects the stream; a null name is not empty, so it is treated as a
            // path, and the resulting StreamReader failure is reported by LoadConfigFile.
            if (configFileName == string.Empty)
            {
                LoadConfigFile(string.Empty, configFile);
            }
            else
            {
                LoadConfigFile(configFileName, null);
            }
            
        }

        #endregion PUBLIC_CONSTRUCTOR

        #region PUBLIC_PROPERTIES

        /// <summary>
        /// Dictionary of GPIO as key and feature set mapped to that GPIO
        /// </summary>
        public Dictionary<ushort, string> GPIOFeatureMap { get => _objGPIOToFeatures; }

        /// <summary>
        /// Decides in ReadField whether tap fields of INT_STATUS_0 keep their names.
        /// </summary>
        public bool BMA456Connected { get; set; }

        #endregion PUBLIC_PROPERTIES

        #region PUBLIC_METHODS
        /// <summary>
        /// Returns the collection of address block created by reading config file
        /// </summary>
        /// <returns></returns>
        public List<AddressBlock> GetMemoryMap()
        {
            // Returns the live list sorted by base address, with DMR pages already rebased;
            // callers that change it change the reader's state.
            return ConfigList;
        }

        public List<Field> GetFeaturesAndInterruptMapping()
        {
            // Returns the live list of INT_STATUS_0 fields across all blocks, in parse order, not
            // sorted by bit offset.
            return _objFieldBitOffset;
        }

        #endregion PUBLIC_METHODS
        #region PRIVATE_METHODS
        /// <summary>
        /// Helper function to parse the configuration file
        /// </summary>
        /// <param name="fileName">configuration file name</param>
        private void LoadConfigFile(string fileName, MemoryStream memoryStream)
        {
            // The whole file is read into a string before XDocument parses it. With an empty name
            // and a null stream nothing is loaded, _objConfig stays null and the first query
            // throws into the catch. Only the first component, first memoryMaps and first
            // memoryMap are used; a missing one makes ElementAt(0) throw.
            try
            {
                if (fileName != string.Empty)
                {
                    string strReader;
                    using (StreamReader reader = new StreamReader(fileName))
                    {
                        strReader = reader.ReadToEnd();
                    }

                    using (TextReader textReader = new StringReader(strReader))
                    {
                        _objConfig = XDocument.Load(textReader);
                    }
                }
                else
                {
                    if(memoryStream != null)
                    {
                        // XDocument.Load reads from the current position, so a stream that was
                        // written or read earlier is rewound first.
                        if (memoryStream.Position > 0)
                        {
                            memoryStream.Position = 0;
                        }

                        _objConfig = XDocument.Load(memoryStream);
                    }
                }


                // The component element may sit at any depth, and memoryMaps at any depth below
                // it; memoryMap and addressBlock must be direct children.
                XElement componentElement = _objConfig
                    .Descendants(_nameSpace + "component")
                    .ElementAt(0);

                //reading the root-memoryMaps childnode from xml document which contains
                //addressblock informations

                XElement memoryElement = componentElement
                    .Descendants(_nameSpace + "memoryMaps")
                    .ElementAt(0);

                //reading the first child element addressblock informations
                XElement memoryMapElement =
                    memoryElement.Elements(_nameSpace + "memoryMap").ElementAt(0);

                //getting list of child elements, under memoryMap elements
                IEnumerable<XElement> addressBlockElement =
                    memoryMapElement.Elements(_nameSpace + "addressBlock");
                

                //function to read the address block informations from config file
                ReadAddressBlock(addressBlockElement);
            }
            catch (Exception ex)
            {
                // Any failure, including a bad number or a duplicate dictionary key during
                // ReadAddressBlock, ends the parse here; blocks added before it stay in
                // ConfigList, unsorted and without DMR rebasing.
                MessageBox.Show("Error loading the configuration file!");

                BSTTraceLog.WriteLineIf(BSTTraceLog.Sm_TraceLevelSwitch.TraceError, ex.Message);

            }
        }

        /// <summary>
        /// Internal function to read the address block
        /// </summary>
        /// <param name="addressBlockElements">collection of child element under memory map element.</param>
        private void ReadAddressBlock(
            IEnumerable<XElement> addressBlockElements)
        {
            // Only this collection is reset; ConfigList and the feature maps are appended to.
            spiAddressOfGPIO.Clear();

            //iterate all address block available in the config.
            foreach (XElement addressBlock in addressBlockElements)
            {
                AddressBlock memoryBlock = new AddressBlock();

                //read addressblock name
                if (addressBlock.Element(_nameSpace + "name") != null)
                {
                    string addressBlockName =
                        addressBlock.Element(_nameSpace + "name").Value;
                    memoryBlock.Name = addressBlockName;
                }

                //read addressblock description
                if (addressBlock.Element(_nameSpace + "description") != null)
                {
                    string addressBlockDescription =
                        addressBlock.Element(_nameSpace + "description").Value;
                    memoryBlock.Description = addressBlockDescription;
                }

                //read base address value and store it to AddressBlock base address property.
                if (addressBlock.Element(_nameSpace + "baseAddress") != null)
                {
                    string baseAddress =
                        addressBlock.Element(_nameSpace + "baseAddress").Value;
                    baseAddress = baseAddress.Trim();
                    // Convert.ToInt32 with base 16 accepts the 0x prefix, so "0x40" and "64" both
                    // give 64; text without the prefix is read as decimal.
                    if (baseAddress.StartsWith("0x"))
                    {
                        memoryBlock.BaseAddress = Convert.ToInt32(baseAddress, 16);
                    }
                    else
                    {
                        memoryBlock.BaseAddress = Convert.ToInt32(baseAddress);
                    }
                }
                
                //reading key "range" which hold the value of register
                //from the given base address
                if (addressBlock.Element(_nameSpace + "range") != null)
                {
                    string range =
                        addressBlock.Element(_nameSpace + "range").Value;
                    memoryBlock.Range = Convert.ToInt32(range);
                }

                //reading key width which hold the register size
                if (addressBlock.Element(_nameSpace + "width") != null)
                {
                    string width =
                        addressBlock.Element(_nameSpace + "width").Value;
                    memoryBlock.Width = Convert.ToInt32(width);
                }
                
                //reading access of addressblock
                if (addressBlock.Element(_nameSpace + "access") != null)
                {
                    // Contains is case sensitive: "read-write" and "write-only" make the block
                    // writeable, "read-only" does not.
                    string writeable =
                        addressBlock.Element(_nameSpace + "access").Value;

                    //Is this AddressBlock writeable
                    memoryBlock.Writeable =
                        writeable.Contains("write");
                }


                // Runs before the registers are read, so ReadRegister and ReadField receive the
                // datasheet name, which decides the output and feature_enable handling.
                memoryBlock = ReadAddressBlockParameters(addressBlock, memoryBlock);

                //////read the child element of addressBlock
                IEnumerable<XElement> registerElements =
                    addressBlock.Elements(_nameSpace + "register");

                if (registerElements.Any())
                {
                    foreach (XElement registerElement in registerElements)
                    {
                        memoryBlock.AddRegister(ReadRegister(registerElement, memoryBlock.Name));
                    }

                    memoryBlock.Sort();
                }

                // Blocks with these five names are still fully read, so their fields still feed
                // the GPIO map and the INT_STATUS_0 list, but they are not kept. The test uses the
                // name after any datasheet rename.
                if (memoryBlock.Name != "uc_com" && memoryBlock.Name != "hw_int" && memoryBlock.Name != "hif" && memoryBlock.Name != "dmr" && memoryBlock.Name != "uc")
                {
                    ConfigList.Add(memoryBlock);
                }
            }

            // Sorted by the addresses from the file; rebasing later changes BaseAddress without
            // resorting, so the list keeps this order.
            ConfigList = ConfigList.OrderBy(memoryBlock => memoryBlock.BaseAddress).ToList();

            IEnumerable<AddressBlock> dmrAddressBlock = ConfigList
                .Where(addBlk => addBlk.IsDMRPage);

            // Rebasing runs only when at least one kept block is a DMR page.
            if (dmrAddressBlock != null && dmrAddressBlock.Any())
            {
                UpdateDMRPageBaseAddress();
            }
        }

        /// <summary>
        /// For kept block names only: the last datasheetName parameter, if any, replaces the block
        /// name, and a memoryMapRef parameter anywhere below the block marks it as a DMR page.
        /// </summary>
        private AddressBlock ReadAddressBlockParameters(XElement addressBlock, AddressBlock block)
        {
            if (block.Name != "uc_com" && block.Name != "hw_int" && block.Name != "hif" && block.Name != "dmr" && block.Name != "uc")
            {
                if (addressBlock.Element(_nameSpace + "parameters") != null)
                {
                    XElement parameters = addressBlock.Elements(_nameSpace + "parameters").ElementAt(0);
                    IEnumerable<XElement> parameterElements = parameters.Elements(_nameSpace + "parameter");
                    if (parameterElements.Any())
                    {
                        foreach (XElement parameterElement in parameterElements)
                        {
                            if (parameterElement.Element(_nameSpace + "name").Value == "datasheetName")
                            {
                                block.Name = parameterElement.Element(_nameSpace + "value").Value;
                            }
                        }
                    }
                }


                // Descendants searches the whole subtree, so such a parameter on a register or
                // field also marks the block; the local-name test matches parameter elements in
                // any namespace.
                IEnumerable<string> memoryMapRefs = addressBlock.Descendants()
                    .Where(childElement => childElement.Name.LocalName == "parameter" &&
                                           childElement.Element(_nameSpace + "name").Value == "memoryMapRef" &&
                                           childElement.Element(_nameSpace + "value").Value.Contains("UC_DMR_PAGE_"))
                    .Select(childElement => childElement.Element(_nameSpace + "value").Value);
                if (memoryMapRefs != null && memoryMapRefs.Any())
                {
                    string memoryMapRef = memoryMapRefs.FirstOrDefault();
                    if (memoryMapRef != null)
                    {
                        // Substring(12) takes the text after the 12-character UC_DMR_PAGE_ prefix,
                        // so "UC_DMR_PAGE_3" gives page 3; Convert.ToByte throws for anything not
                        // a number from 0 to 255.
                        block.DMRPageNo = Convert.ToByte(memoryMapRef.Substring(12));
                        block.IsDMRPage = true;
                    }
                }
            }

            return block;
        }

        /// <summary>
        /// Walks the DMR blocks in base-address order and packs each run of same-page blocks from
        /// zero. Example: page 1 blocks A (range 16) and B (range 8), then page 2 block C, give
        /// A=0, B=16, C=0. Only the previous DMR block's page is compared, so a page number that
        /// returns after another page restarts at zero.
        /// </summary>
        private void UpdateDMRPageBaseAddress()
        {
            int prevDMRPageNo = -1;
            int shiftedDMRCalcBaseAdd = 0;


            foreach (AddressBlock memoryBlock in ConfigList)
            {
                if (memoryBlock.IsDMRPage)
                {
                    // Keeps the file address before it is overwritten below.
                    memoryBlock.InitialBaseAddress = memoryBlock.BaseAddress;
                    
                    if (prevDMRPageNo != memoryBlock.DMRPageNo)
                    {
                        memoryBlock.BaseAddress = 0;
                        
                        prevDMRPageNo = memoryBlock.DMRPageNo;
                    }
                    else
                    {
                        memoryBlock.BaseAddress = shiftedDMRCalcBaseAdd;
                    }
                    
                    // Running end of the current page; non-DMR blocks in between neither use nor
                    // reset it.
                    shiftedDMRCalcBaseAdd = memoryBlock.BaseAddress + memoryBlock.Range;
                }
            }
        }


        /// <summary>
        /// Helper function to read the register information
        /// </summary>
        /// <param name="registerElement"> A register element in the configuration file</param>
        /// <param name="addressBlockName"> Name of the address block to which this register belongs</param>
        /// <returns>Returns the object of type register containing the details within the register element in the configuration file</returns>
        private Register ReadRegister(XElement registerElement, string addressBlockName)
        {
            // Reads one register; the offset and reset value are always parsed as hex, so offset
            // "10" gives 16, the size as decimal, and a missing element leaves the property at its
            // default.
            Register register = new Register();
            string registerName = string.Empty;

            //read the register name as such appeared in the config file
            if (registerElement.Element(_nameSpace + "name") != null)
            {
                registerName = registerElement.Element(_nameSpace + "name").Value;
                register.Name = registerName;
            }

            //read register description
            if (registerElement.Element(_nameSpace + "description") != null)
            {
                string registerDescription =
                    registerElement.Element(_nameSpace + "description").Value;
                register.Description = registerDescription;
            }

            //register offset
            if (registerElement.Element(_nameSpace + "addressOffset") != null)
            {
                string registeraddressOffset =
                    registerElement.Element(_nameSpace + "addressOffset").Value;
                register.AddressOffset =
                    Convert.ToInt32(registeraddressOffset, 16);
            }

            //register size
            if (registerElement.Element(_nameSpace + "size") != null)
            {
                string registerSize =
                    registerElement.Element(_nameSpace + "size").Value;
                register.Size = Convert.ToInt32(registerSize);
            }
           
            //register reset value
            if (registerElement.Element(_nameSpace + "reset") != null)
            {
                XElement registerRest =
                    registerElement.Element(_nameSpace + "reset")
                        .Element(_nameSpace + "value");
                if (registerRest != null)
                {
                    string rest = registerRest.Value;
                    register.ResetValue = Convert.ToUInt32(rest, 16);
                }
            }


            //read all field under a register
            IEnumerable<XElement> fieldElements =
                registerElement.Elements(_nameSpace + "field");

            // The register is renamed before its fields are read, so the INT_STATUS_0 and
            // INT1_MAP_FEAT checks in the field readers see the datasheet name; with several
            // datasheetName parameters the last wins.
            if (registerElement.Element(_nameSpace + "parameters") != null)
            {
                XElement parameters = registerElement.Elements(_nameSpace + "parameters").ElementAt(0);
                IEnumerable<XElement> parameterElements = parameters.Elements(_nameSpace + "parameter");
                if (parameterElements.Any())
                {
                    foreach (XElement parameterElement in parameterElements)
                    {
                        if (parameterElement.Element(_nameSpace + "name").Value == "datasheetName")
                        {
                            register.Name = parameterElement.Element(_nameSpace + "value").Value;
                        }

                        if (addressBlockName == "output" && fieldElements.Any() && parameterElement.Element(_nameSpace + "name").Value == "spiAddress")
                        {
                            // Parsed as 16-bit hex and widened to int; the 0x prefix is optional.
                            int spiAddress = Convert.ToInt16(parameterElement.Element(_nameSpace + "value").Value, 16);
                            spiAddressOfGPIO.Add(spiAddress);
                        }
                    }
                }
            }

            // Fields are added in file order, then Register.Sort orders them by bit offset.
            if (fieldElements.Any())
            {
                foreach (XElement fieldElement in fieldElements)
                {
                    Field filed = ReadField(fieldElement, register, addressBlockName);
                    register.AddField(filed);
                }
                
                register.Sort();
            }

            return register;
        }


        /// <summary>
        /// Helper function to read the field information, if any
        /// </summary>
        /// <param name="fieldElement">XElement object represneting field element</param>
        /// <param name="register">register element under which the field element is there</param>
        /// <returns>Return the object of Field containing the information read from the configuration file</returns>
        private Field ReadField(XElement fieldElement, Register register, string addressBlockName)
        {
            // Reads one field, then for INT_STATUS_0 records it and may add a feature label keyed
            // by its bit offset, before ReadFieldGpioMapsAndParameters adds GPIO entries and
            // applies datasheet names.
            Field field = new Field();

            //reading the field name
            if (fieldElement.Element(_nameSpace + "name") != null)
            {
                string fieldName =
                    fieldElement.Element(_nameSpace + "name").Value;
                field.Name = fieldName;
            }

            //reading the field description
            if (fieldElement.Element(_nameSpace + "description") != null)
            {
                string fieldDescription =
                    fieldElement.Element(_nameSpace + "description").Value;
                field.Description = fieldDescription;
            }

            //reading the bit offset value of the fieldname
            if (fieldElement.Element(_nameSpace + "bitOffset") != null)
            {
                string bitOffset =
                    fieldElement.Element(_nameSpace + "bitOffset").Value;
                // Bit offset and width are decimal, unlike the register offset.
                field.BitOffset = Convert.ToInt32(bitOffset);
            }

            //reading the bitwidth of the field with field name
            if (fieldElement.Element(_nameSpace + "bitWidth") != null)
            {
                string bitWidth =
                    fieldElement.Element(_nameSpace + "bitWidth").Value;
                field.BitWidth = Convert.ToInt32(bitWidth);
            }
                    

            //reading access capability
            if (fieldElement.Element(_nameSpace + "access") != null)
            {
                string writeable =
                    fieldElement.Element(_nameSpace + "access").Value;
                //Is this field writeable
                field.Writeable = writeable.Contains("write");
            }

            if (register.Name == "INT_STATUS_0")
            {
                // Unless a BMA456 is connected, every tap field is renamed to wakeup_out; the
                // label built below then uses that name.
                if (field.Name.StartsWith("tap") && !BMA456Connected)
                {
                    field.Name = "wakeup_out";
                }

                // Label rule, traced: "step_counter_out" drops the first "_out", keeps text before
                // any '/', turns underscores into spaces and title-cases to "Step Counter";
                // activity_type becomes activity_int and headorientation is split into two words.
                if (_isBma4xySensorConnected || _obj.SensorName == "BMI290" )
                {
                    int startindex = field.Name.IndexOf("_out");
                    string featurename = (startindex < 0) ? field.Name : field.Name.Remove(startindex, "_out".Length);
                    if (featurename.Contains("activity_type"))
                    {
                       featurename = featurename.Replace("activity_type", "activity_int");
                    }
                    string strread = featurename?.Split('/')[0];
                    strread = strread.Replace("_", " ");
                    if (strread.Contains("headorientation"))
                    {
                        strread = strread.Replace("headorientation", "head orientation");
                    }
                    TextInfo tf = CultureInfo.InvariantCulture.TextInfo;
                    // Dictionary.Add throws on a bit offset already present, which ends the whole
                    // parse in LoadConfigFile's catch.
                    _objGPIOToFeatures.Add((ushort)field.BitOffset, tf.ToTitleCase(strread));
                }
                // The field is recorded here before any datasheet rename in ReadFieldGpioMapsAndParameters. The
                // object is the same one, though, so the rename shows up in this list too.
                _objFieldBitOffset.Add(field);
            }

            // Runs after the INT_STATUS_0 step, so that step used the name from the file rather
            // than any datasheet name.
            field = ReadFieldGpioMapsAndParameters(fieldElement, register, addressBlockName, field);

            return field;
        }

        /// <summary>
        /// Three independent steps: out_conf fields add a GPIO key from their reset value,
        /// INT1_MAP_FEAT fields map bit offset to name when HearableContext or _bmi270wh is set,
        /// and datasheetName parameters are applied last.
        /// </summary>
        private Field ReadFieldGpioMapsAndParameters(XElement fieldElement, Register register, string addressBlockName, Field field)
        {
            

            if (!_obj.HearableContext && !_obj._bmi270wh && field.Name.StartsWith("out_conf"))
            {
                // Reset value shifted so the field starts at bit 0; the cast keeps only the low 16
                // bits.
                ushort gpio = (ushort)(register.ResetValue >> field.BitOffset);
                ushort gpioMask = 0;
                string featurename = addressBlockName;

                // Masks the low BitWidth bits, giving the field's reset value. Example: ResetValue
                // 0x30, BitOffset 4, BitWidth 4 gives 3.
                for (int i=0; i< field.BitWidth; i++)
                {
                    gpioMask |= (ushort)(gpio & (1 << i));
                }

                // The key is that value minus one, so the example gives 2; a zero value wraps to
                // 65535 in the default unchecked context.
                gpioMask--;
                if (field.Name != "out_conf")
                {
                    // The text after "out_conf_" names the feature, so out_conf_step gives step; a
                    // plain out_conf uses the block name.
                    featurename = field.Name.Substring("out_conf".Length + 1);
                }

                // For any sensor but BMI290, a feature whose key already exists is appended with a
                // '/', so "step" then "tap" gives "step/tap".
                if (_obj.SensorName != "BMI290")
                {
                    if (_objGPIOToFeatures.ContainsKey(gpioMask))
                    {
                        string updatedFeature = _objGPIOToFeatures[gpioMask];
                        updatedFeature = updatedFeature + "/" + featurename;
                        _objGPIOToFeatures[gpioMask] = updatedFeature;
                    }
                    else
                    {
                        _objGPIOToFeatures.Add(gpioMask, featurename);
                    }
                }

            }

            // Both spellings of Reserved are skipped; any other field name is stored without
            // "_out" under its bit offset, and Add throws on a repeated offset.
            if (!_isBma4xySensorConnected && (_obj.HearableContext || _obj._bmi270wh) && (register.Name.StartsWith("INT1_MAP_FEAT") && field.Name != "Reserved") && field.Name != "reserved")
            {
                ushort gpioBit = (ushort)field.BitOffset;
                string gpioFeatureMap = field.Name;
                // Both capitalisations of the step counter field are stored as step_detector.
                if (field.Name == "step_counter_out" || field.Name == "Step_counter_out")
                {
                    gpioFeatureMap = "step_detector";
                }
                gpioFeatureMap = gpioFeatureMap.Replace("_out", "");

                GPIOFeatureMap.Add(gpioBit, gpioFeatureMap);
            }

            if (fieldElement.Element(_nameSpace + "parameters") != null)
            {
                XElement parameters = fieldElement.Elements(_nameSpace + "parameters").ElementAt(0);
                IEnumerable<XElement> parameterElements = parameters.Elements(_nameSpace + "parameter");
                if (parameterElements.Any())
                {
                    foreach (XElement parameterElement in parameterElements)
                    {
                        // In the feature_enable block the datasheet name is kept apart in
                        // DataSheetName and the file name saved in TempName; elsewhere it replaces
                        // Name. With several such parameters the last wins.
                        if (addressBlockName == _featureEnable)
                        {
                            if (parameterElement.Element(_nameSpace + "name").Value == "datasheetName")
                            {
                                field.DataSheetName = parameterElement.Element(_nameSpace + "value").Value;
                                field.TempName = field.Name;
                            }
                        }
                        else
                        {
                            if (parameterElement.Element(_nameSpace + "name").Value == "datasheetName")
                            {
                                field.Name = parameterElement.Element(_nameSpace + "value").Value;
                            }
                        }

                    }
                }
            }

            return field;
        }
        #endregion PRIVATE_METHODS
    }
}
