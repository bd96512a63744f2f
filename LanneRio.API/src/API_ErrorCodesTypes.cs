/*
 * Defines the shared vocabulary exchanged with gateway devices: negative result codes grouped by
 * hundreds, numeric identifiers for decoded data types and their PG counterparts, byte-sized
 * protocol and baud codes, and the structs that decoded replies are read into. No behaviour lives
 * here, only enums, one delegate and plain structs. Every reply struct from sDecodeStartupStatus
 * onward begins with an sDecodeTag field, apart from the two percent entry types, so the common
 * header sits at offset zero in each of them. Field order and the MarshalAs sizes fix how each
 * struct maps to unmanaged memory, so reordering fields or changing a size changes that mapping.
 */
using System;
using System.Runtime.InteropServices;

namespace LanneRio.API
{
    /// <summary>
    /// The main error enumeration providing a value for each error code (i.e. actual exception)
    /// </summary>
    public enum ARLErrorCodes_t 
    {
    	/// <summary>
    	/// Zero is success and every failure code is negative, so a result below zero means
    	/// failure. Each group ESn starts at -(100n+99) and counts upward. Negating a code and
    	/// dividing by 100 in integers recovers n: -1173 gives 1173/100 = 11, the ES11 group, and
    	/// -99 gives 0.
    	/// </summary>
    	ES_NoError						= 0,

    	/// <summary>
    	/// Within a group, codes count upward one per condition from the group's -x99 base; ES0
    	/// runs from -99 to -82.
    	/// </summary>
    	ES0_UNSPECIFIED_COMMS 			=(-99),
    	ES0_PORT_IN_USE 				=(-98),
    	ES0_PORT_CLOSED 				=(-97),
    	ES0_PORT_NUMBER_OUT_OF_RANGE 	=(-96),
    	ES0_PORT_NUMBER_DOES_NOT_EXIST 	=(-95),
    	ES0_PORT_NUMBER_CANNOT_OPEN 	=(-94),
    	ES0_PORT_NO_UNDEFINED			=(-93),
    	ES0_COMMS_QUEUE_EMPTY			=(-92),
    	ES0_INVALID_CHECKSUM			=(-91),
    	ES0_INVALID_CRC					=(-90),
    	ES0_INVALID_RESPONSE			=(-89),
    	ES0_TX_FAIL						=(-88),
    	ES0_TIMED_OUT					=(-87),
    	ES0_INVALID_BAUDRATE			=(-86),
    	ES0_INVALID_CHANNEL				=(-85),
    	ES0_CVI_ERROR					=(-84),
    	ES0_COMMS_ACCESS_METHOD			=(-83),
    	ES0_PortBaudCodeInvalid			=(-82),

    	ES1_FILE_NOT_SELECTED			=(-199),
    	ES1_FILE_NOT_FOUND				=(-198),
    	ES1_FILE_LINE_OVER_LENGTH		=(-197),
    	ES1_FILE_INVALID_BOOTLOADER		=(-196),
    	ES1_FILE_INVALID_OVERLAY		=(-195),
    	ES1_FILE_INVALID_MAIN_APP		=(-194),
    	ES1_FILE_INVALID_FORMAT			=(-193),
    	ES1_FILE_INVALID_ADDRESS		=(-192),
    	ES1_FILE_UNEXPECTED_EOF			=(-191),
    	ES1_ARRAY_TO_FILE_FAIL			=(-190),
    	ES1_FILE_TO_ARRAY_FAIL			=(-189),
    	ES1_ADDRESS_MISMATCH			=(-188),
    	ES1_ADDRESS_OVERLAP				=(-187),
    	ES1_READFILE_ERROR				=(-186),
    	ES1_WRITEFILE_ERROR				=(-185),
    	ES1_LOCKFILE_SET				=(-184),
    	ES1_FilenameFormatInvalid		=(-183),
    	ES1_FileNotOpen					=(-182),

    	ES2_ExternalExeFail				=(-299),
    	ES2_ExternalModuleFail			=(-298),
    	ES2_CVI_FunctionError			=(-297),
    	/// <summary>
    	/// The D2XX, VCP and Rlink entries continue the ES2 count without a gap, so ES2 is
    	/// contiguous from -299 to -265.
    	/// </summary>
    	ES2_D2XX_InvalidHandle 			=(-296),
    	ES2_D2XX_DeviceNotFound			=(-295),
    	ES2_D2XX_DeviceNotOpened		=(-294),
    	ES2_D2XX_IOError 				=(-293),
    	ES2_D2XX_InsufficentResources 	=(-292),
    	ES2_D2XX_InvalidParameter 		=(-291),
    	ES2_D2XX_InvalidBaudRate 		=(-290),
    	ES2_D2XX_NotOpenedForErase 		=(-289),
    	ES2_D2XX_NotOpenedForWrite		=(-288),
    	ES2_D2XX_FailedToWriteDevice 	=(-287),
    	ES2_D2XX_EEPROMReadFailed 		=(-286),
    	ES2_D2XX_EEPROMWriteFailed 		=(-285),
    	ES2_D2XX_EEPROMEraseFailed 		=(-284),
    	ES2_D2XX_EEPROMNotPresent 		=(-283),
    	ES2_D2XX_EEPROMNotProgrammed 	=(-282),
    	ES2_D2XX_InvalidArguments 		=(-281),
    	ES2_D2XX_NotSupported 			=(-280),
    	ES2_D2XX_OtherError 			=(-279),
    	ES2_D2XX_PortAlreadyClosed 		=(-278),
    	ES2_D2XX_PortAlreadyOpened 		=(-277),
    	ES2_D2XX_ModuleIDSettingFailed 	=(-276),
    	ES2_D2XX_IncompatibleDriverVer 	=(-275),
    	ES2_D2XX_WillNotOpen			=(-274),
    	ES2_D2XX_WillNotClose			=(-273),
    	ES2_D2XX_DriversNotLoaded		=(-272),

    	ES2_VCP_PortWillNotClose		=(-271),

    	ES2_Rlink_NoSectorsSelected		=(-270),
    	ES2_Rlink_CmdlineUnverified		=(-269),
    	ES2_Rlink_CmdLineBufferOverrun	=(-268),
    	ES2_Rlink_CmdLineEmpty			=(-267),
    	ES2_Rlink_CmdLineInvalid		=(-266),
    	ES2_Rlink_Timeout				=(-265),

    	ES3_OUT_OF_LIMITS				=(-399),
    	ES3_OVER_THRESHOLD				=(-398),
    	ES3_UNDER_THRESHOLD				=(-397),
    	
    	ES4_INVALID_STATE				=(-499),
    	ES4_INVALID_FLAG				=(-498),
    	ES4_INVALID_COMMAND				=(-497),
    	ES4_INVALID_DATA				=(-496),
    	ES4_INVALID_DEVICE				=(-495),
    	ES4_INVALID_CHANNEL				=(-494),
    	ES4_VALUE_OUT_OF_RANGE			=(-493),
    	ES4_UNKNOWN_HARDWARE			=(-492),
    	ES4_NO_DEVICE_PRESENT			=(-491),
    	ES4_DEVICE_IN_RESET				=(-490),
    	ES4_ERASE_FAIL 					=(-489),
    	ES4_PROGRAM_FAIL				=(-488),
    	ES4_DATA_VERIFY_FAIL			=(-487),
    	ES4_ACCESS_DENIED				=(-486),
    	ES4_USER_ABORT					=(-485),
    	ES4_UNDEFINED_CODEC 			=(-484),
    	ES4_CAN_CONFIG_MISMATCH			=(-483),
    	ES4_INVALID_SERIAL_NO           =(-482),
    	ES4_VALUES_PRESET               =(-481),

    	ES5_INVALID_METATAG_FLAG		=(-599),
    	ES5_START_TAG_ALREADY_FOUND		=(-598),
    	ES5_NO_END_TAG_FOUND			=(-597),
    	ES5_END_OF_LINE_FOUND			=(-596),
    	/// <summary>
    	/// After -596 the count jumps to -590, leaving -595 to -591 unassigned within ES5.
    	/// </summary>
    	ES5_DOMDocument30InstantiateFail=(-590),
	    ES5_DOMDocument30NotLoaded		=(-589),
	    ES5_XMLLoadFail					=(-588),
	    ES5_XMLNoLibRef					=(-587),
	    ES5_XMLNoLibraryLoaded			=(-586),
	    ES5_XMLNodeNotFound				=(-585),
	    ES5_XMLExtraction				=(-584),

	    ES6_LIBRARY_CRC_INVALID			=(-699),
	    ES6_LIBRARY_FORMAT_INVALID		=(-698),
	    ES6_LIBRARY_MATCH_SEARCH_FAILED	=(-697),
	    ES6_LIBRARY_BADALIGN			=(-696),
	    ES6_LIBRARY_MISSING				=(-695),
	    ES6_LIBRARY_BADSIZE				=(-694),
	    ES6_LIBRARY_BADINDEX			=(-693),
	    ES6_LIBRARY_INVALIDTYPE			=(-692),

    	ES7_EEPROM_SECTOR_ERROR			=(-799),
    	ES7_EEPROM_INVALID_SIZE			=(-798),
    	ES7_EEPROM_INVALID_SECTOR_NUMBER=(-797),
    	ES7_EEPROM_INVALID_SECTOR_SIZE	=(-796),
    	ES7_EEPROM_INVALID_LOAD_ADDRESS	=(-795),
    	ES7_EEPROM_READ_BAD				=(-794),
    	ES7_EEPROM_WRITE_BAD			=(-793),
    	ES7_EEPROM_INVALID_SECTOR_ADDRESS=(-792),

    	ES8_N183_Invalid						=(-899),
    	ES8_N183_SentenceFormatterNotFound		=(-898),
	    ES8_N183_SentenceTalkerIdNotFound		=(-897),
	    ES8_N183_SentenceFieldNotFound			=(-896),
	    ES8_N183_SentenceMatchFailed			=(-895),
	    ES8_N183_SentenceOverflow				=(-894),
	    ES8_N183_EmptyField						=(-893),
	    ES8_N183_EmptySentence					=(-892),
	    ES8_N183_InvalidSentence				=(-891),
	    ES8_N183_BadField						=(-890),
	    ES8_N183_BadFieldNum					=(-889),
	    ES8_N183_FieldExists					=(-888),
	    ES8_N183_UnitSymbolMismatch				=(-887),
	    ES8_N183_MultiMismatch					=(-886),
	    ES8_N183_MultiSentenceOrder				=(-885),
	    ES8_N183_MultiSeqMsgIDOrder				=(-884),

    	ES9_N2000_INVALID_FORMAT    	        =(-999),
    	ES9_N2000_PGN_RES_BIT_SET   	        =(-998),
    	ES9_N2000_PGN_NOT_IN_LIBRARY        	=(-997),
    	ES9_N2000_PGN_ALREADY_ENABLED        	=(-996),
    	ES9_N2000_PGN_NOT_ON_LIST            	=(-995),
    	ES9_N2000_PGN_TXRATE_BELOW_MIN        	=(-994),
    	ES9_N2000_PGN_TXRATE_ABOVE_MAX        	=(-993),
    	ES9_N2000_PGN_TIMEOUT_BELOW_MIN        	=(-992),
    	ES9_N2000_PGN_TIMEOUT_ABOVE_MAX        	=(-991),
    	ES9_N2000_PGN_ENABLE_LIST_FULL        	=(-990), // pgn enable list full
    	ES9_N2000_PGN_ENABLE_LIST_EMPTY         =(-989),
    	ES9_N2000_PGN_TXRATE_FIXED_TO_ZERO      =(-988),
    	/// <summary>
    	/// Numbering skips from -988 to -980 and later from -977 to -960. An int inside such a gap
    	/// still casts to ARLErrorCodes_t, but it matches no member and its ToString gives the bare
    	/// number.
    	/// </summary>
    	ES9_N2000_INVALID_PGN_ENABLE_LIST       =(-980), 
    	ES9_N2000_INVALID_PGN_MASK              =(-979), 
    	ES9_N2000_ADDRESS_CLAIM_BUSY       		=(-978),
    	ES9_N2K_TxObjectCapacityExceeded   		=(-977),

    	ES9_N2K_FieldNotDecoded					=(-960),
    	ES9_N2K_PGNOverLength					=(-959),
    	ES9_N2K_MessageInvalid					=(-958),

    	ES10_BST_UNKNOWN_COMMAND_ID			   =(-1099),
    	ES10_BST_UNKNOWN_BEMP_ID			   =(-1098),
    	ES10_BST_WRONG_LENGTH				   =(-1097),
    	ES10_BST_INVALID_PARAMETER_LEN		   =(-1096),
    	ES10_BST_INVALID_STRING_LEN			   =(-1095),
    	ES10_BST_INVALID_PARAMETER_VAL		   =(-1094),
    	ES10_BST_NOT_SUPPORTED				   =(-1093),
    	ES10_BST_CHANGE_NOT_SUPPORTED		   =(-1092),
    	ES10_BST_PASSKEY_INVALID			   =(-1091),

    	ES10_BSTBEM_FieldNotDecoded			   =(-1080),
    	ES10_BSTBEM_MessageInvalid			   =(-1079),
    	ES10_BSTBEM_DTypeEnumInvalid		   =(-1078),
    	ES10_BSTBEM_TargetDetectedError		   =(-1077),

    	ES11_UNSPECIFIED_COMMS_LIB         =(-1199),
    	ES11_COMMS_UNINITIALISED           =(-1198),
    	ES11_INVALID_HANDLE                =(-1197),
    	ES11_TOO_MANY_HANDLES              =(-1196),
    	ES11_COMMS_THREAD_START_FAIL       =(-1195),
    	ES11_READFILE_ERROR            	   =(-1194),
    	ES11_WRITEFILE_ERROR           	   =(-1193),
    	ES11_TX_ERROR                      =(-1192),
    	ES11_COMMS_CANNOT_CLOSE            =(-1191),
    	ES11_PORT_IN_USE                   =(-1190),
    	ES11_PORT_CLOSED                   =(-1189),
    	/// <summary>
    	/// ES11 is split into sub-runs starting at -1180, -1170, -1160, -1150 and -1140, with
    	/// unassigned values between them.
    	/// </summary>
    	ES11_COMMS_CANNOT_GET_DCB          =(-1180),
    	ES11_COMMS_CANNOT_SET_DCB          =(-1179),
    	ES11_COMMS_CANNOT_SET_TIMEOUTS     =(-1178),
    	ES11_PORT_NUMBER_OUT_OF_RANGE      =(-1177),
    	ES11_PORT_NUMBER_DOES_NOT_EXIST    =(-1176),
    	ES11_PORT_NUMBER_CANNOT_OPEN       =(-1175),
    	ES11_PORT_ENUMERATOR_ERROR        =(-1174),
    	ES11_PORT_BAUDRATE_INVALID        =(-1173),
    	ES11_BUFFER_OVERFLOW               =(-1170),
    	ES11_BUFFER_UNDERFLOW              =(-1169),
    	ES11_INVALID_CHECKSUM              =(-1168),
    	ES11_COMMAND_BUFFER_OVERRUN        =(-1160),
    	ES11_COMMAND_DATA_OUT_OF_RANGE     =(-1159),
    	ES11_COMMAND_TIMEOUT               =(-1158),
    	ES11_COMMAND_TRACKER               =(-1157),
    	ES11_COMMAND_UNEXPECTED_DATATYPE   =(-1156),
    	ES11_COMMAND_MESSAGE_UNINITIALISED =(-1155),
    	ES11_COMMAND_INVALID_ADDRESS       =(-1154),
    	ES11_COMMAND_INVALID_STREAM        =(-1153),
    	ES11_CommandARLModelIDMismatch     =(-1152),
    	ES11_COMMSLOG_FILE_ERROR           =(-1150),
    	ES11_COMMSLOG_FILENAME_NULL        =(-1149),
    	ES11_COMMSLOG_FILENAME_TOOLONG     =(-1148),
    	ES11_COMMSLOG_CANNOT_OPEN          =(-1147),

    	ES11_DecodeBadCommsData       =(-1140),
    	ES11_DecodeHasNoDefinition    =(-1139),
    	ES11_DecodeModelIDUnknown     =(-1138),

    	ES12_UNSPECIFIED_UNIBUFFER =(-1299),
    	ES12_UNIBUFFER_FULL        =(-1298),
    	ES12_UNIBUFFER_OVERRUN     =(-1297),

    	ES13_UNSPECIFIED_BUFFER    =(-1399),
    	ES13_BUFFER_FULL           =(-1398),
    	ES13_BUFFER_OVERRUN        =(-1397),
    	ES13_BUFFER_ADDRESS_RANGE  =(-1396),
    	ES13_BufferNotInitialsed   =(-1395),
    	ES13_MallocAllocationFailed  =(-1394),
    	ES13_MallocAllocationOverrun =(-1393),
    	ES13_MallocAllocationUnderrun=(-1392),

    	ES14_UNSPECIFIED_BITEERROR =(-1499),
    	ES14_EEPROM_SECTOR_ERROR   =(-1498),
    	ES14_EEPROM_SECTOR_WARNING =(-1497),
    	ES14_ARLModelIDInvalid     =(-1496),
    	ES14_MallocFreeOperatingError=(-1495),

    	ES15_UNSPECIFIED_MATHSERROR=(-1599),
    	ES15_MATHS_OVERFLOW        =(-1598),

    	ES16_FlashProgramError          =(-1699),
    	ES16_FlashSectorIDInvalid       =(-1698),
    	ES16_FlashSectorIDNotSet        =(-1697),
    	ES16_FlashSectorIDMatchFailed   =(-1696),
    	ES16_FlashSectorCRCFailed       =(-1695),
    	ES16_FlashSectorTooSmall        =(-1694),
    	ES16_FlashEraseSectorInvalid    =(-1693),
    	ES16_FlashEraseBad              =(-1692),
    	ES16_FlashWriteSectorInvalid    =(-1691),
    	ES16_FlashWriteBad              =(-1690),
    	ES16_FlashWriteBlockSizeInvalid =(-1689),
    	ES16_FlashWriteDatabaseInvalid  =(-1688),
    	ES16_FlashWriteAddressInvalid   =(-1687),
    	ES16_FlashFinaliseSectorInvalid =(-1686),
    	ES16_FlashFinaliseCRCMismatch   =(-1685),
    	ES16_FlashReadSectorInvalid     =(-1684),
    	ES16_FlashReadBad               =(-1683),
    	ES16_FlashMaxBlockSizeInvalid   =(-1682),
    	ES16_FlashCodecIDInvalid        =(-1681),
    	ES16_FlashTimeoutOccurred       =(-1680),
    	ES16_FlashSetUserCallbackFailed =(-1679),
    	ES16_FlashStateInvalid          =(-1678),
    	ES16_FlashDatabaseTooSmall   	=(-1677),

    	ES17_ReposError             	=(-1799),
    	ES17_ReposDTInvalid         	=(-1798),
    	ES17_ReposNotFound          	=(-1797),
    	ES17_ReposModifierMismatch  	=(-1796),
    	ES17_ReposValueRange        	=(-1795),
    	ES17_ReposSrcPriorityLow      	=(-1794),
    	ES17_ReposTimestampInvalid    	=(-1793),
    	ES17_ReposDTIndexOutOfRange    	=(-1792),

    	ES18_DLLNotFound           		=(-1899),
    	ES18_DLLInvalidExport      		=(-1898),
    	ES18_DLLNotCreated         		=(-1897),
    	ES18_DLLNotLoaded          		=(-1896),

    	ES19_Error 						=(-1999),
    	ES19_NullPointer					=(-1998),
    	ES19_BadPointer					=(-1997),

    	ES20_PartNotFound				=(-2099),
    	ES20_ModelMismatch				=(-2098),
    	ES20_SubmodelMismatch			=(-2097),
    	ES20_SerialNumberNotFound		=(-2096),
    	ES20_SerialNumberAlreadyAllocated=(-2095),
    	ES20_DeviceNotLocked			=(-2094),
    	ES20_DeviceNotAllocated			=(-2093),
    	ES20_LockedDeviceLeft			=(-2092),
    	ES20_ModelNotCompatible			=(-2091),
    	ES20_OperatorNotFound			=(-2090),
    	ES20_ProfileNotFound			=(-2089),
    	ES20_PartCodeNotFound			=(-2088),
    	ES20_InvalidRange				=(-2087),
    	/// <summary>
    	/// The enum declares no underlying type, so it is int-sized, the same width as the Int32
    	/// Error field in sDecodeTag.
    	/// </summary>
    	ES20_DatabaseError				=(-2086)
    	
    }

    // Structs and Enums
    
    /// <summary>
    /// A callback that can be set via ARLCOMPC_SetConnectionEvent
    /// </summary>
    /// <param name="UserData">User supplied data (described as a handle here only for historical reasons)</param>
    public delegate void Callback(IntPtr UserData);

    /// <summary>
    /// Values are sequential and are not bit flags: combining RX (0) and TX (1) with OR gives 1,
    /// not RXTX's 2.
    /// </summary>
    public enum PGNEnableList_t
	{
		ENABLE_LIST_RX		=0,
		ENABLE_LIST_TX		=1,
		ENABLE_LIST_RXTX	=2,
		
	}

    /// <summary>
    /// Identifies a command line interface (CLI) protocol
    /// </summary>
	public enum stream_t
	{
		/// <summary>
		/// The underlying type is int, so a stream_t takes four bytes inside sDecodeTag even though
		/// its largest value, 255, would fit in a byte.
		/// </summary>
		CmdStreamBST			=0,
		CmdStreamN183			=1, //CmdStreamNMEA0183
		CmdStreamN2K			=2, //CmdStreamNMEA2000
		CmdStreamUnknown		=255
	}

    /// <summary>
    /// Identifies a device's data type
    /// </summary>
	public enum DecodeData_t
	{
		NoData						=0,
		/// <summary>
		/// ddReBootPG is the only PG member below 0xA000 and has no base entry 0x100 lower.
		/// </summary>
		ddReBootPG					=0x11FE,
		/// <summary>
		/// Most data types have a PG twin whose value is the base plus 0x100; for example
		/// ddHardwareInfo 0xA010 pairs with ddHardwareInfoPG 0xA110. The status, debug and
		/// negative-acknowledge types have no such twin.
		/// </summary>
		ddReInitMainApp				=0xA000,
		ddCommitToEEPROM			=0xA001,
		ddCommitToFlash				=0xA002,
		ddHardwareInfo				=0xA010,
		ddOperatingMode				=0xA011,
		ddPortBaudCfg				=0xA012,
		ddPortPCodeCfg				=0xA013,   
		ddPortDupDelete				=0xA014,
		ddTotalTime					=0xA015,
		ddHardwareBaud				=0xA016,
		ddProductInfoN2K			=0xA041,
		ddCANConfig					=0xA042,
		ddCANInfoField1				=0xA043,
		ddCANInfoField2				=0xA044,
		ddCANInfoField3				=0xA045,
		ddEnableRxPGN				=0xA046,
		ddEnableTxPGN				=0xA047,		
		ddRxPGNEnableList			=0xA048,
		ddTxPGNEnableList			=0xA049,
		ddDeletePGNEnableList		=0xA04A,
		ddActivatePGNEnableLists	=0xA04B,
		ddDefaultPGNEnableList		=0xA04C,
		ddParamsPGNEnableLists		=0xA04D,

		/// <summary>
		/// Status and report types occupy 0xA0F0 to 0xA0F4. Adding 0x100 to them would land on
		/// 0xA1F0 to 0xA1F4, which no member uses.
		/// </summary>
		ddStartupStatus				=0xA0F0,
		ddErrorReport				=0xA0F1,
		ddSystemStatus				=0xA0F2,
		ddConfirmSoftwareReset		=0xA0F3,
		ddNegativeAcknowledge		=0xA0F4,

		ddReInitMainAppPG			=0xA100,
		ddCommitToEEPROMPG			=0xA101,
		ddCommitToFlashPG			=0xA102,

		ddHardwareInfoPG			=0xA110,
		ddOperatingModePG			=0xA111,

		ddPortBaudCfgPG				=0xA112,
		ddPortPCodeCfgPG			=0xA113,
		ddPortDupDeletePG			=0xA114,
		ddTotalTimePG				=0xA115,
		ddHardwareBaudPG			=0xA116,

		ddProductInfoN2KPG			=0xA141,
		ddCANConfigPG				=0xA142,
		
		ddCANInfoField1PG			=0xA143,
		ddCANInfoField2PG			=0xA144,
		ddCANInfoField3PG			=0xA145,

		ddEnableRxPGNPG				=0xA146,	
		ddEnableTxPGNPG				=0xA147,		
		
		ddRxPGNEnableListPG			=0xA148,
		ddTxPGNEnableListPG			=0xA149,
		ddDeletePGNEnableListPG		=0xA14A,
		ddActivatePGNEnableListsPG	=0xA14B,
		ddDefaultPGNEnableListPG	=0xA14C,
		ddParamsPGNEnableListsPG	=0xA14D,

		ddDebugText					=0xA200,
		ddDebugValueU32				=0xA201,
		ddDebugValueS32				=0xA202,
		ddDebugTimeProfiler			=0xA220,

		ddProgramSetSector			=0xA300,
		ddProgramErase				=0xA301,
		ddProgramWriteVerify		=0xA302,
		ddProgramFinalise			=0xA303,
		ddProgramRead				=0xA304,
		ddProgramNegAcknowledge		=0xA3F4,

		/// <summary>
		/// These are written as base + 0x100, so they follow the pairing rule: ddProgramSetSector
		/// 0xA300 gives 0xA400, and ddProgramRead 0xA304 gives 0xA404.
		/// </summary>
		ddProgramSetSectorPG		=0xA300 + 0x100,
		ddProgramErasePG			=0xA301 + 0x100,
		ddProgramWriteVerifyPG		=0xA302 + 0x100,
		ddProgramFinalisePG			=0xA303 + 0x100,
		ddProgramReadPG				=0xA304 + 0x100,

		/// <summary>
		/// At 65533 (0xFFFD) this is the largest value, so every identifier here fits in 16 bits
		/// even though the enum itself is int-sized.
		/// </summary>
		ddLastEnum					=65533
	}

    /// <summary>
    /// Selects the level of detail of a data type name
    /// </summary>
	public enum DecodeDetail_t
	{
		/// <summary>
		/// Values 0 to 2 are the three name levels, and ddNameMax equals 3, the count of levels
		/// before it.
		/// </summary>
		ddNameBrief					=0,
		ddNameFull					=1,
		ddNameDetailed				=2,
		ddNameMax					=3
	}

    /// <summary>
    /// The reason a decode was reported
    /// </summary>
	public enum DecodeReason_t
	{
		drDecodeDataArrived			=0,
		drDecodeTimeout				=1,
		drDecodeDataInvalid			=2
	}

    /// <summary>
    /// Selects a hardware protocol code
    /// </summary>
	public enum Protocol_t : byte
	{
		/// <summary>
		/// The enum is declared as byte, so each code takes one byte, which matches the U1
		/// marshalling of sDecodePortBaudCodes.HardProtocol. Values are grouped in blocks of 0x20:
		/// serial from 0x00, CAN from 0x20 and Ethernet from 0x40.
		/// </summary>
		cHP_SerialNMEA0183			=0x00,
		cHP_SerialBST				=0x01,
		
		cHP_CanNMEA2000				=0x20, //Used to be cHP_CanSmartcraft
		cHP_CanJ1939				=0x21, //Reserved until J1939 supported
		
		cHP_EthernetBST				=0x40,
	}

    /// <summary>
    /// Selects a serial port baud rate code
    /// </summary>
	public enum SerialBaudCode_t : byte
	{
		/// <summary>
		/// Codes are indexes, not rates. Codes 0 to 5 double from 1200, so code 3 is 1200 × 2³ =
		/// 9600. Codes 6 to 10 double from 57600 up to 921600.
		/// </summary>
		cPC_1200Baud				=0,
		cPC_2400Baud				=1,
		cPC_4800Baud				=2,
		cPC_9600Baud				=3,
		cPC_19200Baud				=4,
		cPC_38400Baud				=5,
		cPC_57600Baud				=6,
		cPC_115200Baud				=7,
		cPC_230400Baud				=8,
		cPC_460800Baud				=9,
		cPC_921600Baud				=10,
		cPC_Undefined1				=11,
		cPC_Undefined2				=12,
		
		/// <summary>
		/// Codes 13 to 18 double from 31250, so code 16 is 31250 × 2³ = 250000. Codes 11, 12, 19
		/// and 20 are named undefined.
		/// </summary>
		cMC_31250Baud				=13,
		cMC_62500Baud				=14,
		cMC_125000Baud				=15,
		cMC_250000Baud				=16,
		cMC_500000Baud				=17,
		cMC_1000000Baud				=18,
		cMC_Undefined1				=19,
		cMC_Undefined2				=20,	
	}

    /// <summary>
    /// Selects a CAN bus baud rate code
    /// </summary>
	public enum CanBaudCode_t : byte
	{
		/// <summary>
		/// Codes 0 to 7 rise with the rate, but the rates are not a fixed multiple apart (10K to
		/// 25K is ×2.5), so a code can only be found by lookup, not by formula.
		/// </summary>
		cCAN_10KBaud				=0,
		cCAN_25KBaud				=1,
		cCAN_50KBaud				=2,
		cCAN_100KBaud				=3,
		cCAN_125KBaud				=4,
		cCAN_250KBaud				=5,
		cCAN_500KBaud				=6,
		cCAN_1MBaud					=7,
	}

    /// <summary>
    /// The NGLIB numbers and types of physical serial and CAN bus ports
    /// </summary>
	public enum NumPorts_t
	{
		/// <summary>
		/// ddMAXNUMPORTS (16) is larger than either device's port count of 2.
		/// </summary>
		ddNGWNUMPORTS				=2,
		ddNGTNUMPORTS				=2,		//Number of NGT ports, up to two serial and/or packetised sockets
		ddMAXNUMPORTS				=16	
	}

    /// <summary>
    /// The operating mode of an NGW or NGT device  
    /// </summary>
	public enum OperatingMode_t
	{
		/// <summary>
		/// Zero is the undefined mode, so default(OperatingMode_t) and a zero-filled field both
		/// read as cOM_NGUndefinedMode.
		/// </summary>
		cOM_NGUndefinedMode			=0,
		cOM_NGTransferNormalMode	=1,
		cOM_NGTransferRxAllMode		=2,
		cOM_NGTransferRawMode		=3,
		cOM_NGTranslateNormalMode	=4,
	}

    /// <summary>
    /// The masks are combined with a value by AND. For 0x00ABCDEF, MATCH_PGN_ADDRESS_MASK keeps the
    /// whole value, MATCH_PGN_MASK clears the low byte to give 0x00ABCD00, and
    /// MATCH_PDU_FORMAT_MASK clears the low 16 bits to give 0x00AB0000. All three keep nothing
    /// above bit 25.
    /// </summary>
    public enum PGNMask_t : uint
    {
        MATCH_PGN_ADDRESS_MASK  = 0x03FFFFFF,
        MATCH_PGN_MASK          = 0x03FFFF00,
        MATCH_PDU_FORMAT_MASK   = 0x03FF0000, // NB addresses CAN PGN's, not NMEA2000 PGN's
        /// <summary>
        /// This value sets bits 26 to 31, which none of the three match masks have, so it can never
        /// equal one of them.
        /// </summary>
        USE_DEFAULT_PGN_MASK    = 0xFFFFFFFE
    }

    /// <summary>
    /// Enables or disables a specific NMEA 2000 PGN
    /// </summary>
    public enum PGNEnable_t
	{
		/// <summary>
		/// DISABLE_PGN is zero, so a zero-filled Enable field reads as disabled.
		/// </summary>
		DISABLE_PGN	= 0,
		ENABLE_PGN	= 1,
	}

	/// <summary>
    /// Top level data object for a decoded data packet
    /// </summary>
	[StructLayout(LayoutKind.Sequential, Pack=1)]
	public struct sDecodeTag
	{
		/// <summary>
		/// With Pack=1 and eight four-byte fields (both enums are int-based), the header is exactly
		/// 32 bytes with no padding. Each field's offset is its index times four, so DataType is at
		/// 20 and SrcAddress at 28.
		/// </summary>
		public UInt32 ResponseTime;
		public UInt32 PCTickCount;
		/// <summary>
		/// Error is signed, so it can carry the negative ARLErrorCodes_t values, and zero matches
		/// ES_NoError.
		/// </summary>
		public Int32 Error;
		public UInt32 Serial;
		public UInt32 ModelID;
		public DecodeData_t DataType;
		public stream_t SrcStream;
		public UInt32 SrcAddress;
	}

    /// <summary>
    /// A date held both as an Excel serial value and as its parts
    /// </summary>
	public struct sExcelDate
	{
		/// <summary>
		/// DateExcel and the three parts are independent Int32 fields; nothing in the struct keeps
		/// them consistent with each other.
		/// </summary>
		public Int32 DateExcel;
		public Int32 Day;
		public Int32 Month;
		public Int32 Year;
	}

    /// <summary>
    /// A time held both as an Excel serial value and as its parts
    /// </summary>
	public struct sExcelTime
	{
		public Int32 TimeExcel;
		public Int32 Hour;
		public Int32 Min;
		public Int32 Sec;
	}

    /// <summary>
    /// One entry of a time profiler report
    /// </summary>
	public struct sTimeProfile
	{
		/// <summary>
		/// Each entry is 24 bytes: three UInt32 counts followed by three single-precision floats.
		/// Nothing here enforces any relation between AverageDuration and AccumDuration /
		/// InstanceCount.
		/// </summary>
		public UInt32 MaxDuration;
		public UInt32 AccumDuration;
		public UInt32 InstanceCount;
		public float Period;
		public float PercentDuration;
		public float AverageDuration;
	}
	
	/// <summary>
	/// The decoded data packet contents for type ddStartupStatus
	/// </summary>
	public struct sDecodeStartupStatus
	{
		public sDecodeTag Tag;
		/// <summary>
		/// The struct has no StructLayout attribute, so default sequential packing applies. The
		/// two-byte FirmwareVersion sits at offset 32, two padding bytes follow, and ResetStatus is
		/// aligned to offset 36.
		/// </summary>
		public UInt16 FirmwareVersion;
		public UInt32 ResetStatus;
	}
	
    /// <summary>
    /// The decoded data packet contents for type ddHardwareInfo
    /// </summary>
	public struct sDecodeHardwareInfo
	{
		public sDecodeTag Tag;
		/// <summary>
		/// Each version is followed by a date and a time as an sExcelDate and an sExcelTime of
		/// sixteen bytes each, and TotalOperatingTime pairs the same way with TotalOperatingTimeX.
		/// </summary>
		public UInt32 BootloaderSoftwareVersion;
		public sExcelDate BootloaderDate;
		public sExcelTime BootloaderTime;
		public UInt32 FirmwareSoftwareVersion;
		public sExcelDate FirmwareDate;
		public sExcelTime FirmwareTime;
		public UInt32 HardwareVersion;
		public UInt32 TotalOperatingTime;
		public sExcelTime TotalOperatingTimeX;
		public UInt32 ModelSubID;
		/// <summary>
		/// ModeID is a plain UInt32 here rather than OperatingMode_t, so comparing it with those
		/// values needs an explicit cast.
		/// </summary>
		public UInt32 ModeID;
	}

    /// <summary>
    /// The decoded data packet contents for type ddErrorReport
    /// </summary>
	public struct sDecodeIndiPercent
	{
		/// <summary>
		/// Six one-byte fields make each entry 6 bytes, so the 16-entry Indi array in
		/// sDecodeSystemStatus takes 96 bytes.
		/// </summary>
		public Byte RxBandwidth;  //Rx Bus Bandwidth (rx)
		public Byte RxLoad;
		public Byte RxFiltered;   //Rx Filtered (out)
		public Byte RxDropped;    //Rx Pointer db-Limit
		public Byte TxBandwidth;
		public Byte TxLoad;   
	}
	
    /// <summary>
    /// The decoded data packet contents for type ddSystemStatus
    /// </summary>
	public struct sDecodeUniPercent
	{
		/// <summary>
		/// Four one-byte fields make each entry 4 bytes, so the 8-entry Uni array takes 32 bytes.
		/// </summary>
		public Byte Bandwidth;
		public Byte Deleted;
		public Byte BufferLoading;
		public Byte PointerLoading;
	}

    /// <summary>
    /// The decoded data packet contents for type ddSystemStatus
    /// </summary>
	public struct sDecodeSystemStatus
	{
		
		/// <summary>
		/// These constants fix the inline array lengths below. nIndi and nUni are separate fields
		/// that nothing here ties to those lengths, so indexes must stay below 16 and 8
		/// respectively.
		/// </summary>
		private const int APIDECODE_maxnIndi	=16;
		private const int APIDECODE_maxnUni		=8;
		public sDecodeTag Tag;
		public uint nIndi;
		/// <summary>
		/// After unmarshalling, the runtime supplies arrays of exactly SizeConst elements, but in
		/// default(sDecodeSystemStatus) both arrays are null.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = APIDECODE_maxnIndi)] 
		public sDecodeIndiPercent [] Indi;
		public uint nUni;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = APIDECODE_maxnUni)] 
		public sDecodeUniPercent [] Uni;
	}
	
    /// <summary>
    /// The decoded data packet contents for type ddOperatingMode
    /// </summary>
	public struct sDecodeOperatingMode
	{
		public sDecodeTag Tag;
		public OperatingMode_t ModeID;
	}

    /// <summary>
    /// The decoded data packet contents for the PGN enable list status
    /// </summary>
	public struct sDecodePGNEnableListStatus
	{
		public sDecodeTag Tag;
		/// <summary>
		/// Six UInt16 fields fill offsets 32 to 43, ListHardwareSyncStatus sits at 44, and default
		/// packing pads the struct to 48 bytes.
		/// </summary>
		public UInt16 RealRxPGNListSize;
		public UInt16 RealRxPGNListCapacity;
		public UInt16 VirtualRxPGNListSize;
		public UInt16 VirtualRxPGNListCapacity;
		public UInt16 TxPGNListSize;
		public UInt16 TxPGNListCapacity;
		public byte ListHardwareSyncStatus;
	}

    /// <summary>
    /// The decoded data packet contents for type ddTotalTime
    /// </summary>
	public struct sDecodeTotalTime
	{
		public sDecodeTag Tag;
		public UInt32 Valid;
		public UInt32 Time;
	}

	/// <summary>
	/// The decoded data packet contents for type ddCANConfig
	/// </summary>
	public struct sDecodeCanConfig
	{
		/// <summary>
		/// All fields after the tag are bytes, so there is no padding between them.
		/// PreferredAddress is at 32, the eight CANName bytes at 33 to 40, and the three address
		/// fields at 41, 42 and 43.
		/// </summary>
		private const int ddCanNameCount		=8;
		public sDecodeTag Tag;
		public byte PreferredAddress;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = ddCanNameCount, ArraySubType = UnmanagedType.U1)] 
		public byte[] CANName;
		public byte PreviousSrcAddress;
		public byte CurrentSrcAddress;
		public byte AddressClaimStatus;
	}

    /// <summary>
    /// The decoded data packet contents for type ddProductInfoN2K
    /// </summary>
	public struct sDecodeProductInfoN2K
	{
		
		/// <summary>
		/// With no CharSet given, each ByValTStr is 33 ANSI bytes and holds at most 32 characters
		/// before its null. After Tag, Version, ProductCode, CertLevel and LEN, the four strings
		/// start at offsets 38, 71, 104 and 137.
		/// </summary>
		private const int ddMaxManStr_n = 33;

		public sDecodeTag Tag; 
		public UInt16 Version;
		public UInt16 ProductCode;
		public byte CertLevel;
		public byte LEN;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = ddMaxManStr_n)]
		public string ManModelIDStr;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = ddMaxManStr_n)]
		public string ManSoftwareVersionStr;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = ddMaxManStr_n)]
		public string ManHardwareVersionStr;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = ddMaxManStr_n)]
		public string ManSerialCodeStr;
	}

    /// <summary>
    /// The decoded data packet contents for type ddRxPGN
    /// </summary>
	public struct sDecodeRxPGN
	{
		public sDecodeTag Tag;
		/// <summary>
		/// Mask is a raw UInt32, so a PGNMask_t value needs a cast to be stored in it. All three
		/// fields after the tag are four bytes wide.
		/// </summary>
		public UInt32 PGN;
		public PGNEnable_t Enable;
		public UInt32 Mask;
	}
	
	/// <summary>
	/// The decoded data packet contents for type ddRxPGNEnableList
	/// </summary>
	public struct sDecodeRxPGNList
	{
		public sDecodeTag Tag;
		/// <summary>
		/// Size is a separate count. After unmarshalling, the PGN and Mask arrays are parallel and
		/// always 55 entries long (220 bytes each), whatever Size holds.
		/// </summary>
		public uint Size;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 55, ArraySubType = UnmanagedType.U4)] 
		public uint [] PGN;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 55, ArraySubType = UnmanagedType.U4)] 
		public uint [] Mask;
	}

	 /// <summary>
	 /// The decoded data packet contents for type ddTxPGNEnableList
	 /// </summary>
	public struct sDecodeTxPGNList
	{
		public sDecodeTag Tag;
		/// <summary>
		/// The four parallel 55-entry uint arrays take 880 bytes after the 36 bytes of Tag and
		/// Size, for 916 bytes in all.
		/// </summary>
		public uint Size;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 55, ArraySubType = UnmanagedType.U4)] 
		public uint [] PGN;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 55, ArraySubType = UnmanagedType.U4)] 
		public uint [] Rate;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 55, ArraySubType = UnmanagedType.U4)] 
		public uint [] Timeout;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 55, ArraySubType = UnmanagedType.U4)] 
		public uint [] Priority;
	}
	
	
	/// <summary>
	/// The decoded data packet contents for type ddTxPGN
	/// </summary>
	public struct sDecodeTxPGN
	{
		public sDecodeTag Tag;
		/// <summary>
		/// All six fields after the tag are four bytes, so the struct is 32 + 24 = 56 bytes. Rate,
		/// Timeout and Priority match the per-entry arrays of sDecodeTxPGNList.
		/// </summary>
		public UInt32 PGN;
		public PGNEnable_t Enable;
		public UInt32 Rate;
		public UInt32 Timeout;
		public UInt32 Priority;
	}

	/// <summary>
    /// The decoded data packet contents for type ddPortBaudCfg
    /// </summary>
	public struct sDecodePortBaudCodes
	{
		private const int cMaxBaudCodeSize=16;
		/// <summary>
		/// HardProtocol and BaudCode are parallel 16-entry byte arrays at offsets 36 to 51 and 52
		/// to 67. BaudCode holds plain bytes, so reading an entry as SerialBaudCode_t or
		/// CanBaudCode_t needs a cast.
		/// </summary>
		public sDecodeTag Tag;
		public uint NumBaudCodes;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = cMaxBaudCodeSize, ArraySubType = UnmanagedType.U1)] 
		public Protocol_t [] HardProtocol;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = cMaxBaudCodeSize, ArraySubType = UnmanagedType.U1)] 
		public byte [] BaudCode;
	}

    /// <summary>
    /// The decoded data packet contents for type ddDebugTimeProfiler
    /// </summary>
	public struct sDbgTimeProfiler
	{
		private const int APIDECODE_maxnTProfile=8;
		/// <summary>
		/// Eight 24-byte sTimeProfile entries sit inline, 192 bytes in all. nProfile is a separate
		/// count and does not change the array length.
		/// </summary>
		public sDecodeTag Tag;
		public uint nProfile;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = APIDECODE_maxnTProfile)] 
		public sTimeProfile [] Profile;
	}

    /// <summary>
    /// The decoded data packet contents for type ddDebugValue
    /// </summary>
	public struct sDecodeArray_u8
	{
		public sDecodeTag Tag;
		/// <summary>
		/// Data is 223 bytes inline, so the struct totals 32 + 4 + 223 = 259 bytes, which default
		/// packing pads to 260.
		/// </summary>
		public uint nData;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 223, ArraySubType = UnmanagedType.U1)] 
		public byte [] Data;
	}
	
	/// <summary>
	/// The decoded data packet contents for type ddCANInfoField1
	/// </summary>
	public struct sDecodeCanInfoField
	{
		/// <summary>
		/// These constants have no access modifier, so they are private to the struct and not
		/// visible to callers.
		/// </summary>
		const  int cCANInfoFieldMaxLen		=70;
		const  int cCANInfo1FieldMaxLen		=70;
		const  int cCANInfo2FieldMaxLen		=70;
		const  int cCANInfo3FieldMaxLen		=38;
		public sDecodeTag Tag;

		/// <summary>
		/// Type and Size are single bytes at offsets 32 and 33, so String begins at offset 34.
		/// </summary>
		public byte Type;
		public byte Size;
		/// <summary>
		/// The buffer is cCANInfoFieldMaxLen + 2 = 72 ANSI characters, holding up to 71 characters
		/// before the terminating null.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = cCANInfoFieldMaxLen+2)]
		public string String;
	}
}
