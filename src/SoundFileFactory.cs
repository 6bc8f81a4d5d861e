/*
 * Maps numeric sound IDs to resource names and resource names to sound group bundle names, then
 * loads a named sound bank into unmanaged memory for the caller. A load first looks for the bank
 * as a TextAsset under Resources. If none is found, it works out the group bundle through
 * GetGroupName, downloads that bundle when CacheLoadManager reports it missing, and asks
 * CacheLoadManager to pull the bank out of the cached bundle. Every wait is a coroutine polling a
 * flag that a completion callback clears, and loaded pointers reach callers only through
 * callbacks. ReleaseBankFileFromMemory frees a buffer with Marshal.FreeHGlobal, and
 * FirstDownloadAllGroupFile queues the group bundles and per-track BGM bundles with
 * DownloadManager.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

/// <summary>
/// Holds three lookup tables, all filled in the constructor and not written anywhere else in the
/// class, and runs its asynchronous work with the StartCoroutine it inherits through
/// AbstractManager&lt;SoundFileFactory&gt;. The load, cache and download methods each start their
/// own coroutine. One LoadBankFile call can therefore have up to three coroutines running on this
/// object at once: the outer load, the cache read and, when the bundle is missing, the download of
/// its group bundle.
/// </summary>
public class SoundFileFactory : AbstractManager<SoundFileFactory> {

	/// <summary>
	/// Its first six members follow the order of the first six entries of m_GroupName, from
	/// group_se_sys through GROUP_BGM. From index 6 on, the array lists individual voice groups one
	/// by one, so positions past that follow the array rather than these member names. GetGroupName
	/// picks groups from string prefixes and literal indices, not from these values, so changing
	/// this enum does not change which group a sound resolves to.
	/// </summary>
	private enum ESoundGroupId {
		SE_SYSTEM,
		SE_OUTGAME,
		SE_INGAME,
		SE_TITLE,
		JIN_INGAME,
		BGM,
		VOICE,
		VOICE_INGAME,
		VOICE_OUTGAME
	}

	/// <summary>
	/// Resource-name prefixes that GetGroupName tests in order. The index of the first prefix that
	/// matches becomes the case number of its switch: 0 for SE, 1 for JIN, 2 for BGM and 3 for VC.
	/// Inserting or reordering entries therefore changes which branch handles each kind of name,
	/// even if every string stays the same.
	/// </summary>
	private string[] m_GroupPrefix;
	/// <summary>
	/// Group bundle names. GetGroupName reads indices 0 to 4 directly for SE and JIN names, and
	/// FirstDownloadAllGroupFile walks the whole array by index, skipping index 5. For the
	/// pre-download to cover the bundles a later load asks for, each voice entry has to match what
	/// GetGroupName builds from a voice name, for example group_sys_voice_05 for VC_ZIP_05_0010.
	/// Both routes feed their name into MakeSoundFilePath.
	/// </summary>
	private string[] m_GroupName;
	/// <summary>
	/// Maps the numeric sound IDs passed to GetSoundResourceId onto resource names. The key is used
	/// only for that lookup and for the 701 to 717 probe in FirstDownloadAllGroupFile. Which group
	/// a sound belongs to is decided by parsing the name string, not from the key.
	/// </summary>
	private Dictionary<int, string> m_SoundFileList;

	//==========================================================================================
	// コンストラクタ
	//==========================================================================================
	public SoundFileFactory() {
		// None of the four prefixes is a prefix of another, so at most one of them can match a
		// given name. Their order matters only because the matching index is used as the switch
		// case in GetGroupName.
		m_GroupPrefix = new string[] {
			"SE_ZIP_",
			"JIN_ZIP_",
			"BGM_ZIP_",
			"VC_ZIP_"
		};

		// Index layout: 0 to 3 are the SE groups and 4 is the jin in-game SE group. 5 is the BGM
		// entry that FirstDownloadAllGroupFile skips. 6 to 22 are the sys voice groups for numbers
		// 01, 02, 03, 05 and 07 through 19. 23 is the only in-game voice group, and 24 and 25 are
		// the out-game voice groups for 01 and 03, giving 26 entries in all.
		m_GroupName = new string[]{
			// SE
			"group_se_sys",
			"group_se_outgame",
			"group_se_ingame",
			"group_se_title",

			// ジン戦SE
			"group_se_jin_ingame",

			// BGM
			"GROUP_BGM",
			
			// voice
			"group_sys_voice_01",
			"group_sys_voice_02",
			"group_sys_voice_03",
			"group_sys_voice_05",
			"group_sys_voice_07",
			"group_sys_voice_08",
			"group_sys_voice_09",
			"group_sys_voice_10",
			"group_sys_voice_11",
			"group_sys_voice_12",
			"group_sys_voice_13",
			"group_sys_voice_14",
			"group_sys_voice_15",
			"group_sys_voice_16",
			"group_sys_voice_17",
			"group_sys_voice_18",
			"group_sys_voice_19",
			"group_in_voice_01",
			"group_out_voice_01",
			"group_out_voice_03",
		};

		// Dictionary.Add throws ArgumentException on a repeated key, so a duplicated ID anywhere
		// below makes this constructor throw. Values are not checked for uniqueness. Keys are
		// grouped by numeric range, and every name within a block shares one prefix from
		// m_GroupPrefix.
		m_SoundFileList = new Dictionary<int, string>();
		// IDs 1 to 7. The number inside each SE name equals its key, and GetGroupName sends SE
		// numbers below 20 to m_GroupName[0], group_se_sys. So SE_ZIP_0004 parses to 4, passes the
		// below-20 test, and lands in that bundle.
		m_SoundFileList.Add( 1, "SE_ZIP_0001");
		m_SoundFileList.Add( 2, "SE_ZIP_0002");
		m_SoundFileList.Add( 3, "SE_ZIP_0003");
		m_SoundFileList.Add( 4, "SE_ZIP_0004");
		m_SoundFileList.Add( 5, "SE_ZIP_0005");
		m_SoundFileList.Add( 6, "SE_ZIP_0006");
		m_SoundFileList.Add( 7, "SE_ZIP_0007");

		// IDs 20 to 35 fall in the 20 to 99 band of GetGroupName and resolve to group_se_outgame
		// at index 1. For example, SE_ZIP_0020 parses to 20, fails the below-20 test and passes
		// the below-100 test.
		m_SoundFileList.Add( 20, "SE_ZIP_0020");
		m_SoundFileList.Add( 21, "SE_ZIP_0021");
		m_SoundFileList.Add( 22, "SE_ZIP_0022");
		m_SoundFileList.Add( 23, "SE_ZIP_0023");
		m_SoundFileList.Add( 24, "SE_ZIP_0024");
		m_SoundFileList.Add( 25, "SE_ZIP_0025");
		m_SoundFileList.Add( 26, "SE_ZIP_0026");
		m_SoundFileList.Add( 27, "SE_ZIP_0027");
		m_SoundFileList.Add( 28, "SE_ZIP_0028");
		m_SoundFileList.Add( 29, "SE_ZIP_0029");
		m_SoundFileList.Add( 30, "SE_ZIP_0030");
		m_SoundFileList.Add( 31, "SE_ZIP_0031");
		m_SoundFileList.Add( 32, "SE_ZIP_0032");
		m_SoundFileList.Add( 33, "SE_ZIP_0033");
		m_SoundFileList.Add( 34, "SE_ZIP_0034");
		m_SoundFileList.Add( 35, "SE_ZIP_0035");

		// IDs 101 to 153 land in the 100 to 499 band and resolve to group_se_ingame at index 2.
		// Leading zeros in the name make no difference, because int.Parse reads 0101 as 101.
		m_SoundFileList.Add( 101, "SE_ZIP_0101" );
		m_SoundFileList.Add( 102, "SE_ZIP_0102" );
		m_SoundFileList.Add( 103, "SE_ZIP_0103" );
		m_SoundFileList.Add( 104, "SE_ZIP_0104" );
		m_SoundFileList.Add( 105, "SE_ZIP_0105" );
		m_SoundFileList.Add( 106, "SE_ZIP_0106" );
		m_SoundFileList.Add( 107, "SE_ZIP_0107" );
		m_SoundFileList.Add( 108, "SE_ZIP_0108" );
		m_SoundFileList.Add( 109, "SE_ZIP_0109" );
		m_SoundFileList.Add( 110, "SE_ZIP_0110" );
		m_SoundFileList.Add( 111, "SE_ZIP_0111" );
		m_SoundFileList.Add( 112, "SE_ZIP_0112" );
		m_SoundFileList.Add( 113, "SE_ZIP_0113" );
		m_SoundFileList.Add( 114, "SE_ZIP_0114" );
		m_SoundFileList.Add( 115, "SE_ZIP_0115" );
		m_SoundFileList.Add( 116, "SE_ZIP_0116" );
		m_SoundFileList.Add( 117, "SE_ZIP_0117" );
		m_SoundFileList.Add( 118, "SE_ZIP_0118" );
		m_SoundFileList.Add( 119, "SE_ZIP_0119" );
		m_SoundFileList.Add( 120, "SE_ZIP_0120" );
		m_SoundFileList.Add( 121, "SE_ZIP_0121" );
		m_SoundFileList.Add( 122, "SE_ZIP_0122" );
		m_SoundFileList.Add( 123, "SE_ZIP_0123" );
		m_SoundFileList.Add( 124, "SE_ZIP_0124" );
		m_SoundFileList.Add( 125, "SE_ZIP_0125" );
		m_SoundFileList.Add( 126, "SE_ZIP_0126" );
		m_SoundFileList.Add( 127, "SE_ZIP_0127" );
		m_SoundFileList.Add( 128, "SE_ZIP_0128" );
		m_SoundFileList.Add( 129, "SE_ZIP_0129" );
		m_SoundFileList.Add( 130, "SE_ZIP_0130" );
		m_SoundFileList.Add( 131, "SE_ZIP_0131" );
		m_SoundFileList.Add( 132, "SE_ZIP_0132" );
		m_SoundFileList.Add( 133, "SE_ZIP_0133" );
		m_SoundFileList.Add( 134, "SE_ZIP_0134" );
		m_SoundFileList.Add( 135, "SE_ZIP_0135" );
		m_SoundFileList.Add( 136, "SE_ZIP_0136" );
		m_SoundFileList.Add( 137, "SE_ZIP_0137" );
		m_SoundFileList.Add( 138, "SE_ZIP_0138" );
		m_SoundFileList.Add( 139, "SE_ZIP_0139" );
		m_SoundFileList.Add( 140, "SE_ZIP_0140" );
		m_SoundFileList.Add( 141, "SE_ZIP_0141" );
		m_SoundFileList.Add( 142, "SE_ZIP_0142" );
		m_SoundFileList.Add( 143, "SE_ZIP_0143" );
		m_SoundFileList.Add( 144, "SE_ZIP_0144" );
		m_SoundFileList.Add( 145, "SE_ZIP_0145" );
		m_SoundFileList.Add( 146, "SE_ZIP_0146" );
		m_SoundFileList.Add( 147, "SE_ZIP_0147" );
		m_SoundFileList.Add( 148, "SE_ZIP_0148" );
		m_SoundFileList.Add( 149, "SE_ZIP_0149" );
		m_SoundFileList.Add( 150, "SE_ZIP_0150" );
		m_SoundFileList.Add( 151, "SE_ZIP_0151" );
		m_SoundFileList.Add( 152, "SE_ZIP_0152" );
		m_SoundFileList.Add( 153, "SE_ZIP_0153" );
		// Key 501 is the only SE entry at 500 or above, so SE_ZIP_0501 is the only name here that
		// reaches group_se_title at index 3.
		m_SoundFileList.Add( 501, "SE_ZIP_0501");

		// JIN names skip digit parsing entirely. GetGroupName sends every name starting with
		// JIN_ZIP_ to m_GroupName[4], group_se_jin_ingame, so all five of these entries share one
		// bundle.
		m_SoundFileList.Add( 601, "JIN_ZIP_001" );
		m_SoundFileList.Add( 602, "JIN_ZIP_002" );
		m_SoundFileList.Add( 603, "JIN_ZIP_003" );
		m_SoundFileList.Add( 604, "JIN_ZIP_004" );
		m_SoundFileList.Add( 605, "JIN_ZIP_005" );

		// BGM keys run from 701 to 717 with gaps at 703, 705 to 707, 713 and 714.
		// FirstDownloadAllGroupFile probes every number in that range and skips the gaps because
		// GetSoundResourceId returns null for them. Each BGM name is its own bundle: BGM_ZIP_008
		// becomes bgm_zip_008.akb in GetGroupName, giving a path ending in
		// bgm_zip_008.akb.unity3d.
		m_SoundFileList.Add( 701, "BGM_ZIP_001" );
		m_SoundFileList.Add( 702, "BGM_ZIP_002" );
		m_SoundFileList.Add( 704, "BGM_ZIP_004" );
		m_SoundFileList.Add( 708, "BGM_ZIP_008" );
		m_SoundFileList.Add( 709, "BGM_ZIP_009" );
		m_SoundFileList.Add( 710, "BGM_ZIP_010" );
		m_SoundFileList.Add( 711, "BGM_ZIP_011" );
		m_SoundFileList.Add( 712, "BGM_ZIP_012" );
		m_SoundFileList.Add( 715, "BGM_ZIP_015" );
		m_SoundFileList.Add( 716, "BGM_ZIP_016" );
		m_SoundFileList.Add( 717, "BGM_ZIP_017" );

		// Voice keys are the voice number times 1000 plus a running count, so key 1001 belongs to
		// VC_ZIP_01 and key 10001 to VC_ZIP_10. The four digits after the second underscore are
		// not derived from the key. Only their first digit is read, and only for numbers 01 and
		// 03, where 2 selects the in-game group and 3 the out-game group. Every name in this block
		// starts that part with 0, 1 or 4, so all of them resolve to group_sys_voice_01 at index
		// 6.
		m_SoundFileList.Add(  1001, "VC_ZIP_01_0010" );
		m_SoundFileList.Add(  1002, "VC_ZIP_01_0020" );
		m_SoundFileList.Add(  1003, "VC_ZIP_01_0030" );
		m_SoundFileList.Add(  1004, "VC_ZIP_01_0040" );
		m_SoundFileList.Add(  1005, "VC_ZIP_01_0050" );
		m_SoundFileList.Add(  1006, "VC_ZIP_01_0060" );
		m_SoundFileList.Add(  1007, "VC_ZIP_01_0070" );
		m_SoundFileList.Add(  1008, "VC_ZIP_01_0110" );
		m_SoundFileList.Add(  1009, "VC_ZIP_01_0120" );
		m_SoundFileList.Add(  1010, "VC_ZIP_01_0130" );
		m_SoundFileList.Add(  1011, "VC_ZIP_01_0140" );
		m_SoundFileList.Add(  1012, "VC_ZIP_01_0150" );
		m_SoundFileList.Add(  1013, "VC_ZIP_01_0210" );
		m_SoundFileList.Add(  1014, "VC_ZIP_01_0220" );
		m_SoundFileList.Add(  1015, "VC_ZIP_01_0230" );
		m_SoundFileList.Add(  1016, "VC_ZIP_01_0310" );
		m_SoundFileList.Add(  1017, "VC_ZIP_01_0320" );
		m_SoundFileList.Add(  1018, "VC_ZIP_01_0330" );
		m_SoundFileList.Add(  1019, "VC_ZIP_01_0340" );
		m_SoundFileList.Add(  1020, "VC_ZIP_01_0410" );
		m_SoundFileList.Add(  1021, "VC_ZIP_01_0420" );
		m_SoundFileList.Add(  1022, "VC_ZIP_01_0430" );
		m_SoundFileList.Add(  1023, "VC_ZIP_01_0510" );
		m_SoundFileList.Add(  1024, "VC_ZIP_01_0520" );
		m_SoundFileList.Add(  1025, "VC_ZIP_01_0530" );
		m_SoundFileList.Add(  1026, "VC_ZIP_01_0610" );
		m_SoundFileList.Add(  1027, "VC_ZIP_01_0620" );
		m_SoundFileList.Add(  1028, "VC_ZIP_01_0630" );
		m_SoundFileList.Add(  1029, "VC_ZIP_01_0640" );
		m_SoundFileList.Add(  1030, "VC_ZIP_01_0710" );
		m_SoundFileList.Add(  1031, "VC_ZIP_01_0720" );
		m_SoundFileList.Add(  1032, "VC_ZIP_01_0730" );
		m_SoundFileList.Add(  1033, "VC_ZIP_01_0810" );
		m_SoundFileList.Add(  1034, "VC_ZIP_01_0820" );
		m_SoundFileList.Add(  1035, "VC_ZIP_01_0830" );
		m_SoundFileList.Add(  1036, "VC_ZIP_01_0840" );
		m_SoundFileList.Add(  1037, "VC_ZIP_01_0910" );
		m_SoundFileList.Add(  1038, "VC_ZIP_01_0920" );
		m_SoundFileList.Add(  1039, "VC_ZIP_01_0930" );
		m_SoundFileList.Add(  1040, "VC_ZIP_01_0940" );
		m_SoundFileList.Add(  1041, "VC_ZIP_01_0950" );
		m_SoundFileList.Add(  1042, "VC_ZIP_01_0960" );
		m_SoundFileList.Add(  1043, "VC_ZIP_01_0970" );
		m_SoundFileList.Add(  1044, "VC_ZIP_01_0980" );
		m_SoundFileList.Add(  1045, "VC_ZIP_01_0990" );
		m_SoundFileList.Add(  1046, "VC_ZIP_01_1000" );
		m_SoundFileList.Add(  1047, "VC_ZIP_01_1010" );
		m_SoundFileList.Add(  1048, "VC_ZIP_01_1020" );
		m_SoundFileList.Add(  1049, "VC_ZIP_01_1030" );
		// From here the running count continues while the name digits restart at 0041. Names are
		// therefore not in key order, and no arithmetic turns a key into its name; this table is
		// the only link between them.
		m_SoundFileList.Add(  1050, "VC_ZIP_01_0041" );
		m_SoundFileList.Add(  1051, "VC_ZIP_01_0042" );
		m_SoundFileList.Add(  1052, "VC_ZIP_01_0043" );
		m_SoundFileList.Add(  1053, "VC_ZIP_01_0061" );
		m_SoundFileList.Add(  1054, "VC_ZIP_01_0062" );
		m_SoundFileList.Add(  1055, "VC_ZIP_01_0071" );
		m_SoundFileList.Add(  1056, "VC_ZIP_01_0111" );
		m_SoundFileList.Add(  1057, "VC_ZIP_01_0121" );
		m_SoundFileList.Add(  1058, "VC_ZIP_01_0131" );
		m_SoundFileList.Add(  1059, "VC_ZIP_01_0211" );
		m_SoundFileList.Add(  1060, "VC_ZIP_01_0221" );
		m_SoundFileList.Add(  1061, "VC_ZIP_01_0222" );
		m_SoundFileList.Add(  1062, "VC_ZIP_01_0311" );
		m_SoundFileList.Add(  1063, "VC_ZIP_01_0341" );
		m_SoundFileList.Add(  1064, "VC_ZIP_01_0411" );
		m_SoundFileList.Add(  1065, "VC_ZIP_01_0421" );
		m_SoundFileList.Add(  1066, "VC_ZIP_01_0431" );
		m_SoundFileList.Add(  1067, "VC_ZIP_01_0511" );
		m_SoundFileList.Add(  1068, "VC_ZIP_01_0521" );
		m_SoundFileList.Add(  1069, "VC_ZIP_01_0531" );
		m_SoundFileList.Add(  1070, "VC_ZIP_01_0532" );
		m_SoundFileList.Add(  1071, "VC_ZIP_01_0611" );
		m_SoundFileList.Add(  1072, "VC_ZIP_01_0621" );
		m_SoundFileList.Add(  1073, "VC_ZIP_01_0631" );
		m_SoundFileList.Add(  1074, "VC_ZIP_01_0641" );
		m_SoundFileList.Add(  1075, "VC_ZIP_01_0642" );
		m_SoundFileList.Add(  1076, "VC_ZIP_01_0711" );
		m_SoundFileList.Add(  1077, "VC_ZIP_01_0721" );
		m_SoundFileList.Add(  1078, "VC_ZIP_01_0722" );
		m_SoundFileList.Add(  1079, "VC_ZIP_01_0723" );
		m_SoundFileList.Add(  1080, "VC_ZIP_01_0724" );
		m_SoundFileList.Add(  1081, "VC_ZIP_01_0725" );
		m_SoundFileList.Add(  1082, "VC_ZIP_01_0726" );
		m_SoundFileList.Add(  1083, "VC_ZIP_01_0727" );
		m_SoundFileList.Add(  1084, "VC_ZIP_01_0728" );
		m_SoundFileList.Add(  1085, "VC_ZIP_01_0911" );
		m_SoundFileList.Add(  1086, "VC_ZIP_01_0991" );
		m_SoundFileList.Add(  1087, "VC_ZIP_01_1001" );
		m_SoundFileList.Add(  1088, "VC_ZIP_01_1011" );
		m_SoundFileList.Add(  1089, "VC_ZIP_01_1021" );
		m_SoundFileList.Add(  1090, "VC_ZIP_01_1031" );
		m_SoundFileList.Add(  1091, "VC_ZIP_01_1032" );
		// VC_ZIP_01_4040 has a 4 at the digit GetGroupName inspects. That matches neither 2 nor 3,
		// so the default branch puts it in group_sys_voice_01 with the rest of this block.
		m_SoundFileList.Add(  1092, "VC_ZIP_01_4040" );

		// For voice number 02, the digit after the second underscore is never read. Every 02 name
		// takes the else branch and resolves to group_sys_voice_02 at index 7, whatever its four
		// trailing digits are.
		m_SoundFileList.Add(  2001, "VC_ZIP_02_0110" );
		m_SoundFileList.Add(  2002, "VC_ZIP_02_0120" );
		m_SoundFileList.Add(  2003, "VC_ZIP_02_0130" );
		m_SoundFileList.Add(  2004, "VC_ZIP_02_0140" );
		m_SoundFileList.Add(  2005, "VC_ZIP_02_0150" );
		m_SoundFileList.Add(  2006, "VC_ZIP_02_0210" );
		m_SoundFileList.Add(  2007, "VC_ZIP_02_0220" );
		m_SoundFileList.Add(  2008, "VC_ZIP_02_0230" );
		m_SoundFileList.Add(  2009, "VC_ZIP_02_0310" );
		m_SoundFileList.Add(  2010, "VC_ZIP_02_0320" );
		m_SoundFileList.Add(  2011, "VC_ZIP_02_0330" );
		m_SoundFileList.Add(  2012, "VC_ZIP_02_0340" );
		m_SoundFileList.Add(  2013, "VC_ZIP_02_0410" );
		m_SoundFileList.Add(  2014, "VC_ZIP_02_0420" );
		m_SoundFileList.Add(  2015, "VC_ZIP_02_0430" );
		m_SoundFileList.Add(  2016, "VC_ZIP_02_0510" );
		m_SoundFileList.Add(  2017, "VC_ZIP_02_0520" );
		m_SoundFileList.Add(  2018, "VC_ZIP_02_0530" );
		m_SoundFileList.Add(  2019, "VC_ZIP_02_0610" );
		m_SoundFileList.Add(  2020, "VC_ZIP_02_0620" );
		m_SoundFileList.Add(  2021, "VC_ZIP_02_0630" );
		m_SoundFileList.Add(  2022, "VC_ZIP_02_0640" );
		m_SoundFileList.Add(  2023, "VC_ZIP_02_0710" );
		m_SoundFileList.Add(  2024, "VC_ZIP_02_0720" );
		m_SoundFileList.Add(  2025, "VC_ZIP_02_0730" );
		m_SoundFileList.Add(  2026, "VC_ZIP_02_0810" );
		m_SoundFileList.Add(  2027, "VC_ZIP_02_0820" );
		m_SoundFileList.Add(  2028, "VC_ZIP_02_0830" );
		m_SoundFileList.Add(  2029, "VC_ZIP_02_0840" );
		m_SoundFileList.Add(  2030, "VC_ZIP_02_0910" );
		m_SoundFileList.Add(  2031, "VC_ZIP_02_0920" );
		m_SoundFileList.Add(  2032, "VC_ZIP_02_0930" );
		m_SoundFileList.Add(  2033, "VC_ZIP_02_0940" );
		m_SoundFileList.Add(  2034, "VC_ZIP_02_0950" );
		m_SoundFileList.Add(  2035, "VC_ZIP_02_0960" );
		m_SoundFileList.Add(  2036, "VC_ZIP_02_0970" );
		m_SoundFileList.Add(  2037, "VC_ZIP_02_0980" );
		m_SoundFileList.Add(  2038, "VC_ZIP_02_0990" );
		m_SoundFileList.Add(  2039, "VC_ZIP_02_1000" );
		m_SoundFileList.Add(  2040, "VC_ZIP_02_1010" );
		m_SoundFileList.Add(  2041, "VC_ZIP_02_1020" );
		m_SoundFileList.Add(  2042, "VC_ZIP_02_0111" );
		m_SoundFileList.Add(  2043, "VC_ZIP_02_0121" );
		m_SoundFileList.Add(  2044, "VC_ZIP_02_0131" );
		m_SoundFileList.Add(  2045, "VC_ZIP_02_0211" );
		m_SoundFileList.Add(  2046, "VC_ZIP_02_0221" );
		m_SoundFileList.Add(  2047, "VC_ZIP_02_0311" );
		m_SoundFileList.Add(  2048, "VC_ZIP_02_0341" );
		m_SoundFileList.Add(  2049, "VC_ZIP_02_0411" );
		m_SoundFileList.Add(  2050, "VC_ZIP_02_0421" );
		m_SoundFileList.Add(  2051, "VC_ZIP_02_0431" );
		m_SoundFileList.Add(  2052, "VC_ZIP_02_0511" );
		m_SoundFileList.Add(  2053, "VC_ZIP_02_0512" );
		m_SoundFileList.Add(  2054, "VC_ZIP_02_0513" );
		m_SoundFileList.Add(  2055, "VC_ZIP_02_0521" );
		m_SoundFileList.Add(  2056, "VC_ZIP_02_0522" );
		m_SoundFileList.Add(  2057, "VC_ZIP_02_0523" );
		m_SoundFileList.Add(  2058, "VC_ZIP_02_0531" );
		m_SoundFileList.Add(  2059, "VC_ZIP_02_0532" );
		m_SoundFileList.Add(  2060, "VC_ZIP_02_0533" );
		m_SoundFileList.Add(  2061, "VC_ZIP_02_0534" );
		m_SoundFileList.Add(  2062, "VC_ZIP_02_0611" );
		m_SoundFileList.Add(  2063, "VC_ZIP_02_0612" );
		m_SoundFileList.Add(  2064, "VC_ZIP_02_0613" );
		m_SoundFileList.Add(  2065, "VC_ZIP_02_0621" );
		m_SoundFileList.Add(  2066, "VC_ZIP_02_0622" );
		m_SoundFileList.Add(  2067, "VC_ZIP_02_0623" );
		m_SoundFileList.Add(  2068, "VC_ZIP_02_0631" );
		m_SoundFileList.Add(  2069, "VC_ZIP_02_0632" );
		m_SoundFileList.Add(  2070, "VC_ZIP_02_0633" );
		m_SoundFileList.Add(  2071, "VC_ZIP_02_0641" );
		m_SoundFileList.Add(  2072, "VC_ZIP_02_0642" );
		m_SoundFileList.Add(  2073, "VC_ZIP_02_0643" );
		m_SoundFileList.Add(  2074, "VC_ZIP_02_0644" );
		m_SoundFileList.Add(  2075, "VC_ZIP_02_0645" );
		m_SoundFileList.Add(  2076, "VC_ZIP_02_0711" );
		m_SoundFileList.Add(  2077, "VC_ZIP_02_0721" );
		m_SoundFileList.Add(  2078, "VC_ZIP_02_0722" );
		m_SoundFileList.Add(  2079, "VC_ZIP_02_0723" );
		m_SoundFileList.Add(  2080, "VC_ZIP_02_0724" );
		m_SoundFileList.Add(  2081, "VC_ZIP_02_0725" );
		m_SoundFileList.Add(  2082, "VC_ZIP_02_0731" );
		m_SoundFileList.Add(  2083, "VC_ZIP_02_0911" );
		m_SoundFileList.Add(  2084, "VC_ZIP_02_0912" );
		m_SoundFileList.Add(  2085, "VC_ZIP_02_0921" );
		m_SoundFileList.Add(  2086, "VC_ZIP_02_0931" );
		m_SoundFileList.Add(  2087, "VC_ZIP_02_0941" );
		m_SoundFileList.Add(  2088, "VC_ZIP_02_1011" );
		m_SoundFileList.Add(  2089, "VC_ZIP_02_1012" );
		m_SoundFileList.Add(  2090, "VC_ZIP_02_1013" );

		// Voice number 03 does get the digit check, but every name in this block has 0 or 1 there,
		// so all of them resolve to group_sys_voice_03 at index 8. The 03 names with a 3 in that
		// position appear later, under key 903001.
		m_SoundFileList.Add(  3001, "VC_ZIP_03_0010" );
		m_SoundFileList.Add(  3002, "VC_ZIP_03_0020" );
		m_SoundFileList.Add(  3003, "VC_ZIP_03_0030" );
		m_SoundFileList.Add(  3004, "VC_ZIP_03_0040" );
		m_SoundFileList.Add(  3005, "VC_ZIP_03_0050" );
		m_SoundFileList.Add(  3006, "VC_ZIP_03_0060" );
		m_SoundFileList.Add(  3007, "VC_ZIP_03_0110" );
		m_SoundFileList.Add(  3008, "VC_ZIP_03_0120" );
		m_SoundFileList.Add(  3009, "VC_ZIP_03_0130" );
		m_SoundFileList.Add(  3010, "VC_ZIP_03_0140" );
		m_SoundFileList.Add(  3011, "VC_ZIP_03_0150" );
		m_SoundFileList.Add(  3012, "VC_ZIP_03_0210" );
		m_SoundFileList.Add(  3013, "VC_ZIP_03_0220" );
		m_SoundFileList.Add(  3014, "VC_ZIP_03_0230" );
		m_SoundFileList.Add(  3015, "VC_ZIP_03_0310" );
		m_SoundFileList.Add(  3016, "VC_ZIP_03_0320" );
		m_SoundFileList.Add(  3017, "VC_ZIP_03_0330" );
		m_SoundFileList.Add(  3018, "VC_ZIP_03_0340" );
		m_SoundFileList.Add(  3019, "VC_ZIP_03_0410" );
		m_SoundFileList.Add(  3020, "VC_ZIP_03_0420" );
		m_SoundFileList.Add(  3021, "VC_ZIP_03_0430" );
		m_SoundFileList.Add(  3022, "VC_ZIP_03_0510" );
		m_SoundFileList.Add(  3023, "VC_ZIP_03_0520" );
		m_SoundFileList.Add(  3024, "VC_ZIP_03_0530" );
		m_SoundFileList.Add(  3025, "VC_ZIP_03_0610" );
		m_SoundFileList.Add(  3026, "VC_ZIP_03_0620" );
		m_SoundFileList.Add(  3027, "VC_ZIP_03_0630" );
		m_SoundFileList.Add(  3028, "VC_ZIP_03_0640" );
		m_SoundFileList.Add(  3029, "VC_ZIP_03_0710" );
		m_SoundFileList.Add(  3030, "VC_ZIP_03_0720" );
		m_SoundFileList.Add(  3031, "VC_ZIP_03_0730" );
		m_SoundFileList.Add(  3032, "VC_ZIP_03_0810" );
		m_SoundFileList.Add(  3033, "VC_ZIP_03_0820" );
		m_SoundFileList.Add(  3034, "VC_ZIP_03_0830" );
		m_SoundFileList.Add(  3035, "VC_ZIP_03_0840" );
		m_SoundFileList.Add(  3036, "VC_ZIP_03_0910" );
		m_SoundFileList.Add(  3037, "VC_ZIP_03_0920" );
		m_SoundFileList.Add(  3038, "VC_ZIP_03_0930" );
		m_SoundFileList.Add(  3039, "VC_ZIP_03_0940" );
		m_SoundFileList.Add(  3040, "VC_ZIP_03_0950" );
		m_SoundFileList.Add(  3041, "VC_ZIP_03_0960" );
		m_SoundFileList.Add(  3042, "VC_ZIP_03_0970" );
		m_SoundFileList.Add(  3043, "VC_ZIP_03_0980" );
		m_SoundFileList.Add(  3044, "VC_ZIP_03_0990" );
		m_SoundFileList.Add(  3045, "VC_ZIP_03_1000" );
		m_SoundFileList.Add(  3046, "VC_ZIP_03_1010" );
		m_SoundFileList.Add(  3047, "VC_ZIP_03_1020" );
		m_SoundFileList.Add(  3048, "VC_ZIP_03_1030" );
		m_SoundFileList.Add(  3049, "VC_ZIP_03_1040" );
		m_SoundFileList.Add(  3050, "VC_ZIP_03_1050" );
		m_SoundFileList.Add(  3051, "VC_ZIP_03_1060" );
		m_SoundFileList.Add(  3052, "VC_ZIP_03_1070" );
		m_SoundFileList.Add(  3053, "VC_ZIP_03_0011" );
		m_SoundFileList.Add(  3054, "VC_ZIP_03_0041" );
		m_SoundFileList.Add(  3055, "VC_ZIP_03_0042" );
		m_SoundFileList.Add(  3056, "VC_ZIP_03_0043" );
		m_SoundFileList.Add(  3057, "VC_ZIP_03_0051" );
		m_SoundFileList.Add(  3058, "VC_ZIP_03_0061" );
		m_SoundFileList.Add(  3059, "VC_ZIP_03_0111" );
		m_SoundFileList.Add(  3060, "VC_ZIP_03_0121" );
		m_SoundFileList.Add(  3061, "VC_ZIP_03_0131" );
		m_SoundFileList.Add(  3062, "VC_ZIP_03_0132" );
		m_SoundFileList.Add(  3063, "VC_ZIP_03_0133" );
		m_SoundFileList.Add(  3064, "VC_ZIP_03_0134" );
		m_SoundFileList.Add(  3065, "VC_ZIP_03_0135" );
		m_SoundFileList.Add(  3066, "VC_ZIP_03_0141" );
		m_SoundFileList.Add(  3067, "VC_ZIP_03_0151" );
		m_SoundFileList.Add(  3068, "VC_ZIP_03_0152" );
		m_SoundFileList.Add(  3069, "VC_ZIP_03_0211" );
		m_SoundFileList.Add(  3070, "VC_ZIP_03_0221" );
		m_SoundFileList.Add(  3071, "VC_ZIP_03_0311" );
		m_SoundFileList.Add(  3072, "VC_ZIP_03_0341" );
		m_SoundFileList.Add(  3073, "VC_ZIP_03_0411" );
		m_SoundFileList.Add(  3074, "VC_ZIP_03_0421" );
		m_SoundFileList.Add(  3075, "VC_ZIP_03_0431" );
		m_SoundFileList.Add(  3076, "VC_ZIP_03_0511" );
		m_SoundFileList.Add(  3077, "VC_ZIP_03_0521" );
		m_SoundFileList.Add(  3078, "VC_ZIP_03_0531" );
		m_SoundFileList.Add(  3079, "VC_ZIP_03_0611" );
		m_SoundFileList.Add(  3080, "VC_ZIP_03_0621" );
		m_SoundFileList.Add(  3081, "VC_ZIP_03_0631" );
		m_SoundFileList.Add(  3082, "VC_ZIP_03_0641" );
		m_SoundFileList.Add(  3083, "VC_ZIP_03_0642" );
		m_SoundFileList.Add(  3084, "VC_ZIP_03_0711" );
		m_SoundFileList.Add(  3085, "VC_ZIP_03_0721" );
		m_SoundFileList.Add(  3086, "VC_ZIP_03_0722" );
		m_SoundFileList.Add(  3087, "VC_ZIP_03_0731" );
		m_SoundFileList.Add(  3088, "VC_ZIP_03_0732" );
		m_SoundFileList.Add(  3089, "VC_ZIP_03_0961" );
		m_SoundFileList.Add(  3090, "VC_ZIP_03_1001" );
		m_SoundFileList.Add(  3091, "VC_ZIP_03_1061" );
		m_SoundFileList.Add(  3092, "VC_ZIP_03_1071" );
		m_SoundFileList.Add(  3093, "VC_ZIP_03_1072" );

		// No block uses voice numbers 04 or 06, and m_GroupName has no entries for them either. 05
		// names take the else branch of GetGroupName, which pads the parsed 5 back to 05, giving
		// group_sys_voice_05 at index 9.
		m_SoundFileList.Add(  5001, "VC_ZIP_05_0010" );
		m_SoundFileList.Add(  5002, "VC_ZIP_05_0020" );
		m_SoundFileList.Add(  5003, "VC_ZIP_05_0030" );
		m_SoundFileList.Add(  5004, "VC_ZIP_05_0040" );
		m_SoundFileList.Add(  5005, "VC_ZIP_05_0050" );
		m_SoundFileList.Add(  5006, "VC_ZIP_05_0060" );
		m_SoundFileList.Add(  5007, "VC_ZIP_05_0110" );
		m_SoundFileList.Add(  5008, "VC_ZIP_05_0120" );
		m_SoundFileList.Add(  5009, "VC_ZIP_05_0130" );
		m_SoundFileList.Add(  5010, "VC_ZIP_05_0140" );
		m_SoundFileList.Add(  5011, "VC_ZIP_05_0150" );
		m_SoundFileList.Add(  5012, "VC_ZIP_05_0160" );
		m_SoundFileList.Add(  5013, "VC_ZIP_05_0210" );
		m_SoundFileList.Add(  5014, "VC_ZIP_05_0220" );
		m_SoundFileList.Add(  5015, "VC_ZIP_05_0230" );
		m_SoundFileList.Add(  5016, "VC_ZIP_05_0240" );
		m_SoundFileList.Add(  5017, "VC_ZIP_05_0310" );
		m_SoundFileList.Add(  5018, "VC_ZIP_05_0320" );
		m_SoundFileList.Add(  5019, "VC_ZIP_05_0330" );
		m_SoundFileList.Add(  5020, "VC_ZIP_05_0340" );
		m_SoundFileList.Add(  5021, "VC_ZIP_05_0350" );
		m_SoundFileList.Add(  5022, "VC_ZIP_05_0410" );
		m_SoundFileList.Add(  5023, "VC_ZIP_05_0420" );
		m_SoundFileList.Add(  5024, "VC_ZIP_05_0430" );
		m_SoundFileList.Add(  5025, "VC_ZIP_05_0440" );
		m_SoundFileList.Add(  5026, "VC_ZIP_05_0510" );
		m_SoundFileList.Add(  5027, "VC_ZIP_05_0520" );
		m_SoundFileList.Add(  5028, "VC_ZIP_05_0530" );
		m_SoundFileList.Add(  5029, "VC_ZIP_05_0540" );
		m_SoundFileList.Add(  5030, "VC_ZIP_05_0610" );
		m_SoundFileList.Add(  5031, "VC_ZIP_05_0620" );
		m_SoundFileList.Add(  5032, "VC_ZIP_05_0630" );
		m_SoundFileList.Add(  5033, "VC_ZIP_05_0640" );
		m_SoundFileList.Add(  5034, "VC_ZIP_05_0650" );
		m_SoundFileList.Add(  5035, "VC_ZIP_05_0710" );
		m_SoundFileList.Add(  5036, "VC_ZIP_05_0720" );
		m_SoundFileList.Add(  5037, "VC_ZIP_05_0730" );
		m_SoundFileList.Add(  5038, "VC_ZIP_05_0740" );
		m_SoundFileList.Add(  5039, "VC_ZIP_05_0810" );
		m_SoundFileList.Add(  5040, "VC_ZIP_05_0820" );
		m_SoundFileList.Add(  5041, "VC_ZIP_05_0830" );
		m_SoundFileList.Add(  5042, "VC_ZIP_05_0840" );
		m_SoundFileList.Add(  5043, "VC_ZIP_05_0850" );
		m_SoundFileList.Add(  5044, "VC_ZIP_05_0910" );
		m_SoundFileList.Add(  5045, "VC_ZIP_05_0920" );
		m_SoundFileList.Add(  5046, "VC_ZIP_05_0930" );
		m_SoundFileList.Add(  5047, "VC_ZIP_05_0940" );
		m_SoundFileList.Add(  5048, "VC_ZIP_05_0950" );
		m_SoundFileList.Add(  5049, "VC_ZIP_05_0960" );
		m_SoundFileList.Add(  5050, "VC_ZIP_05_0970" );
		m_SoundFileList.Add(  5051, "VC_ZIP_05_0980" );
		m_SoundFileList.Add(  5052, "VC_ZIP_05_0990" );
		m_SoundFileList.Add(  5053, "VC_ZIP_05_1000" );
		m_SoundFileList.Add(  5054, "VC_ZIP_05_1010" );
		m_SoundFileList.Add(  5055, "VC_ZIP_05_1020" );
		m_SoundFileList.Add(  5056, "VC_ZIP_05_1030" );
		m_SoundFileList.Add(  5057, "VC_ZIP_05_1040" );
		m_SoundFileList.Add(  5058, "VC_ZIP_05_1050" );
		m_SoundFileList.Add(  5059, "VC_ZIP_05_1060" );
		m_SoundFileList.Add(  5060, "VC_ZIP_05_0011" );
		m_SoundFileList.Add(  5061, "VC_ZIP_05_0012" );
		m_SoundFileList.Add(  5062, "VC_ZIP_05_0013" );
		m_SoundFileList.Add(  5063, "VC_ZIP_05_0014" );
		m_SoundFileList.Add(  5064, "VC_ZIP_05_0015" );
		m_SoundFileList.Add(  5065, "VC_ZIP_05_0016" );
		m_SoundFileList.Add(  5066, "VC_ZIP_05_0061" );
		m_SoundFileList.Add(  5067, "VC_ZIP_05_0062" );
		m_SoundFileList.Add(  5068, "VC_ZIP_05_0063" );
		m_SoundFileList.Add(  5069, "VC_ZIP_05_0064" );
		m_SoundFileList.Add(  5070, "VC_ZIP_05_0065" );
		m_SoundFileList.Add(  5071, "VC_ZIP_05_0066" );
		m_SoundFileList.Add(  5072, "VC_ZIP_05_0067" );
		m_SoundFileList.Add(  5073, "VC_ZIP_05_0111" );
		m_SoundFileList.Add(  5074, "VC_ZIP_05_0121" );
		m_SoundFileList.Add(  5075, "VC_ZIP_05_0122" );
		m_SoundFileList.Add(  5076, "VC_ZIP_05_0123" );
		m_SoundFileList.Add(  5077, "VC_ZIP_05_0124" );
		m_SoundFileList.Add(  5078, "VC_ZIP_05_0131" );
		m_SoundFileList.Add(  5079, "VC_ZIP_05_0141" );
		m_SoundFileList.Add(  5080, "VC_ZIP_05_0142" );
		m_SoundFileList.Add(  5081, "VC_ZIP_05_0151" );
		m_SoundFileList.Add(  5082, "VC_ZIP_05_0152" );
		m_SoundFileList.Add(  5083, "VC_ZIP_05_0153" );
		m_SoundFileList.Add(  5084, "VC_ZIP_05_0161" );
		m_SoundFileList.Add(  5085, "VC_ZIP_05_0211" );
		m_SoundFileList.Add(  5086, "VC_ZIP_05_0212" );
		m_SoundFileList.Add(  5087, "VC_ZIP_05_0213" );
		m_SoundFileList.Add(  5088, "VC_ZIP_05_0221" );
		m_SoundFileList.Add(  5089, "VC_ZIP_05_0231" );
		m_SoundFileList.Add(  5090, "VC_ZIP_05_0311" );
		m_SoundFileList.Add(  5091, "VC_ZIP_05_0321" );
		m_SoundFileList.Add(  5092, "VC_ZIP_05_0341" );
		m_SoundFileList.Add(  5093, "VC_ZIP_05_0342" );
		m_SoundFileList.Add(  5094, "VC_ZIP_05_0343" );
		m_SoundFileList.Add(  5095, "VC_ZIP_05_0411" );
		m_SoundFileList.Add(  5096, "VC_ZIP_05_0421" );
		m_SoundFileList.Add(  5097, "VC_ZIP_05_0422" );
		m_SoundFileList.Add(  5098, "VC_ZIP_05_0423" );
		m_SoundFileList.Add(  5099, "VC_ZIP_05_0424" );
		m_SoundFileList.Add(  5100, "VC_ZIP_05_0431" );
		m_SoundFileList.Add(  5101, "VC_ZIP_05_0432" );
		m_SoundFileList.Add(  5102, "VC_ZIP_05_0511" );
		m_SoundFileList.Add(  5103, "VC_ZIP_05_0512" );
		m_SoundFileList.Add(  5104, "VC_ZIP_05_0513" );
		m_SoundFileList.Add(  5105, "VC_ZIP_05_0521" );
		m_SoundFileList.Add(  5106, "VC_ZIP_05_0522" );
		m_SoundFileList.Add(  5107, "VC_ZIP_05_0523" );
		m_SoundFileList.Add(  5108, "VC_ZIP_05_0524" );
		m_SoundFileList.Add(  5109, "VC_ZIP_05_0531" );
		m_SoundFileList.Add(  5110, "VC_ZIP_05_0532" );
		m_SoundFileList.Add(  5111, "VC_ZIP_05_0533" );
		m_SoundFileList.Add(  5112, "VC_ZIP_05_0534" );
		m_SoundFileList.Add(  5113, "VC_ZIP_05_0535" );
		m_SoundFileList.Add(  5114, "VC_ZIP_05_0536" );
		m_SoundFileList.Add(  5115, "VC_ZIP_05_0537" );
		m_SoundFileList.Add(  5116, "VC_ZIP_05_0538" );
		m_SoundFileList.Add(  5117, "VC_ZIP_05_0541" );
		m_SoundFileList.Add(  5118, "VC_ZIP_05_0611" );
		m_SoundFileList.Add(  5119, "VC_ZIP_05_0621" );
		m_SoundFileList.Add(  5120, "VC_ZIP_05_0622" );
		m_SoundFileList.Add(  5121, "VC_ZIP_05_0623" );
		m_SoundFileList.Add(  5122, "VC_ZIP_05_0631" );
		m_SoundFileList.Add(  5123, "VC_ZIP_05_0632" );
		m_SoundFileList.Add(  5124, "VC_ZIP_05_0641" );
		m_SoundFileList.Add(  5125, "VC_ZIP_05_0642" );
		m_SoundFileList.Add(  5126, "VC_ZIP_05_0643" );
		m_SoundFileList.Add(  5127, "VC_ZIP_05_0711" );
		m_SoundFileList.Add(  5128, "VC_ZIP_05_0721" );
		m_SoundFileList.Add(  5129, "VC_ZIP_05_0722" );
		m_SoundFileList.Add(  5130, "VC_ZIP_05_0731" );
		m_SoundFileList.Add(  5131, "VC_ZIP_05_0732" );
		m_SoundFileList.Add(  5132, "VC_ZIP_05_0841" );
		m_SoundFileList.Add(  5133, "VC_ZIP_05_0842" );
		m_SoundFileList.Add(  5134, "VC_ZIP_05_0941" );
		m_SoundFileList.Add(  5135, "VC_ZIP_05_0951" );
		m_SoundFileList.Add(  5136, "VC_ZIP_05_0961" );
		m_SoundFileList.Add(  5137, "VC_ZIP_05_0981" );
		m_SoundFileList.Add(  5138, "VC_ZIP_05_1001" );
		m_SoundFileList.Add(  5139, "VC_ZIP_05_1002" );

		// Voice number 07: GetGroupName parses the two characters after VC_ZIP_ as 7 and formats
		// them back as 07, giving group_sys_voice_07 at index 10.
		m_SoundFileList.Add(  7001, "VC_ZIP_07_0110" );
		m_SoundFileList.Add(  7002, "VC_ZIP_07_0120" );
		m_SoundFileList.Add(  7003, "VC_ZIP_07_0130" );
		m_SoundFileList.Add(  7004, "VC_ZIP_07_0140" );
		m_SoundFileList.Add(  7005, "VC_ZIP_07_0150" );
		m_SoundFileList.Add(  7006, "VC_ZIP_07_0210" );
		m_SoundFileList.Add(  7007, "VC_ZIP_07_0220" );
		m_SoundFileList.Add(  7008, "VC_ZIP_07_0230" );
		m_SoundFileList.Add(  7009, "VC_ZIP_07_0310" );
		m_SoundFileList.Add(  7010, "VC_ZIP_07_0320" );
		m_SoundFileList.Add(  7011, "VC_ZIP_07_0330" );
		m_SoundFileList.Add(  7012, "VC_ZIP_07_0340" );
		m_SoundFileList.Add(  7013, "VC_ZIP_07_0410" );
		m_SoundFileList.Add(  7014, "VC_ZIP_07_0420" );
		m_SoundFileList.Add(  7015, "VC_ZIP_07_0430" );
		m_SoundFileList.Add(  7016, "VC_ZIP_07_0510" );
		m_SoundFileList.Add(  7017, "VC_ZIP_07_0520" );
		m_SoundFileList.Add(  7018, "VC_ZIP_07_0530" );
		m_SoundFileList.Add(  7019, "VC_ZIP_07_0610" );
		m_SoundFileList.Add(  7020, "VC_ZIP_07_0620" );
		m_SoundFileList.Add(  7021, "VC_ZIP_07_0630" );
		m_SoundFileList.Add(  7022, "VC_ZIP_07_0640" );
		m_SoundFileList.Add(  7023, "VC_ZIP_07_0710" );
		m_SoundFileList.Add(  7024, "VC_ZIP_07_0720" );
		m_SoundFileList.Add(  7025, "VC_ZIP_07_0730" );
		m_SoundFileList.Add(  7026, "VC_ZIP_07_0810" );
		m_SoundFileList.Add(  7027, "VC_ZIP_07_0820" );
		m_SoundFileList.Add(  7028, "VC_ZIP_07_0830" );
		m_SoundFileList.Add(  7029, "VC_ZIP_07_0840" );
		m_SoundFileList.Add(  7030, "VC_ZIP_07_0910" );
		m_SoundFileList.Add(  7031, "VC_ZIP_07_0920" );
		m_SoundFileList.Add(  7032, "VC_ZIP_07_0930" );
		m_SoundFileList.Add(  7033, "VC_ZIP_07_0940" );
		m_SoundFileList.Add(  7034, "VC_ZIP_07_0950" );
		m_SoundFileList.Add(  7035, "VC_ZIP_07_0960" );
		m_SoundFileList.Add(  7036, "VC_ZIP_07_0111" );
		m_SoundFileList.Add(  7037, "VC_ZIP_07_0121" );
		m_SoundFileList.Add(  7038, "VC_ZIP_07_0131" );
		m_SoundFileList.Add(  7039, "VC_ZIP_07_0141" );
		m_SoundFileList.Add(  7040, "VC_ZIP_07_0151" );
		m_SoundFileList.Add(  7041, "VC_ZIP_07_0152" );
		m_SoundFileList.Add(  7042, "VC_ZIP_07_0153" );
		m_SoundFileList.Add(  7043, "VC_ZIP_07_0154" );
		m_SoundFileList.Add(  7044, "VC_ZIP_07_0211" );
		m_SoundFileList.Add(  7045, "VC_ZIP_07_0221" );
		m_SoundFileList.Add(  7046, "VC_ZIP_07_0231" );
		m_SoundFileList.Add(  7047, "VC_ZIP_07_0311" );
		m_SoundFileList.Add(  7048, "VC_ZIP_07_0341" );
		m_SoundFileList.Add(  7049, "VC_ZIP_07_0342" );
		m_SoundFileList.Add(  7050, "VC_ZIP_07_0411" );
		m_SoundFileList.Add(  7051, "VC_ZIP_07_0421" );
		m_SoundFileList.Add(  7052, "VC_ZIP_07_0431" );
		m_SoundFileList.Add(  7053, "VC_ZIP_07_0511" );
		m_SoundFileList.Add(  7054, "VC_ZIP_07_0521" );
		m_SoundFileList.Add(  7055, "VC_ZIP_07_0531" );
		m_SoundFileList.Add(  7056, "VC_ZIP_07_0532" );
		m_SoundFileList.Add(  7057, "VC_ZIP_07_0533" );
		m_SoundFileList.Add(  7058, "VC_ZIP_07_0534" );
		m_SoundFileList.Add(  7059, "VC_ZIP_07_0611" );
		m_SoundFileList.Add(  7060, "VC_ZIP_07_0621" );
		m_SoundFileList.Add(  7061, "VC_ZIP_07_0711" );
		m_SoundFileList.Add(  7062, "VC_ZIP_07_0721" );
		m_SoundFileList.Add(  7063, "VC_ZIP_07_0722" );
		m_SoundFileList.Add(  7064, "VC_ZIP_07_0731" );
		m_SoundFileList.Add(  7065, "VC_ZIP_07_0732" );
		m_SoundFileList.Add(  7066, "VC_ZIP_07_0733" );
		m_SoundFileList.Add(  7067, "VC_ZIP_07_0961" );

		// Keys 8001 to 8099. A block's running count can reach 999 before its keys would meet the
		// next voice number's range, since the 9000 key itself is not used. These names resolve to
		// group_sys_voice_08 at index 11.
		m_SoundFileList.Add(  8001, "VC_ZIP_08_0010" );
		m_SoundFileList.Add(  8002, "VC_ZIP_08_0020" );
		m_SoundFileList.Add(  8003, "VC_ZIP_08_0030" );
		m_SoundFileList.Add(  8004, "VC_ZIP_08_0040" );
		m_SoundFileList.Add(  8005, "VC_ZIP_08_0050" );
		m_SoundFileList.Add(  8006, "VC_ZIP_08_0060" );
		m_SoundFileList.Add(  8007, "VC_ZIP_08_0110" );
		m_SoundFileList.Add(  8008, "VC_ZIP_08_0120" );
		m_SoundFileList.Add(  8009, "VC_ZIP_08_0130" );
		m_SoundFileList.Add(  8010, "VC_ZIP_08_0140" );
		m_SoundFileList.Add(  8011, "VC_ZIP_08_0150" );
		m_SoundFileList.Add(  8012, "VC_ZIP_08_0210" );
		m_SoundFileList.Add(  8013, "VC_ZIP_08_0220" );
		m_SoundFileList.Add(  8014, "VC_ZIP_08_0230" );
		m_SoundFileList.Add(  8015, "VC_ZIP_08_0310" );
		m_SoundFileList.Add(  8016, "VC_ZIP_08_0320" );
		m_SoundFileList.Add(  8017, "VC_ZIP_08_0330" );
		m_SoundFileList.Add(  8018, "VC_ZIP_08_0340" );
		m_SoundFileList.Add(  8019, "VC_ZIP_08_0410" );
		m_SoundFileList.Add(  8020, "VC_ZIP_08_0420" );
		m_SoundFileList.Add(  8021, "VC_ZIP_08_0430" );
		m_SoundFileList.Add(  8022, "VC_ZIP_08_0510" );
		m_SoundFileList.Add(  8023, "VC_ZIP_08_0520" );
		m_SoundFileList.Add(  8024, "VC_ZIP_08_0530" );
		m_SoundFileList.Add(  8025, "VC_ZIP_08_0610" );
		m_SoundFileList.Add(  8026, "VC_ZIP_08_0620" );
		m_SoundFileList.Add(  8027, "VC_ZIP_08_0630" );
		m_SoundFileList.Add(  8028, "VC_ZIP_08_0640" );
		m_SoundFileList.Add(  8029, "VC_ZIP_08_0710" );
		m_SoundFileList.Add(  8030, "VC_ZIP_08_0720" );
		m_SoundFileList.Add(  8031, "VC_ZIP_08_0730" );
		m_SoundFileList.Add(  8032, "VC_ZIP_08_0810" );
		m_SoundFileList.Add(  8033, "VC_ZIP_08_0820" );
		m_SoundFileList.Add(  8034, "VC_ZIP_08_0830" );
		m_SoundFileList.Add(  8035, "VC_ZIP_08_0840" );
		m_SoundFileList.Add(  8036, "VC_ZIP_08_0910" );
		m_SoundFileList.Add(  8037, "VC_ZIP_08_0920" );
		m_SoundFileList.Add(  8038, "VC_ZIP_08_0930" );
		m_SoundFileList.Add(  8039, "VC_ZIP_08_0940" );
		m_SoundFileList.Add(  8040, "VC_ZIP_08_0950" );
		m_SoundFileList.Add(  8041, "VC_ZIP_08_0960" );
		m_SoundFileList.Add(  8042, "VC_ZIP_08_0970" );
		m_SoundFileList.Add(  8043, "VC_ZIP_08_0980" );
		m_SoundFileList.Add(  8044, "VC_ZIP_08_0990" );
		m_SoundFileList.Add(  8045, "VC_ZIP_08_1000" );
		m_SoundFileList.Add(  8046, "VC_ZIP_08_1010" );
		m_SoundFileList.Add(  8047, "VC_ZIP_08_1020" );
		m_SoundFileList.Add(  8048, "VC_ZIP_08_1030" );
		m_SoundFileList.Add(  8049, "VC_ZIP_08_1040" );
		m_SoundFileList.Add(  8050, "VC_ZIP_08_1050" );
		m_SoundFileList.Add(  8051, "VC_ZIP_08_1060" );
		m_SoundFileList.Add(  8052, "VC_ZIP_08_1070" );
		m_SoundFileList.Add(  8053, "VC_ZIP_08_1080" );
		m_SoundFileList.Add(  8054, "VC_ZIP_08_1090" );
		m_SoundFileList.Add(  8055, "VC_ZIP_08_0011" );
		m_SoundFileList.Add(  8056, "VC_ZIP_08_0012" );
		m_SoundFileList.Add(  8057, "VC_ZIP_08_0013" );
		m_SoundFileList.Add(  8058, "VC_ZIP_08_0041" );
		m_SoundFileList.Add(  8059, "VC_ZIP_08_0042" );
		m_SoundFileList.Add(  8060, "VC_ZIP_08_0111" );
		m_SoundFileList.Add(  8061, "VC_ZIP_08_0121" );
		m_SoundFileList.Add(  8062, "VC_ZIP_08_0131" );
		m_SoundFileList.Add(  8063, "VC_ZIP_08_0141" );
		m_SoundFileList.Add(  8064, "VC_ZIP_08_0151" );
		m_SoundFileList.Add(  8065, "VC_ZIP_08_0152" );
		m_SoundFileList.Add(  8066, "VC_ZIP_08_0153" );
		m_SoundFileList.Add(  8067, "VC_ZIP_08_0211" );
		m_SoundFileList.Add(  8068, "VC_ZIP_08_0221" );
		m_SoundFileList.Add(  8069, "VC_ZIP_08_0231" );
		m_SoundFileList.Add(  8070, "VC_ZIP_08_0311" );
		m_SoundFileList.Add(  8071, "VC_ZIP_08_0341" );
		m_SoundFileList.Add(  8072, "VC_ZIP_08_0342" );
		m_SoundFileList.Add(  8073, "VC_ZIP_08_0411" );
		m_SoundFileList.Add(  8074, "VC_ZIP_08_0421" );
		m_SoundFileList.Add(  8075, "VC_ZIP_08_0431" );
		m_SoundFileList.Add(  8076, "VC_ZIP_08_0511" );
		m_SoundFileList.Add(  8077, "VC_ZIP_08_0521" );
		m_SoundFileList.Add(  8078, "VC_ZIP_08_0531" );
		m_SoundFileList.Add(  8079, "VC_ZIP_08_0532" );
		m_SoundFileList.Add(  8080, "VC_ZIP_08_0611" );
		m_SoundFileList.Add(  8081, "VC_ZIP_08_0621" );
		m_SoundFileList.Add(  8082, "VC_ZIP_08_0641" );
		m_SoundFileList.Add(  8083, "VC_ZIP_08_0642" );
		m_SoundFileList.Add(  8084, "VC_ZIP_08_0643" );
		m_SoundFileList.Add(  8085, "VC_ZIP_08_0711" );
		m_SoundFileList.Add(  8086, "VC_ZIP_08_0712" );
		m_SoundFileList.Add(  8087, "VC_ZIP_08_0721" );
		m_SoundFileList.Add(  8088, "VC_ZIP_08_0722" );
		m_SoundFileList.Add(  8089, "VC_ZIP_08_0731" );
		m_SoundFileList.Add(  8090, "VC_ZIP_08_0732" );
		m_SoundFileList.Add(  8091, "VC_ZIP_08_0821" );
		m_SoundFileList.Add(  8092, "VC_ZIP_08_0841" );
		m_SoundFileList.Add(  8093, "VC_ZIP_08_0921" );
		m_SoundFileList.Add(  8094, "VC_ZIP_08_0931" );
		m_SoundFileList.Add(  8095, "VC_ZIP_08_0951" );
		m_SoundFileList.Add(  8096, "VC_ZIP_08_0961" );
		m_SoundFileList.Add(  8097, "VC_ZIP_08_1041" );
		m_SoundFileList.Add(  8098, "VC_ZIP_08_1081" );
		m_SoundFileList.Add(  8099, "VC_ZIP_08_1091" );

		// Number 09 takes the else branch regardless of the fourth digit, so even a 2 or 3 in that
		// position would still send the name to group_sys_voice_09 at index 12.
		m_SoundFileList.Add(  9001, "VC_ZIP_09_0110" );
		m_SoundFileList.Add(  9002, "VC_ZIP_09_0120" );
		m_SoundFileList.Add(  9003, "VC_ZIP_09_0130" );
		m_SoundFileList.Add(  9004, "VC_ZIP_09_0140" );
		m_SoundFileList.Add(  9005, "VC_ZIP_09_0150" );
		m_SoundFileList.Add(  9006, "VC_ZIP_09_0210" );
		m_SoundFileList.Add(  9007, "VC_ZIP_09_0220" );
		m_SoundFileList.Add(  9008, "VC_ZIP_09_0230" );
		m_SoundFileList.Add(  9009, "VC_ZIP_09_0310" );
		m_SoundFileList.Add(  9010, "VC_ZIP_09_0320" );
		m_SoundFileList.Add(  9011, "VC_ZIP_09_0330" );
		m_SoundFileList.Add(  9012, "VC_ZIP_09_0340" );
		m_SoundFileList.Add(  9013, "VC_ZIP_09_0410" );
		m_SoundFileList.Add(  9014, "VC_ZIP_09_0420" );
		m_SoundFileList.Add(  9015, "VC_ZIP_09_0430" );
		m_SoundFileList.Add(  9016, "VC_ZIP_09_0510" );
		m_SoundFileList.Add(  9017, "VC_ZIP_09_0520" );
		m_SoundFileList.Add(  9018, "VC_ZIP_09_0530" );
		m_SoundFileList.Add(  9019, "VC_ZIP_09_0610" );
		m_SoundFileList.Add(  9020, "VC_ZIP_09_0620" );
		m_SoundFileList.Add(  9021, "VC_ZIP_09_0630" );
		m_SoundFileList.Add(  9022, "VC_ZIP_09_0640" );
		m_SoundFileList.Add(  9023, "VC_ZIP_09_0710" );
		m_SoundFileList.Add(  9024, "VC_ZIP_09_0720" );
		m_SoundFileList.Add(  9025, "VC_ZIP_09_0730" );
		m_SoundFileList.Add(  9026, "VC_ZIP_09_0810" );
		m_SoundFileList.Add(  9027, "VC_ZIP_09_0820" );
		m_SoundFileList.Add(  9028, "VC_ZIP_09_0830" );
		m_SoundFileList.Add(  9029, "VC_ZIP_09_0840" );
		m_SoundFileList.Add(  9030, "VC_ZIP_09_0910" );
		m_SoundFileList.Add(  9031, "VC_ZIP_09_0920" );
		m_SoundFileList.Add(  9032, "VC_ZIP_09_0930" );
		m_SoundFileList.Add(  9033, "VC_ZIP_09_0940" );
		m_SoundFileList.Add(  9034, "VC_ZIP_09_0950" );
		m_SoundFileList.Add(  9035, "VC_ZIP_09_0960" );
		m_SoundFileList.Add(  9036, "VC_ZIP_09_0111" );
		m_SoundFileList.Add(  9037, "VC_ZIP_09_0121" );
		m_SoundFileList.Add(  9038, "VC_ZIP_09_0131" );
		m_SoundFileList.Add(  9039, "VC_ZIP_09_0141" );
		m_SoundFileList.Add(  9040, "VC_ZIP_09_0151" );
		m_SoundFileList.Add(  9041, "VC_ZIP_09_0211" );
		m_SoundFileList.Add(  9042, "VC_ZIP_09_0212" );
		m_SoundFileList.Add(  9043, "VC_ZIP_09_0221" );
		m_SoundFileList.Add(  9044, "VC_ZIP_09_0222" );
		m_SoundFileList.Add(  9045, "VC_ZIP_09_0231" );
		m_SoundFileList.Add(  9046, "VC_ZIP_09_0232" );
		m_SoundFileList.Add(  9047, "VC_ZIP_09_0311" );
		m_SoundFileList.Add(  9048, "VC_ZIP_09_0341" );
		m_SoundFileList.Add(  9049, "VC_ZIP_09_0342" );
		m_SoundFileList.Add(  9050, "VC_ZIP_09_0343" );
		m_SoundFileList.Add(  9051, "VC_ZIP_09_0344" );
		m_SoundFileList.Add(  9052, "VC_ZIP_09_0411" );
		m_SoundFileList.Add(  9053, "VC_ZIP_09_0412" );
		m_SoundFileList.Add(  9054, "VC_ZIP_09_0421" );
		m_SoundFileList.Add(  9055, "VC_ZIP_09_0431" );
		m_SoundFileList.Add(  9056, "VC_ZIP_09_0511" );
		m_SoundFileList.Add(  9057, "VC_ZIP_09_0521" );
		m_SoundFileList.Add(  9058, "VC_ZIP_09_0522" );
		m_SoundFileList.Add(  9059, "VC_ZIP_09_0531" );
		m_SoundFileList.Add(  9060, "VC_ZIP_09_0532" );
		m_SoundFileList.Add(  9061, "VC_ZIP_09_0533" );
		m_SoundFileList.Add(  9062, "VC_ZIP_09_0534" );
		m_SoundFileList.Add(  9063, "VC_ZIP_09_0611" );
		m_SoundFileList.Add(  9064, "VC_ZIP_09_0621" );
		m_SoundFileList.Add(  9065, "VC_ZIP_09_0641" );
		m_SoundFileList.Add(  9066, "VC_ZIP_09_0642" );
		m_SoundFileList.Add(  9067, "VC_ZIP_09_0711" );
		m_SoundFileList.Add(  9068, "VC_ZIP_09_0712" );
		m_SoundFileList.Add(  9069, "VC_ZIP_09_0713" );
		m_SoundFileList.Add(  9070, "VC_ZIP_09_0721" );
		m_SoundFileList.Add(  9071, "VC_ZIP_09_0722" );
		m_SoundFileList.Add(  9072, "VC_ZIP_09_0731" );
		m_SoundFileList.Add(  9073, "VC_ZIP_09_0732" );
		m_SoundFileList.Add(  9074, "VC_ZIP_09_0733" );
		m_SoundFileList.Add(  9075, "VC_ZIP_09_0734" );
		m_SoundFileList.Add(  9076, "VC_ZIP_09_0821" );
		m_SoundFileList.Add(  9077, "VC_ZIP_09_0841" );
		m_SoundFileList.Add(  9078, "VC_ZIP_09_0931" );
		m_SoundFileList.Add(  9079, "VC_ZIP_09_0941" );

		// From 10 on, the voice number fills both digits, and ToString("00") leaves it unchanged.
		// These names resolve to group_sys_voice_10 at index 13.
		m_SoundFileList.Add( 10001, "VC_ZIP_10_0110" );
		m_SoundFileList.Add( 10002, "VC_ZIP_10_0120" );
		m_SoundFileList.Add( 10003, "VC_ZIP_10_0130" );
		m_SoundFileList.Add( 10004, "VC_ZIP_10_0140" );
		m_SoundFileList.Add( 10005, "VC_ZIP_10_0150" );
		m_SoundFileList.Add( 10006, "VC_ZIP_10_0210" );
		m_SoundFileList.Add( 10007, "VC_ZIP_10_0220" );
		m_SoundFileList.Add( 10008, "VC_ZIP_10_0230" );
		m_SoundFileList.Add( 10009, "VC_ZIP_10_0310" );
		m_SoundFileList.Add( 10010, "VC_ZIP_10_0320" );
		m_SoundFileList.Add( 10011, "VC_ZIP_10_0330" );
		m_SoundFileList.Add( 10012, "VC_ZIP_10_0340" );
		m_SoundFileList.Add( 10013, "VC_ZIP_10_0410" );
		m_SoundFileList.Add( 10014, "VC_ZIP_10_0420" );
		m_SoundFileList.Add( 10015, "VC_ZIP_10_0430" );
		m_SoundFileList.Add( 10016, "VC_ZIP_10_0510" );
		m_SoundFileList.Add( 10017, "VC_ZIP_10_0520" );
		m_SoundFileList.Add( 10018, "VC_ZIP_10_0530" );
		m_SoundFileList.Add( 10019, "VC_ZIP_10_0610" );
		m_SoundFileList.Add( 10020, "VC_ZIP_10_0620" );
		m_SoundFileList.Add( 10021, "VC_ZIP_10_0630" );
		m_SoundFileList.Add( 10022, "VC_ZIP_10_0640" );
		m_SoundFileList.Add( 10023, "VC_ZIP_10_0710" );
		m_SoundFileList.Add( 10024, "VC_ZIP_10_0720" );
		m_SoundFileList.Add( 10025, "VC_ZIP_10_0730" );
		m_SoundFileList.Add( 10026, "VC_ZIP_10_0810" );
		m_SoundFileList.Add( 10027, "VC_ZIP_10_0820" );
		m_SoundFileList.Add( 10028, "VC_ZIP_10_0830" );
		m_SoundFileList.Add( 10029, "VC_ZIP_10_0840" );
		m_SoundFileList.Add( 10030, "VC_ZIP_10_0910" );
		m_SoundFileList.Add( 10031, "VC_ZIP_10_0111" );
		m_SoundFileList.Add( 10032, "VC_ZIP_10_0121" );
		m_SoundFileList.Add( 10033, "VC_ZIP_10_0131" );
		m_SoundFileList.Add( 10034, "VC_ZIP_10_0141" );
		m_SoundFileList.Add( 10035, "VC_ZIP_10_0151" );
		m_SoundFileList.Add( 10036, "VC_ZIP_10_0211" );
		m_SoundFileList.Add( 10037, "VC_ZIP_10_0221" );
		m_SoundFileList.Add( 10038, "VC_ZIP_10_0231" );
		m_SoundFileList.Add( 10039, "VC_ZIP_10_0311" );
		m_SoundFileList.Add( 10040, "VC_ZIP_10_0331" );
		m_SoundFileList.Add( 10041, "VC_ZIP_10_0341" );
		m_SoundFileList.Add( 10042, "VC_ZIP_10_0342" );
		m_SoundFileList.Add( 10043, "VC_ZIP_10_0411" );
		m_SoundFileList.Add( 10044, "VC_ZIP_10_0421" );
		m_SoundFileList.Add( 10045, "VC_ZIP_10_0431" );
		m_SoundFileList.Add( 10046, "VC_ZIP_10_0432" );
		m_SoundFileList.Add( 10047, "VC_ZIP_10_0511" );
		m_SoundFileList.Add( 10048, "VC_ZIP_10_0521" );
		m_SoundFileList.Add( 10049, "VC_ZIP_10_0531" );
		m_SoundFileList.Add( 10050, "VC_ZIP_10_0532" );
		m_SoundFileList.Add( 10051, "VC_ZIP_10_0533" );
		m_SoundFileList.Add( 10052, "VC_ZIP_10_0611" );
		m_SoundFileList.Add( 10053, "VC_ZIP_10_0621" );
		m_SoundFileList.Add( 10054, "VC_ZIP_10_0631" );
		m_SoundFileList.Add( 10055, "VC_ZIP_10_0632" );
		m_SoundFileList.Add( 10056, "VC_ZIP_10_0641" );
		m_SoundFileList.Add( 10057, "VC_ZIP_10_0711" );
		m_SoundFileList.Add( 10058, "VC_ZIP_10_0721" );
		m_SoundFileList.Add( 10059, "VC_ZIP_10_0731" );
		m_SoundFileList.Add( 10060, "VC_ZIP_10_0911" );

		// Voice number 11 names resolve to group_sys_voice_11, index 14 of m_GroupName, through
		// the else branch.
		m_SoundFileList.Add( 11001, "VC_ZIP_11_0110" );
		m_SoundFileList.Add( 11002, "VC_ZIP_11_0120" );
		m_SoundFileList.Add( 11003, "VC_ZIP_11_0130" );
		m_SoundFileList.Add( 11004, "VC_ZIP_11_0140" );
		m_SoundFileList.Add( 11005, "VC_ZIP_11_0150" );
		m_SoundFileList.Add( 11006, "VC_ZIP_11_0210" );
		m_SoundFileList.Add( 11007, "VC_ZIP_11_0220" );
		m_SoundFileList.Add( 11008, "VC_ZIP_11_0230" );
		m_SoundFileList.Add( 11009, "VC_ZIP_11_0310" );
		m_SoundFileList.Add( 11010, "VC_ZIP_11_0320" );
		m_SoundFileList.Add( 11011, "VC_ZIP_11_0330" );
		m_SoundFileList.Add( 11012, "VC_ZIP_11_0340" );
		m_SoundFileList.Add( 11013, "VC_ZIP_11_0410" );
		m_SoundFileList.Add( 11014, "VC_ZIP_11_0420" );
		m_SoundFileList.Add( 11015, "VC_ZIP_11_0430" );
		m_SoundFileList.Add( 11016, "VC_ZIP_11_0510" );
		m_SoundFileList.Add( 11017, "VC_ZIP_11_0520" );
		m_SoundFileList.Add( 11018, "VC_ZIP_11_0530" );
		m_SoundFileList.Add( 11019, "VC_ZIP_11_0610" );
		m_SoundFileList.Add( 11020, "VC_ZIP_11_0620" );
		m_SoundFileList.Add( 11021, "VC_ZIP_11_0630" );
		m_SoundFileList.Add( 11022, "VC_ZIP_11_0640" );
		m_SoundFileList.Add( 11023, "VC_ZIP_11_0710" );
		m_SoundFileList.Add( 11024, "VC_ZIP_11_0720" );
		m_SoundFileList.Add( 11025, "VC_ZIP_11_0730" );
		m_SoundFileList.Add( 11026, "VC_ZIP_11_0810" );
		m_SoundFileList.Add( 11027, "VC_ZIP_11_0820" );
		m_SoundFileList.Add( 11028, "VC_ZIP_11_0830" );
		m_SoundFileList.Add( 11029, "VC_ZIP_11_0840" );
		m_SoundFileList.Add( 11030, "VC_ZIP_11_0910" );
		m_SoundFileList.Add( 11031, "VC_ZIP_11_0920" );
		m_SoundFileList.Add( 11032, "VC_ZIP_11_0930" );
		m_SoundFileList.Add( 11033, "VC_ZIP_11_0940" );
		m_SoundFileList.Add( 11034, "VC_ZIP_11_0950" );
		m_SoundFileList.Add( 11035, "VC_ZIP_11_0960" );
		m_SoundFileList.Add( 11036, "VC_ZIP_11_0970" );
		m_SoundFileList.Add( 11037, "VC_ZIP_11_0980" );
		m_SoundFileList.Add( 11038, "VC_ZIP_11_0990" );
		m_SoundFileList.Add( 11039, "VC_ZIP_11_0111" );
		m_SoundFileList.Add( 11040, "VC_ZIP_11_0121" );
		m_SoundFileList.Add( 11041, "VC_ZIP_11_0131" );
		m_SoundFileList.Add( 11042, "VC_ZIP_11_0132" );
		m_SoundFileList.Add( 11043, "VC_ZIP_11_0141" );
		m_SoundFileList.Add( 11044, "VC_ZIP_11_0151" );
		m_SoundFileList.Add( 11045, "VC_ZIP_11_0211" );
		m_SoundFileList.Add( 11046, "VC_ZIP_11_0221" );
		m_SoundFileList.Add( 11047, "VC_ZIP_11_0231" );
		m_SoundFileList.Add( 11048, "VC_ZIP_11_0311" );
		m_SoundFileList.Add( 11049, "VC_ZIP_11_0341" );
		m_SoundFileList.Add( 11050, "VC_ZIP_11_0342" );
		m_SoundFileList.Add( 11051, "VC_ZIP_11_0411" );
		m_SoundFileList.Add( 11052, "VC_ZIP_11_0421" );
		m_SoundFileList.Add( 11053, "VC_ZIP_11_0431" );
		m_SoundFileList.Add( 11054, "VC_ZIP_11_0432" );
		m_SoundFileList.Add( 11055, "VC_ZIP_11_0511" );
		m_SoundFileList.Add( 11056, "VC_ZIP_11_0521" );
		m_SoundFileList.Add( 11057, "VC_ZIP_11_0531" );
		m_SoundFileList.Add( 11058, "VC_ZIP_11_0532" );
		m_SoundFileList.Add( 11059, "VC_ZIP_11_0611" );
		m_SoundFileList.Add( 11060, "VC_ZIP_11_0621" );
		m_SoundFileList.Add( 11061, "VC_ZIP_11_0641" );
		m_SoundFileList.Add( 11062, "VC_ZIP_11_0711" );
		m_SoundFileList.Add( 11063, "VC_ZIP_11_0721" );
		m_SoundFileList.Add( 11064, "VC_ZIP_11_0731" );
		m_SoundFileList.Add( 11065, "VC_ZIP_11_0991" );

		// Voice number 12 names resolve to group_sys_voice_12 at index 15. Sub-variants such as
		// 0735 or 1042 change only the bank inside the bundle, not the bundle itself.
		m_SoundFileList.Add( 12001, "VC_ZIP_12_0110" );
		m_SoundFileList.Add( 12002, "VC_ZIP_12_0120" );
		m_SoundFileList.Add( 12003, "VC_ZIP_12_0130" );
		m_SoundFileList.Add( 12004, "VC_ZIP_12_0140" );
		m_SoundFileList.Add( 12005, "VC_ZIP_12_0150" );
		m_SoundFileList.Add( 12006, "VC_ZIP_12_0210" );
		m_SoundFileList.Add( 12007, "VC_ZIP_12_0220" );
		m_SoundFileList.Add( 12008, "VC_ZIP_12_0230" );
		m_SoundFileList.Add( 12009, "VC_ZIP_12_0310" );
		m_SoundFileList.Add( 12010, "VC_ZIP_12_0320" );
		m_SoundFileList.Add( 12011, "VC_ZIP_12_0330" );
		m_SoundFileList.Add( 12012, "VC_ZIP_12_0340" );
		m_SoundFileList.Add( 12013, "VC_ZIP_12_0410" );
		m_SoundFileList.Add( 12014, "VC_ZIP_12_0420" );
		m_SoundFileList.Add( 12015, "VC_ZIP_12_0430" );
		m_SoundFileList.Add( 12016, "VC_ZIP_12_0510" );
		m_SoundFileList.Add( 12017, "VC_ZIP_12_0520" );
		m_SoundFileList.Add( 12018, "VC_ZIP_12_0530" );
		m_SoundFileList.Add( 12019, "VC_ZIP_12_0610" );
		m_SoundFileList.Add( 12020, "VC_ZIP_12_0620" );
		m_SoundFileList.Add( 12021, "VC_ZIP_12_0630" );
		m_SoundFileList.Add( 12022, "VC_ZIP_12_0640" );
		m_SoundFileList.Add( 12023, "VC_ZIP_12_0710" );
		m_SoundFileList.Add( 12024, "VC_ZIP_12_0720" );
		m_SoundFileList.Add( 12025, "VC_ZIP_12_0730" );
		m_SoundFileList.Add( 12026, "VC_ZIP_12_0810" );
		m_SoundFileList.Add( 12027, "VC_ZIP_12_0820" );
		m_SoundFileList.Add( 12028, "VC_ZIP_12_0830" );
		m_SoundFileList.Add( 12029, "VC_ZIP_12_0840" );
		m_SoundFileList.Add( 12030, "VC_ZIP_12_0910" );
		m_SoundFileList.Add( 12031, "VC_ZIP_12_0920" );
		m_SoundFileList.Add( 12032, "VC_ZIP_12_0930" );
		m_SoundFileList.Add( 12033, "VC_ZIP_12_0940" );
		m_SoundFileList.Add( 12034, "VC_ZIP_12_0950" );
		m_SoundFileList.Add( 12035, "VC_ZIP_12_0960" );
		m_SoundFileList.Add( 12036, "VC_ZIP_12_0970" );
		m_SoundFileList.Add( 12037, "VC_ZIP_12_0980" );
		m_SoundFileList.Add( 12038, "VC_ZIP_12_0990" );
		m_SoundFileList.Add( 12039, "VC_ZIP_12_1000" );
		m_SoundFileList.Add( 12040, "VC_ZIP_12_1010" );
		m_SoundFileList.Add( 12041, "VC_ZIP_12_1020" );
		m_SoundFileList.Add( 12042, "VC_ZIP_12_1030" );
		m_SoundFileList.Add( 12043, "VC_ZIP_12_1040" );
		m_SoundFileList.Add( 12044, "VC_ZIP_12_0111" );
		m_SoundFileList.Add( 12045, "VC_ZIP_12_0121" );
		m_SoundFileList.Add( 12046, "VC_ZIP_12_0131" );
		m_SoundFileList.Add( 12047, "VC_ZIP_12_0132" );
		m_SoundFileList.Add( 12048, "VC_ZIP_12_0133" );
		m_SoundFileList.Add( 12049, "VC_ZIP_12_0141" );
		m_SoundFileList.Add( 12050, "VC_ZIP_12_0151" );
		m_SoundFileList.Add( 12051, "VC_ZIP_12_0152" );
		m_SoundFileList.Add( 12052, "VC_ZIP_12_0211" );
		m_SoundFileList.Add( 12053, "VC_ZIP_12_0221" );
		m_SoundFileList.Add( 12054, "VC_ZIP_12_0222" );
		m_SoundFileList.Add( 12055, "VC_ZIP_12_0231" );
		m_SoundFileList.Add( 12056, "VC_ZIP_12_0311" );
		m_SoundFileList.Add( 12057, "VC_ZIP_12_0321" );
		m_SoundFileList.Add( 12058, "VC_ZIP_12_0322" );
		m_SoundFileList.Add( 12059, "VC_ZIP_12_0341" );
		m_SoundFileList.Add( 12060, "VC_ZIP_12_0342" );
		m_SoundFileList.Add( 12061, "VC_ZIP_12_0411" );
		m_SoundFileList.Add( 12062, "VC_ZIP_12_0421" );
		m_SoundFileList.Add( 12063, "VC_ZIP_12_0422" );
		m_SoundFileList.Add( 12064, "VC_ZIP_12_0431" );
		m_SoundFileList.Add( 12065, "VC_ZIP_12_0432" );
		m_SoundFileList.Add( 12066, "VC_ZIP_12_0511" );
		m_SoundFileList.Add( 12067, "VC_ZIP_12_0521" );
		m_SoundFileList.Add( 12068, "VC_ZIP_12_0531" );
		m_SoundFileList.Add( 12069, "VC_ZIP_12_0532" );
		m_SoundFileList.Add( 12070, "VC_ZIP_12_0533" );
		m_SoundFileList.Add( 12071, "VC_ZIP_12_0534" );
		m_SoundFileList.Add( 12072, "VC_ZIP_12_0611" );
		m_SoundFileList.Add( 12073, "VC_ZIP_12_0612" );
		m_SoundFileList.Add( 12074, "VC_ZIP_12_0621" );
		m_SoundFileList.Add( 12075, "VC_ZIP_12_0641" );
		m_SoundFileList.Add( 12076, "VC_ZIP_12_0642" );
		m_SoundFileList.Add( 12077, "VC_ZIP_12_0711" );
		m_SoundFileList.Add( 12078, "VC_ZIP_12_0712" );
		m_SoundFileList.Add( 12079, "VC_ZIP_12_0721" );
		m_SoundFileList.Add( 12080, "VC_ZIP_12_0731" );
		m_SoundFileList.Add( 12081, "VC_ZIP_12_0732" );
		m_SoundFileList.Add( 12082, "VC_ZIP_12_0733" );
		m_SoundFileList.Add( 12083, "VC_ZIP_12_0734" );
		m_SoundFileList.Add( 12084, "VC_ZIP_12_0735" );
		m_SoundFileList.Add( 12085, "VC_ZIP_12_0811" );
		m_SoundFileList.Add( 12086, "VC_ZIP_12_0821" );
		m_SoundFileList.Add( 12087, "VC_ZIP_12_0831" );
		m_SoundFileList.Add( 12088, "VC_ZIP_12_0841" );
		m_SoundFileList.Add( 12089, "VC_ZIP_12_0931" );
		m_SoundFileList.Add( 12090, "VC_ZIP_12_1041" );
		m_SoundFileList.Add( 12091, "VC_ZIP_12_1042" );

		// The 13 block holds only names whose last digit is 0, from 0110 to 0910, with no
		// sub-variants. They all resolve to group_sys_voice_13 at index 16.
		m_SoundFileList.Add( 13001, "VC_ZIP_13_0110" );
		m_SoundFileList.Add( 13002, "VC_ZIP_13_0120" );
		m_SoundFileList.Add( 13003, "VC_ZIP_13_0130" );
		m_SoundFileList.Add( 13004, "VC_ZIP_13_0140" );
		m_SoundFileList.Add( 13005, "VC_ZIP_13_0150" );
		m_SoundFileList.Add( 13006, "VC_ZIP_13_0210" );
		m_SoundFileList.Add( 13007, "VC_ZIP_13_0220" );
		m_SoundFileList.Add( 13008, "VC_ZIP_13_0230" );
		m_SoundFileList.Add( 13009, "VC_ZIP_13_0310" );
		m_SoundFileList.Add( 13010, "VC_ZIP_13_0320" );
		m_SoundFileList.Add( 13011, "VC_ZIP_13_0330" );
		m_SoundFileList.Add( 13012, "VC_ZIP_13_0340" );
		m_SoundFileList.Add( 13013, "VC_ZIP_13_0410" );
		m_SoundFileList.Add( 13014, "VC_ZIP_13_0420" );
		m_SoundFileList.Add( 13015, "VC_ZIP_13_0430" );
		m_SoundFileList.Add( 13016, "VC_ZIP_13_0510" );
		m_SoundFileList.Add( 13017, "VC_ZIP_13_0520" );
		m_SoundFileList.Add( 13018, "VC_ZIP_13_0530" );
		m_SoundFileList.Add( 13019, "VC_ZIP_13_0610" );
		m_SoundFileList.Add( 13020, "VC_ZIP_13_0620" );
		m_SoundFileList.Add( 13021, "VC_ZIP_13_0630" );
		m_SoundFileList.Add( 13022, "VC_ZIP_13_0640" );
		m_SoundFileList.Add( 13023, "VC_ZIP_13_0710" );
		m_SoundFileList.Add( 13024, "VC_ZIP_13_0720" );
		m_SoundFileList.Add( 13025, "VC_ZIP_13_0730" );
		m_SoundFileList.Add( 13026, "VC_ZIP_13_0810" );
		m_SoundFileList.Add( 13027, "VC_ZIP_13_0820" );
		m_SoundFileList.Add( 13028, "VC_ZIP_13_0830" );
		m_SoundFileList.Add( 13029, "VC_ZIP_13_0840" );
		m_SoundFileList.Add( 13030, "VC_ZIP_13_0910" );

		// Voice number 14 names resolve to group_sys_voice_14 at index 17.
		m_SoundFileList.Add( 14001, "VC_ZIP_14_0110" );
		m_SoundFileList.Add( 14002, "VC_ZIP_14_0120" );
		m_SoundFileList.Add( 14003, "VC_ZIP_14_0130" );
		m_SoundFileList.Add( 14004, "VC_ZIP_14_0140" );
		m_SoundFileList.Add( 14005, "VC_ZIP_14_0150" );
		m_SoundFileList.Add( 14006, "VC_ZIP_14_0210" );
		m_SoundFileList.Add( 14007, "VC_ZIP_14_0220" );
		m_SoundFileList.Add( 14008, "VC_ZIP_14_0230" );
		m_SoundFileList.Add( 14009, "VC_ZIP_14_0310" );
		m_SoundFileList.Add( 14010, "VC_ZIP_14_0320" );
		m_SoundFileList.Add( 14011, "VC_ZIP_14_0330" );
		m_SoundFileList.Add( 14012, "VC_ZIP_14_0340" );
		m_SoundFileList.Add( 14013, "VC_ZIP_14_0410" );
		m_SoundFileList.Add( 14014, "VC_ZIP_14_0420" );
		m_SoundFileList.Add( 14015, "VC_ZIP_14_0430" );
		m_SoundFileList.Add( 14016, "VC_ZIP_14_0510" );
		m_SoundFileList.Add( 14017, "VC_ZIP_14_0520" );
		m_SoundFileList.Add( 14018, "VC_ZIP_14_0530" );
		m_SoundFileList.Add( 14019, "VC_ZIP_14_0610" );
		m_SoundFileList.Add( 14020, "VC_ZIP_14_0620" );
		m_SoundFileList.Add( 14021, "VC_ZIP_14_0630" );
		m_SoundFileList.Add( 14022, "VC_ZIP_14_0640" );
		m_SoundFileList.Add( 14023, "VC_ZIP_14_0710" );
		m_SoundFileList.Add( 14024, "VC_ZIP_14_0720" );
		m_SoundFileList.Add( 14025, "VC_ZIP_14_0730" );
		m_SoundFileList.Add( 14026, "VC_ZIP_14_0810" );
		m_SoundFileList.Add( 14027, "VC_ZIP_14_0820" );
		m_SoundFileList.Add( 14028, "VC_ZIP_14_0830" );
		m_SoundFileList.Add( 14029, "VC_ZIP_14_0840" );
		m_SoundFileList.Add( 14030, "VC_ZIP_14_0910" );
		m_SoundFileList.Add( 14031, "VC_ZIP_14_0920" );
		m_SoundFileList.Add( 14032, "VC_ZIP_14_0930" );
		m_SoundFileList.Add( 14033, "VC_ZIP_14_0940" );
		m_SoundFileList.Add( 14034, "VC_ZIP_14_0111" );
		m_SoundFileList.Add( 14035, "VC_ZIP_14_0121" );
		m_SoundFileList.Add( 14036, "VC_ZIP_14_0131" );
		m_SoundFileList.Add( 14037, "VC_ZIP_14_0141" );
		m_SoundFileList.Add( 14038, "VC_ZIP_14_0142" );
		m_SoundFileList.Add( 14039, "VC_ZIP_14_0151" );
		m_SoundFileList.Add( 14040, "VC_ZIP_14_0152" );
		m_SoundFileList.Add( 14041, "VC_ZIP_14_0153" );
		m_SoundFileList.Add( 14042, "VC_ZIP_14_0211" );
		m_SoundFileList.Add( 14043, "VC_ZIP_14_0221" );
		m_SoundFileList.Add( 14044, "VC_ZIP_14_0231" );
		m_SoundFileList.Add( 14045, "VC_ZIP_14_0311" );
		m_SoundFileList.Add( 14046, "VC_ZIP_14_0341" );
		m_SoundFileList.Add( 14047, "VC_ZIP_14_0342" );
		m_SoundFileList.Add( 14048, "VC_ZIP_14_0411" );
		m_SoundFileList.Add( 14049, "VC_ZIP_14_0421" );
		m_SoundFileList.Add( 14050, "VC_ZIP_14_0431" );
		m_SoundFileList.Add( 14051, "VC_ZIP_14_0511" );
		m_SoundFileList.Add( 14052, "VC_ZIP_14_0521" );
		m_SoundFileList.Add( 14053, "VC_ZIP_14_0531" );
		m_SoundFileList.Add( 14054, "VC_ZIP_14_0532" );
		m_SoundFileList.Add( 14055, "VC_ZIP_14_0611" );
		m_SoundFileList.Add( 14056, "VC_ZIP_14_0621" );
		m_SoundFileList.Add( 14057, "VC_ZIP_14_0622" );
		m_SoundFileList.Add( 14058, "VC_ZIP_14_0641" );
		m_SoundFileList.Add( 14059, "VC_ZIP_14_0642" );
		m_SoundFileList.Add( 14060, "VC_ZIP_14_0711" );
		m_SoundFileList.Add( 14061, "VC_ZIP_14_0712" );
		m_SoundFileList.Add( 14062, "VC_ZIP_14_0721" );
		m_SoundFileList.Add( 14063, "VC_ZIP_14_0722" );
		m_SoundFileList.Add( 14064, "VC_ZIP_14_0723" );
		m_SoundFileList.Add( 14065, "VC_ZIP_14_0724" );
		m_SoundFileList.Add( 14066, "VC_ZIP_14_0731" );
		m_SoundFileList.Add( 14067, "VC_ZIP_14_0732" );
		m_SoundFileList.Add( 14068, "VC_ZIP_14_0841" );
		m_SoundFileList.Add( 14069, "VC_ZIP_14_0911" );
		m_SoundFileList.Add( 14070, "VC_ZIP_14_0941" );

		// Voice number 15 names resolve to group_sys_voice_15 at index 18.
		m_SoundFileList.Add( 15001, "VC_ZIP_15_0110" );
		m_SoundFileList.Add( 15002, "VC_ZIP_15_0120" );
		m_SoundFileList.Add( 15003, "VC_ZIP_15_0130" );
		m_SoundFileList.Add( 15004, "VC_ZIP_15_0140" );
		m_SoundFileList.Add( 15005, "VC_ZIP_15_0150" );
		m_SoundFileList.Add( 15006, "VC_ZIP_15_0210" );
		m_SoundFileList.Add( 15007, "VC_ZIP_15_0220" );
		m_SoundFileList.Add( 15008, "VC_ZIP_15_0230" );
		m_SoundFileList.Add( 15009, "VC_ZIP_15_0310" );
		m_SoundFileList.Add( 15010, "VC_ZIP_15_0320" );
		m_SoundFileList.Add( 15011, "VC_ZIP_15_0330" );
		m_SoundFileList.Add( 15012, "VC_ZIP_15_0340" );
		m_SoundFileList.Add( 15013, "VC_ZIP_15_0410" );
		m_SoundFileList.Add( 15014, "VC_ZIP_15_0420" );
		m_SoundFileList.Add( 15015, "VC_ZIP_15_0430" );
		m_SoundFileList.Add( 15016, "VC_ZIP_15_0510" );
		m_SoundFileList.Add( 15017, "VC_ZIP_15_0520" );
		m_SoundFileList.Add( 15018, "VC_ZIP_15_0530" );
		m_SoundFileList.Add( 15019, "VC_ZIP_15_0610" );
		m_SoundFileList.Add( 15020, "VC_ZIP_15_0620" );
		m_SoundFileList.Add( 15021, "VC_ZIP_15_0630" );
		m_SoundFileList.Add( 15022, "VC_ZIP_15_0640" );
		m_SoundFileList.Add( 15023, "VC_ZIP_15_0710" );
		m_SoundFileList.Add( 15024, "VC_ZIP_15_0720" );
		m_SoundFileList.Add( 15025, "VC_ZIP_15_0730" );
		m_SoundFileList.Add( 15026, "VC_ZIP_15_0810" );
		m_SoundFileList.Add( 15027, "VC_ZIP_15_0820" );
		m_SoundFileList.Add( 15028, "VC_ZIP_15_0830" );
		m_SoundFileList.Add( 15029, "VC_ZIP_15_0840" );
		m_SoundFileList.Add( 15030, "VC_ZIP_15_0910" );
		m_SoundFileList.Add( 15031, "VC_ZIP_15_0920" );
		m_SoundFileList.Add( 15032, "VC_ZIP_15_0930" );
		m_SoundFileList.Add( 15033, "VC_ZIP_15_0940" );
		m_SoundFileList.Add( 15034, "VC_ZIP_15_0111" );
		m_SoundFileList.Add( 15035, "VC_ZIP_15_0121" );
		m_SoundFileList.Add( 15036, "VC_ZIP_15_0131" );
		m_SoundFileList.Add( 15037, "VC_ZIP_15_0132" );
		m_SoundFileList.Add( 15038, "VC_ZIP_15_0133" );
		m_SoundFileList.Add( 15039, "VC_ZIP_15_0141" );
		m_SoundFileList.Add( 15040, "VC_ZIP_15_0151" );
		m_SoundFileList.Add( 15041, "VC_ZIP_15_0152" );
		m_SoundFileList.Add( 15042, "VC_ZIP_15_0211" );
		m_SoundFileList.Add( 15043, "VC_ZIP_15_0221" );
		m_SoundFileList.Add( 15044, "VC_ZIP_15_0222" );
		m_SoundFileList.Add( 15045, "VC_ZIP_15_0311" );
		m_SoundFileList.Add( 15046, "VC_ZIP_15_0341" );
		m_SoundFileList.Add( 15047, "VC_ZIP_15_0411" );
		m_SoundFileList.Add( 15048, "VC_ZIP_15_0421" );
		m_SoundFileList.Add( 15049, "VC_ZIP_15_0431" );
		m_SoundFileList.Add( 15050, "VC_ZIP_15_0511" );
		m_SoundFileList.Add( 15051, "VC_ZIP_15_0521" );
		m_SoundFileList.Add( 15052, "VC_ZIP_15_0531" );
		m_SoundFileList.Add( 15053, "VC_ZIP_15_0532" );
		m_SoundFileList.Add( 15054, "VC_ZIP_15_0611" );
		m_SoundFileList.Add( 15055, "VC_ZIP_15_0621" );
		m_SoundFileList.Add( 15056, "VC_ZIP_15_0631" );
		m_SoundFileList.Add( 15057, "VC_ZIP_15_0641" );
		m_SoundFileList.Add( 15058, "VC_ZIP_15_0642" );
		m_SoundFileList.Add( 15059, "VC_ZIP_15_0711" );
		m_SoundFileList.Add( 15060, "VC_ZIP_15_0721" );
		m_SoundFileList.Add( 15061, "VC_ZIP_15_0722" );
		m_SoundFileList.Add( 15062, "VC_ZIP_15_0731" );
		m_SoundFileList.Add( 15063, "VC_ZIP_15_0732" );
		m_SoundFileList.Add( 15064, "VC_ZIP_15_0733" );
		m_SoundFileList.Add( 15065, "VC_ZIP_15_0911" );
		m_SoundFileList.Add( 15066, "VC_ZIP_15_0912" );
		m_SoundFileList.Add( 15067, "VC_ZIP_15_0941" );
		m_SoundFileList.Add( 15068, "VC_ZIP_15_0942" );

		// Voice number 16 names resolve to group_sys_voice_16 at index 19.
		m_SoundFileList.Add( 16001, "VC_ZIP_16_0110" );
		m_SoundFileList.Add( 16002, "VC_ZIP_16_0120" );
		m_SoundFileList.Add( 16003, "VC_ZIP_16_0130" );
		m_SoundFileList.Add( 16004, "VC_ZIP_16_0140" );
		m_SoundFileList.Add( 16005, "VC_ZIP_16_0150" );
		m_SoundFileList.Add( 16006, "VC_ZIP_16_0210" );
		m_SoundFileList.Add( 16007, "VC_ZIP_16_0220" );
		m_SoundFileList.Add( 16008, "VC_ZIP_16_0230" );
		m_SoundFileList.Add( 16009, "VC_ZIP_16_0310" );
		m_SoundFileList.Add( 16010, "VC_ZIP_16_0320" );
		m_SoundFileList.Add( 16011, "VC_ZIP_16_0330" );
		m_SoundFileList.Add( 16012, "VC_ZIP_16_0340" );
		m_SoundFileList.Add( 16013, "VC_ZIP_16_0410" );
		m_SoundFileList.Add( 16014, "VC_ZIP_16_0420" );
		m_SoundFileList.Add( 16015, "VC_ZIP_16_0430" );
		m_SoundFileList.Add( 16016, "VC_ZIP_16_0510" );
		m_SoundFileList.Add( 16017, "VC_ZIP_16_0520" );
		m_SoundFileList.Add( 16018, "VC_ZIP_16_0530" );
		m_SoundFileList.Add( 16019, "VC_ZIP_16_0610" );
		m_SoundFileList.Add( 16020, "VC_ZIP_16_0620" );
		m_SoundFileList.Add( 16021, "VC_ZIP_16_0630" );
		m_SoundFileList.Add( 16022, "VC_ZIP_16_0640" );
		m_SoundFileList.Add( 16023, "VC_ZIP_16_0710" );
		m_SoundFileList.Add( 16024, "VC_ZIP_16_0720" );
		m_SoundFileList.Add( 16025, "VC_ZIP_16_0730" );
		m_SoundFileList.Add( 16026, "VC_ZIP_16_0810" );
		m_SoundFileList.Add( 16027, "VC_ZIP_16_0820" );
		m_SoundFileList.Add( 16028, "VC_ZIP_16_0830" );
		m_SoundFileList.Add( 16029, "VC_ZIP_16_0840" );
		m_SoundFileList.Add( 16030, "VC_ZIP_16_0910" );
		m_SoundFileList.Add( 16031, "VC_ZIP_16_0111" );
		m_SoundFileList.Add( 16032, "VC_ZIP_16_0112" );
		m_SoundFileList.Add( 16033, "VC_ZIP_16_0121" );
		m_SoundFileList.Add( 16034, "VC_ZIP_16_0131" );
		m_SoundFileList.Add( 16035, "VC_ZIP_16_0132" );
		m_SoundFileList.Add( 16036, "VC_ZIP_16_0141" );
		m_SoundFileList.Add( 16037, "VC_ZIP_16_0151" );
		m_SoundFileList.Add( 16038, "VC_ZIP_16_0152" );
		m_SoundFileList.Add( 16039, "VC_ZIP_16_0211" );
		m_SoundFileList.Add( 16040, "VC_ZIP_16_0221" );
		m_SoundFileList.Add( 16041, "VC_ZIP_16_0311" );
		m_SoundFileList.Add( 16042, "VC_ZIP_16_0341" );
		m_SoundFileList.Add( 16043, "VC_ZIP_16_0411" );
		m_SoundFileList.Add( 16044, "VC_ZIP_16_0421" );
		m_SoundFileList.Add( 16045, "VC_ZIP_16_0431" );
		m_SoundFileList.Add( 16046, "VC_ZIP_16_0511" );
		m_SoundFileList.Add( 16047, "VC_ZIP_16_0521" );
		m_SoundFileList.Add( 16048, "VC_ZIP_16_0531" );
		m_SoundFileList.Add( 16049, "VC_ZIP_16_0532" );
		m_SoundFileList.Add( 16050, "VC_ZIP_16_0533" );
		m_SoundFileList.Add( 16051, "VC_ZIP_16_0534" );
		m_SoundFileList.Add( 16052, "VC_ZIP_16_0611" );
		m_SoundFileList.Add( 16053, "VC_ZIP_16_0621" );
		m_SoundFileList.Add( 16054, "VC_ZIP_16_0631" );
		m_SoundFileList.Add( 16055, "VC_ZIP_16_0641" );
		m_SoundFileList.Add( 16056, "VC_ZIP_16_0642" );
		m_SoundFileList.Add( 16057, "VC_ZIP_16_0711" );
		m_SoundFileList.Add( 16058, "VC_ZIP_16_0712" );
		m_SoundFileList.Add( 16059, "VC_ZIP_16_0721" );
		m_SoundFileList.Add( 16060, "VC_ZIP_16_0722" );
		m_SoundFileList.Add( 16061, "VC_ZIP_16_0723" );
		m_SoundFileList.Add( 16062, "VC_ZIP_16_0731" );
		m_SoundFileList.Add( 16063, "VC_ZIP_16_0732" );
		m_SoundFileList.Add( 16064, "VC_ZIP_16_0733" );
		m_SoundFileList.Add( 16065, "VC_ZIP_16_0734" );
		m_SoundFileList.Add( 16066, "VC_ZIP_16_0735" );
		m_SoundFileList.Add( 16067, "VC_ZIP_16_0911" );

		// Voice number 17 names resolve to group_sys_voice_17 at index 20. This block includes
		// names in the 0740s; only the digit right after the underscore would matter, and for 17
		// it is not read.
		m_SoundFileList.Add( 17001, "VC_ZIP_17_0110" );
		m_SoundFileList.Add( 17002, "VC_ZIP_17_0120" );
		m_SoundFileList.Add( 17003, "VC_ZIP_17_0130" );
		m_SoundFileList.Add( 17004, "VC_ZIP_17_0140" );
		m_SoundFileList.Add( 17005, "VC_ZIP_17_0150" );
		m_SoundFileList.Add( 17006, "VC_ZIP_17_0210" );
		m_SoundFileList.Add( 17007, "VC_ZIP_17_0220" );
		m_SoundFileList.Add( 17008, "VC_ZIP_17_0230" );
		m_SoundFileList.Add( 17009, "VC_ZIP_17_0310" );
		m_SoundFileList.Add( 17010, "VC_ZIP_17_0320" );
		m_SoundFileList.Add( 17011, "VC_ZIP_17_0330" );
		m_SoundFileList.Add( 17012, "VC_ZIP_17_0340" );
		m_SoundFileList.Add( 17013, "VC_ZIP_17_0410" );
		m_SoundFileList.Add( 17014, "VC_ZIP_17_0420" );
		m_SoundFileList.Add( 17015, "VC_ZIP_17_0430" );
		m_SoundFileList.Add( 17016, "VC_ZIP_17_0510" );
		m_SoundFileList.Add( 17017, "VC_ZIP_17_0520" );
		m_SoundFileList.Add( 17018, "VC_ZIP_17_0530" );
		m_SoundFileList.Add( 17019, "VC_ZIP_17_0610" );
		m_SoundFileList.Add( 17020, "VC_ZIP_17_0620" );
		m_SoundFileList.Add( 17021, "VC_ZIP_17_0630" );
		m_SoundFileList.Add( 17022, "VC_ZIP_17_0640" );
		m_SoundFileList.Add( 17023, "VC_ZIP_17_0710" );
		m_SoundFileList.Add( 17024, "VC_ZIP_17_0720" );
		m_SoundFileList.Add( 17025, "VC_ZIP_17_0730" );
		m_SoundFileList.Add( 17026, "VC_ZIP_17_0810" );
		m_SoundFileList.Add( 17027, "VC_ZIP_17_0820" );
		m_SoundFileList.Add( 17028, "VC_ZIP_17_0830" );
		m_SoundFileList.Add( 17029, "VC_ZIP_17_0840" );
		m_SoundFileList.Add( 17030, "VC_ZIP_17_0910" );
		m_SoundFileList.Add( 17031, "VC_ZIP_17_0111" );
		m_SoundFileList.Add( 17032, "VC_ZIP_17_0121" );
		m_SoundFileList.Add( 17033, "VC_ZIP_17_0131" );
		m_SoundFileList.Add( 17034, "VC_ZIP_17_0132" );
		m_SoundFileList.Add( 17035, "VC_ZIP_17_0133" );
		m_SoundFileList.Add( 17036, "VC_ZIP_17_0141" );
		m_SoundFileList.Add( 17037, "VC_ZIP_17_0151" );
		m_SoundFileList.Add( 17038, "VC_ZIP_17_0152" );
		m_SoundFileList.Add( 17039, "VC_ZIP_17_0211" );
		m_SoundFileList.Add( 17040, "VC_ZIP_17_0221" );
		m_SoundFileList.Add( 17041, "VC_ZIP_17_0231" );
		m_SoundFileList.Add( 17042, "VC_ZIP_17_0311" );
		m_SoundFileList.Add( 17043, "VC_ZIP_17_0321" );
		m_SoundFileList.Add( 17044, "VC_ZIP_17_0341" );
		m_SoundFileList.Add( 17045, "VC_ZIP_17_0342" );
		m_SoundFileList.Add( 17046, "VC_ZIP_17_0411" );
		m_SoundFileList.Add( 17047, "VC_ZIP_17_0421" );
		m_SoundFileList.Add( 17048, "VC_ZIP_17_0431" );
		m_SoundFileList.Add( 17049, "VC_ZIP_17_0511" );
		m_SoundFileList.Add( 17050, "VC_ZIP_17_0521" );
		m_SoundFileList.Add( 17051, "VC_ZIP_17_0531" );
		m_SoundFileList.Add( 17052, "VC_ZIP_17_0532" );
		m_SoundFileList.Add( 17053, "VC_ZIP_17_0611" );
		m_SoundFileList.Add( 17054, "VC_ZIP_17_0621" );
		m_SoundFileList.Add( 17055, "VC_ZIP_17_0622" );
		m_SoundFileList.Add( 17056, "VC_ZIP_17_0631" );
		m_SoundFileList.Add( 17057, "VC_ZIP_17_0641" );
		m_SoundFileList.Add( 17058, "VC_ZIP_17_0642" );
		m_SoundFileList.Add( 17059, "VC_ZIP_17_0643" );
		m_SoundFileList.Add( 17060, "VC_ZIP_17_0711" );
		m_SoundFileList.Add( 17061, "VC_ZIP_17_0721" );
		m_SoundFileList.Add( 17062, "VC_ZIP_17_0722" );
		m_SoundFileList.Add( 17063, "VC_ZIP_17_0723" );
		m_SoundFileList.Add( 17064, "VC_ZIP_17_0724" );
		m_SoundFileList.Add( 17065, "VC_ZIP_17_0725" );
		m_SoundFileList.Add( 17066, "VC_ZIP_17_0731" );
		m_SoundFileList.Add( 17067, "VC_ZIP_17_0732" );
		m_SoundFileList.Add( 17068, "VC_ZIP_17_0733" );
		m_SoundFileList.Add( 17069, "VC_ZIP_17_0734" );
		m_SoundFileList.Add( 17070, "VC_ZIP_17_0735" );
		m_SoundFileList.Add( 17071, "VC_ZIP_17_0736" );
		m_SoundFileList.Add( 17072, "VC_ZIP_17_0740" );
		m_SoundFileList.Add( 17073, "VC_ZIP_17_0741" );
		m_SoundFileList.Add( 17074, "VC_ZIP_17_0742" );
		m_SoundFileList.Add( 17075, "VC_ZIP_17_0743" );

		// Voice number 18 names resolve to group_sys_voice_18 at index 21.
		m_SoundFileList.Add( 18001, "VC_ZIP_18_0110" );
		m_SoundFileList.Add( 18002, "VC_ZIP_18_0120" );
		m_SoundFileList.Add( 18003, "VC_ZIP_18_0130" );
		m_SoundFileList.Add( 18004, "VC_ZIP_18_0140" );
		m_SoundFileList.Add( 18005, "VC_ZIP_18_0150" );
		m_SoundFileList.Add( 18006, "VC_ZIP_18_0210" );
		m_SoundFileList.Add( 18007, "VC_ZIP_18_0210" );
		m_SoundFileList.Add( 18008, "VC_ZIP_18_0220" );
		m_SoundFileList.Add( 18009, "VC_ZIP_18_0230" );
		m_SoundFileList.Add( 18010, "VC_ZIP_18_0310" );
		m_SoundFileList.Add( 18011, "VC_ZIP_18_0320" );
		m_SoundFileList.Add( 18012, "VC_ZIP_18_0330" );
		m_SoundFileList.Add( 18013, "VC_ZIP_18_0340" );
		m_SoundFileList.Add( 18014, "VC_ZIP_18_0410" );
		m_SoundFileList.Add( 18015, "VC_ZIP_18_0420" );
		m_SoundFileList.Add( 18016, "VC_ZIP_18_0430" );
		m_SoundFileList.Add( 18017, "VC_ZIP_18_0510" );
		m_SoundFileList.Add( 18018, "VC_ZIP_18_0520" );
		m_SoundFileList.Add( 18019, "VC_ZIP_18_0530" );
		m_SoundFileList.Add( 18020, "VC_ZIP_18_0610" );
		m_SoundFileList.Add( 18021, "VC_ZIP_18_0620" );
		m_SoundFileList.Add( 18022, "VC_ZIP_18_0630" );
		m_SoundFileList.Add( 18023, "VC_ZIP_18_0640" );
		m_SoundFileList.Add( 18024, "VC_ZIP_18_0710" );
		m_SoundFileList.Add( 18025, "VC_ZIP_18_0720" );
		m_SoundFileList.Add( 18026, "VC_ZIP_18_0730" );
		m_SoundFileList.Add( 18027, "VC_ZIP_18_0810" );
		m_SoundFileList.Add( 18028, "VC_ZIP_18_0820" );
		m_SoundFileList.Add( 18029, "VC_ZIP_18_0830" );
		m_SoundFileList.Add( 18030, "VC_ZIP_18_0840" );
		m_SoundFileList.Add( 18031, "VC_ZIP_18_0910" );
		m_SoundFileList.Add( 18032, "VC_ZIP_18_0111" );
		m_SoundFileList.Add( 18033, "VC_ZIP_18_0121" );
		m_SoundFileList.Add( 18034, "VC_ZIP_18_0131" );
		m_SoundFileList.Add( 18035, "VC_ZIP_18_0141" );
		m_SoundFileList.Add( 18036, "VC_ZIP_18_0151" );
		m_SoundFileList.Add( 18037, "VC_ZIP_18_0152" );
		m_SoundFileList.Add( 18038, "VC_ZIP_18_0153" );
		m_SoundFileList.Add( 18039, "VC_ZIP_18_0211" );
		m_SoundFileList.Add( 18040, "VC_ZIP_18_0211" );
		m_SoundFileList.Add( 18041, "VC_ZIP_18_0311" );
		m_SoundFileList.Add( 18042, "VC_ZIP_18_0331" );
		m_SoundFileList.Add( 18043, "VC_ZIP_18_0341" );
		m_SoundFileList.Add( 18044, "VC_ZIP_18_0411" );
		m_SoundFileList.Add( 18045, "VC_ZIP_18_0421" );
		m_SoundFileList.Add( 18046, "VC_ZIP_18_0431" );
		m_SoundFileList.Add( 18047, "VC_ZIP_18_0511" );
		m_SoundFileList.Add( 18048, "VC_ZIP_18_0521" );
		m_SoundFileList.Add( 18049, "VC_ZIP_18_0531" );
		m_SoundFileList.Add( 18050, "VC_ZIP_18_0611" );
		m_SoundFileList.Add( 18051, "VC_ZIP_18_0631" );
		m_SoundFileList.Add( 18052, "VC_ZIP_18_0641" );
		m_SoundFileList.Add( 18053, "VC_ZIP_18_0642" );
		m_SoundFileList.Add( 18054, "VC_ZIP_18_0711" );
		m_SoundFileList.Add( 18055, "VC_ZIP_18_0721" );
		m_SoundFileList.Add( 18056, "VC_ZIP_18_0731" );
		m_SoundFileList.Add( 18057, "VC_ZIP_18_0831" );
		m_SoundFileList.Add( 18058, "VC_ZIP_18_0911" );
		m_SoundFileList.Add( 18059, "VC_ZIP_18_0912" );

		// Voice number 19 names resolve to group_sys_voice_19 at index 22, the last sys voice
		// group in m_GroupName.
		m_SoundFileList.Add( 19001, "VC_ZIP_19_0110" );
		m_SoundFileList.Add( 19002, "VC_ZIP_19_0120" );
		m_SoundFileList.Add( 19003, "VC_ZIP_19_0130" );
		m_SoundFileList.Add( 19004, "VC_ZIP_19_0140" );
		m_SoundFileList.Add( 19005, "VC_ZIP_19_0150" );
		m_SoundFileList.Add( 19006, "VC_ZIP_19_0210" );
		m_SoundFileList.Add( 19007, "VC_ZIP_19_0220" );
		m_SoundFileList.Add( 19008, "VC_ZIP_19_0230" );
		m_SoundFileList.Add( 19009, "VC_ZIP_19_0310" );
		m_SoundFileList.Add( 19010, "VC_ZIP_19_0320" );
		m_SoundFileList.Add( 19011, "VC_ZIP_19_0330" );
		m_SoundFileList.Add( 19012, "VC_ZIP_19_0340" );
		m_SoundFileList.Add( 19013, "VC_ZIP_19_0410" );
		m_SoundFileList.Add( 19014, "VC_ZIP_19_0420" );
		m_SoundFileList.Add( 19015, "VC_ZIP_19_0430" );
		m_SoundFileList.Add( 19016, "VC_ZIP_19_0510" );
		m_SoundFileList.Add( 19017, "VC_ZIP_19_0520" );
		m_SoundFileList.Add( 19018, "VC_ZIP_19_0530" );
		m_SoundFileList.Add( 19019, "VC_ZIP_19_0610" );
		m_SoundFileList.Add( 19020, "VC_ZIP_19_0620" );
		m_SoundFileList.Add( 19021, "VC_ZIP_19_0630" );
		m_SoundFileList.Add( 19022, "VC_ZIP_19_0640" );
		m_SoundFileList.Add( 19023, "VC_ZIP_19_0710" );
		m_SoundFileList.Add( 19024, "VC_ZIP_19_0720" );
		m_SoundFileList.Add( 19025, "VC_ZIP_19_0730" );
		m_SoundFileList.Add( 19026, "VC_ZIP_19_0810" );
		m_SoundFileList.Add( 19027, "VC_ZIP_19_0820" );
		m_SoundFileList.Add( 19028, "VC_ZIP_19_0830" );
		m_SoundFileList.Add( 19029, "VC_ZIP_19_0840" );
		m_SoundFileList.Add( 19030, "VC_ZIP_19_0910" );
		m_SoundFileList.Add( 19031, "VC_ZIP_19_0111" );
		m_SoundFileList.Add( 19032, "VC_ZIP_19_0112" );
		m_SoundFileList.Add( 19033, "VC_ZIP_19_0113" );
		m_SoundFileList.Add( 19034, "VC_ZIP_19_0121" );
		m_SoundFileList.Add( 19035, "VC_ZIP_19_0131" );
		m_SoundFileList.Add( 19036, "VC_ZIP_19_0132" );
		m_SoundFileList.Add( 19037, "VC_ZIP_19_0141" );
		m_SoundFileList.Add( 19038, "VC_ZIP_19_0151" );
		m_SoundFileList.Add( 19039, "VC_ZIP_19_0152" );
		m_SoundFileList.Add( 19040, "VC_ZIP_19_0211" );
		m_SoundFileList.Add( 19041, "VC_ZIP_19_0221" );
		m_SoundFileList.Add( 19042, "VC_ZIP_19_0231" );
		m_SoundFileList.Add( 19043, "VC_ZIP_19_0311" );
		m_SoundFileList.Add( 19044, "VC_ZIP_19_0321" );
		m_SoundFileList.Add( 19045, "VC_ZIP_19_0322" );
		m_SoundFileList.Add( 19046, "VC_ZIP_19_0341" );
		m_SoundFileList.Add( 19047, "VC_ZIP_19_0342" );
		m_SoundFileList.Add( 19048, "VC_ZIP_19_0411" );
		m_SoundFileList.Add( 19049, "VC_ZIP_19_0421" );
		m_SoundFileList.Add( 19050, "VC_ZIP_19_0431" );
		m_SoundFileList.Add( 19051, "VC_ZIP_19_0432" );
		m_SoundFileList.Add( 19052, "VC_ZIP_19_0511" );
		m_SoundFileList.Add( 19053, "VC_ZIP_19_0521" );
		m_SoundFileList.Add( 19054, "VC_ZIP_19_0531" );
		m_SoundFileList.Add( 19055, "VC_ZIP_19_0532" );
		m_SoundFileList.Add( 19056, "VC_ZIP_19_0533" );
		m_SoundFileList.Add( 19057, "VC_ZIP_19_0534" );
		m_SoundFileList.Add( 19058, "VC_ZIP_19_0611" );
		m_SoundFileList.Add( 19059, "VC_ZIP_19_0621" );
		m_SoundFileList.Add( 19060, "VC_ZIP_19_0631" );
		m_SoundFileList.Add( 19061, "VC_ZIP_19_0641" );
		m_SoundFileList.Add( 19062, "VC_ZIP_19_0642" );
		m_SoundFileList.Add( 19063, "VC_ZIP_19_0711" );
		m_SoundFileList.Add( 19064, "VC_ZIP_19_0712" );
		m_SoundFileList.Add( 19065, "VC_ZIP_19_0713" );
		m_SoundFileList.Add( 19066, "VC_ZIP_19_0721" );
		m_SoundFileList.Add( 19067, "VC_ZIP_19_0722" );
		m_SoundFileList.Add( 19068, "VC_ZIP_19_0731" );
		m_SoundFileList.Add( 19069, "VC_ZIP_19_0732" );
		m_SoundFileList.Add( 19070, "VC_ZIP_19_0733" );
		m_SoundFileList.Add( 19071, "VC_ZIP_19_0734" );
		m_SoundFileList.Add( 19072, "VC_ZIP_19_0735" );
		m_SoundFileList.Add( 19073, "VC_ZIP_19_0736" );
		m_SoundFileList.Add( 19074, "VC_ZIP_19_0737" );
		m_SoundFileList.Add( 19075, "VC_ZIP_19_0811" );
		m_SoundFileList.Add( 19076, "VC_ZIP_19_0821" );
		m_SoundFileList.Add( 19077, "VC_ZIP_19_0911" );
		m_SoundFileList.Add( 19078, "VC_ZIP_19_0912" );

		// Keys from 501001 hold 01 names whose digit after the second underscore is 2, so
		// GetGroupName sends every one of them to group_in_voice_01 at index 23. Trace:
		// VC_ZIP_01_2010 gives chIdx 1; Substring at prefix length plus 3 reads the 2, which
		// selects group_in_voice_; appending 01 completes the name.
		m_SoundFileList.Add( 501001, "VC_ZIP_01_2010" );
		m_SoundFileList.Add( 501002, "VC_ZIP_01_2020" );
		m_SoundFileList.Add( 501003, "VC_ZIP_01_2030" );
		m_SoundFileList.Add( 501004, "VC_ZIP_01_2040" );
		m_SoundFileList.Add( 501005, "VC_ZIP_01_2050" );
		m_SoundFileList.Add( 501006, "VC_ZIP_01_2060" );
		m_SoundFileList.Add( 501007, "VC_ZIP_01_2070" );
		m_SoundFileList.Add( 501008, "VC_ZIP_01_2080" );
		m_SoundFileList.Add( 501009, "VC_ZIP_01_2090" );
		m_SoundFileList.Add( 501010, "VC_ZIP_01_2100" );
		m_SoundFileList.Add( 501011, "VC_ZIP_01_2110" );
		m_SoundFileList.Add( 501012, "VC_ZIP_01_2120" );
		m_SoundFileList.Add( 501013, "VC_ZIP_01_2130" );
		m_SoundFileList.Add( 501014, "VC_ZIP_01_2140" );
		m_SoundFileList.Add( 501015, "VC_ZIP_01_2150" );
		m_SoundFileList.Add( 501016, "VC_ZIP_01_2160" );
		m_SoundFileList.Add( 501017, "VC_ZIP_01_2170" );
		m_SoundFileList.Add( 501018, "VC_ZIP_01_2180" );
		m_SoundFileList.Add( 501019, "VC_ZIP_01_2190" );
		m_SoundFileList.Add( 501020, "VC_ZIP_01_2200" );
		m_SoundFileList.Add( 501021, "VC_ZIP_01_2210" );
		m_SoundFileList.Add( 501022, "VC_ZIP_01_2220" );
		m_SoundFileList.Add( 501023, "VC_ZIP_01_2230" );
		m_SoundFileList.Add( 501024, "VC_ZIP_01_2240" );
		m_SoundFileList.Add( 501025, "VC_ZIP_01_2250" );
		m_SoundFileList.Add( 501026, "VC_ZIP_01_2260" );
		m_SoundFileList.Add( 501027, "VC_ZIP_01_2270" );
		m_SoundFileList.Add( 501028, "VC_ZIP_01_2280" );
		m_SoundFileList.Add( 501029, "VC_ZIP_01_2290" );
		m_SoundFileList.Add( 501030, "VC_ZIP_01_2300" );
		m_SoundFileList.Add( 501031, "VC_ZIP_01_2310" );
		m_SoundFileList.Add( 501032, "VC_ZIP_01_2320" );
		m_SoundFileList.Add( 501033, "VC_ZIP_01_2330" );
		m_SoundFileList.Add( 501034, "VC_ZIP_01_2340" );
		m_SoundFileList.Add( 501035, "VC_ZIP_01_2350" );
		m_SoundFileList.Add( 501036, "VC_ZIP_01_2360" );
		m_SoundFileList.Add( 501037, "VC_ZIP_01_2370" );
		m_SoundFileList.Add( 501038, "VC_ZIP_01_2380" );
		m_SoundFileList.Add( 501039, "VC_ZIP_01_2390" );
		m_SoundFileList.Add( 501040, "VC_ZIP_01_2400" );
		m_SoundFileList.Add( 501041, "VC_ZIP_01_2410" );
		m_SoundFileList.Add( 501042, "VC_ZIP_01_2420" );
		m_SoundFileList.Add( 501043, "VC_ZIP_01_2430" );
		m_SoundFileList.Add( 501044, "VC_ZIP_01_2440" );
		m_SoundFileList.Add( 501045, "VC_ZIP_01_2450" );
		m_SoundFileList.Add( 501046, "VC_ZIP_01_2460" );
		m_SoundFileList.Add( 501047, "VC_ZIP_01_2470" );
		m_SoundFileList.Add( 501048, "VC_ZIP_01_2480" );
		m_SoundFileList.Add( 501049, "VC_ZIP_01_2490" );
		m_SoundFileList.Add( 501050, "VC_ZIP_01_2051" );
		m_SoundFileList.Add( 501051, "VC_ZIP_01_2081" );
		m_SoundFileList.Add( 501052, "VC_ZIP_01_2101" );
		m_SoundFileList.Add( 501053, "VC_ZIP_01_2131" );
		m_SoundFileList.Add( 501054, "VC_ZIP_01_2191" );
		m_SoundFileList.Add( 501055, "VC_ZIP_01_2311" );
		m_SoundFileList.Add( 501056, "VC_ZIP_01_2331" );
		m_SoundFileList.Add( 501057, "VC_ZIP_01_2421" );
		m_SoundFileList.Add( 501058, "VC_ZIP_01_2431" );
		m_SoundFileList.Add( 501059, "VC_ZIP_01_2441" );

		// Keys from 901001 hold 01 names with a 3 at the inspected digit, so they resolve to
		// group_out_voice_01 at index 24. VC_ZIP_01_3320 and its 3321-style variants follow the
		// same route.
		m_SoundFileList.Add( 901001, "VC_ZIP_01_3010" );
		m_SoundFileList.Add( 901002, "VC_ZIP_01_3020" );
		m_SoundFileList.Add( 901003, "VC_ZIP_01_3030" );
		m_SoundFileList.Add( 901004, "VC_ZIP_01_3040" );
		m_SoundFileList.Add( 901005, "VC_ZIP_01_3050" );
		m_SoundFileList.Add( 901006, "VC_ZIP_01_3060" );
		m_SoundFileList.Add( 901007, "VC_ZIP_01_3070" );
		m_SoundFileList.Add( 901008, "VC_ZIP_01_3080" );
		m_SoundFileList.Add( 901009, "VC_ZIP_01_3090" );
		m_SoundFileList.Add( 901010, "VC_ZIP_01_3100" );
		m_SoundFileList.Add( 901011, "VC_ZIP_01_3110" );
		m_SoundFileList.Add( 901012, "VC_ZIP_01_3120" );
		m_SoundFileList.Add( 901013, "VC_ZIP_01_3130" );
		m_SoundFileList.Add( 901014, "VC_ZIP_01_3140" );
		m_SoundFileList.Add( 901015, "VC_ZIP_01_3150" );
		m_SoundFileList.Add( 901016, "VC_ZIP_01_3160" );
		m_SoundFileList.Add( 901017, "VC_ZIP_01_3170" );
		m_SoundFileList.Add( 901018, "VC_ZIP_01_3180" );
		m_SoundFileList.Add( 901019, "VC_ZIP_01_3190" );
		m_SoundFileList.Add( 901020, "VC_ZIP_01_3200" );
		m_SoundFileList.Add( 901021, "VC_ZIP_01_3210" );
		m_SoundFileList.Add( 901022, "VC_ZIP_01_3220" );
		m_SoundFileList.Add( 901023, "VC_ZIP_01_3230" );
		m_SoundFileList.Add( 901024, "VC_ZIP_01_3240" );
		m_SoundFileList.Add( 901025, "VC_ZIP_01_3250" );
		m_SoundFileList.Add( 901026, "VC_ZIP_01_3260" );
		m_SoundFileList.Add( 901027, "VC_ZIP_01_3270" );
		m_SoundFileList.Add( 901028, "VC_ZIP_01_3280" );
		m_SoundFileList.Add( 901029, "VC_ZIP_01_3290" );
		m_SoundFileList.Add( 901030, "VC_ZIP_01_3300" );
		m_SoundFileList.Add( 901031, "VC_ZIP_01_3310" );
		m_SoundFileList.Add( 901032, "VC_ZIP_01_3011" );
		m_SoundFileList.Add( 901033, "VC_ZIP_01_3021" );
		m_SoundFileList.Add( 901034, "VC_ZIP_01_3031" );
		m_SoundFileList.Add( 901035, "VC_ZIP_01_3032" );
		m_SoundFileList.Add( 901036, "VC_ZIP_01_3041" );
		m_SoundFileList.Add( 901037, "VC_ZIP_01_3042" );
		m_SoundFileList.Add( 901038, "VC_ZIP_01_3051" );
		m_SoundFileList.Add( 901039, "VC_ZIP_01_3071" );
		m_SoundFileList.Add( 901040, "VC_ZIP_01_3320" );
		m_SoundFileList.Add( 901041, "VC_ZIP_01_3321" );
		m_SoundFileList.Add( 901042, "VC_ZIP_01_3330" );
		m_SoundFileList.Add( 901043, "VC_ZIP_01_3331" );
		m_SoundFileList.Add( 901044, "VC_ZIP_01_3340" );
		m_SoundFileList.Add( 901045, "VC_ZIP_01_3341" );
		m_SoundFileList.Add( 901046, "VC_ZIP_01_3181" );

		// These 03 names have a 3 at the inspected digit and go through the chIdx 3 branch to
		// group_out_voice_03, index 25, the last entry of m_GroupName.
		m_SoundFileList.Add( 903001, "VC_ZIP_03_3010" );
		m_SoundFileList.Add( 903002, "VC_ZIP_03_3020" );
		m_SoundFileList.Add( 903003, "VC_ZIP_03_3030" );
		m_SoundFileList.Add( 903004, "VC_ZIP_03_3040" );
	}

	/// <summary>
	/// Builds a bundle path as SoundBaseDirectoryPath plus the name plus .unity3d; for
	/// bgm_zip_004.akb the result ends in bgm_zip_004.akb.unity3d. The same string is the
	/// cache-check key in DownloadGroupFile, the download entry in _DownloadBankFileCoroutine and
	/// the queued path in FirstDownloadAllGroupFile. Appended to FileManager.GetCachePath(), it is
	/// also the URL in _LoadBankFileFromCacheCoroutine. All four agree only because they build the
	/// path here.
	/// </summary>
	private string MakeSoundFilePath( string fileName ) {
		// A null group name, which GetGroupName returns for an unrecognised prefix, concatenates
		// as empty text. The path then collapses to the base directory followed by .unity3d, and
		// no exception is thrown here.
		return DirectoryManager.GetInstance().SoundBaseDirectoryPath + fileName + ".unity3d";
	}

	// 解放処理
	public void ReleaseBankFileFromMemory( System.IntPtr akbBin ) {
		// IntPtr.Zero is the value every load path here uses for no buffer, so the result of a
		// failed load can be passed in and is ignored.
		if( akbBin != System.IntPtr.Zero ) {
			// FreeHGlobal matches the AllocHGlobal in LoadBankFileFromResource. The pointer is
			// passed by value and is not cleared, so the caller has to drop its own copy after
			// this call; calling again with the same pointer would free the block twice.
			Marshal.FreeHGlobal( akbBin );
		}
	}

	// バンクファイル読み込み処理
	// param : resourceName : 読み込むサウンド名
	// param : finish : 読み込み完了コールバック
	public void LoadBankFile( string resourceName, HandlerIntPtr finish ) {
		// Returns before loading finishes, and the bank pointer arrives only through finish. When
		// the bank is found under Resources, finish runs before this method returns, because Unity
		// runs a new coroutine up to its first yield inside StartCoroutine and that path never
		// yields. Otherwise finish runs in a later frame.
		StartCoroutine( _LoadBankFileCoroutine( resourceName, finish ) );
	}

	/// <summary>
	/// Tries the two sources in order: Resources first, then the downloaded group bundle. It calls
	/// finish once the chosen source has answered, passing on the cache result unchanged, which may
	/// itself be IntPtr.Zero.
	/// </summary>
	private IEnumerator _LoadBankFileCoroutine( string resourceName, HandlerIntPtr finish ) {
		System.IntPtr akbBin = System.IntPtr.Zero;
		// リソース読み込み
		if( akbBin == System.IntPtr.Zero ){
			// LoadBankFileFromResource is synchronous and returns a filled buffer or IntPtr.Zero
			// in the same frame, so this source needs no wait and no callback.
			akbBin = LoadBankFileFromResource( resourceName );
		}
		// キャッシュディレクトリから読み込み
		if( akbBin == System.IntPtr.Zero ) {
			// The flag is set before LoadBankFileFromCache is called. A callback that fires inside
			// that call then clears it and the loop below is skipped, instead of the clear being
			// overwritten afterwards.
			bool wait = true;
			// The lambda captures akbBin and wait, and assigning them is how the cache result
			// reaches this coroutine's locals.
			LoadBankFileFromCache( resourceName, ( System.IntPtr bin ) => {
				akbBin = bin;
				wait = false;
			} );
			// Polls once per frame; yield return 0 resumes on the next frame. If the cache path
			// never invokes its callback, this loop never ends and finish is never called.
			while( wait ) {
				yield return 0;
			}
		}
		// finish is not null-checked. The pointer is not freed or kept here, so the caller owns it
		// from this point, including any Resources buffer allocated in LoadBankFileFromResource.
		finish( akbBin );
	}

	//------------------------------------------------------------------
	// ファイルキャッシュから読み込み
	//------------------------------------------------------------------
	private void LoadBankFileFromCache( string resourceName, HandlerIntPtr finish ) {
		// Starts the cache read as its own coroutine. The caller learns of completion only through
		// finish, never through a return value.
		StartCoroutine( _LoadBankFileFromCacheCoroutine( resourceName, finish ) );
	}

	/// <summary>
	/// Runs three steps in a fixed order. First it makes sure the group bundle is in the cache,
	/// then builds the names CacheLoadManager needs, then asks for the bank as an unmanaged
	/// pointer. Reading before the download wait ends would look in a cache that may not yet hold
	/// the bundle.
	/// </summary>
	private IEnumerator _LoadBankFileFromCacheCoroutine( string resourceName, HandlerIntPtr finish ) {
		System.IntPtr akbBin = System.IntPtr.Zero;

		// Traces: SE_ZIP_0025 gives group_se_outgame, VC_ZIP_01_2010 gives group_in_voice_01, and
		// BGM_ZIP_001 gives bgm_zip_001.akb. An unknown prefix gives null, which flows on into the
		// path and file names below.
		string groupName = GetGroupName( resourceName );
		bool wait;

		// The return value doubles as the wait flag. True means a download coroutine was started
		// and will clear the flag through the lambda. False means IsAssetBundleDownloaded already
		// reported the bundle present; no callback will come, and the loop below is skipped.
		wait = DownloadGroupFile( groupName, () => {
			wait = false;
		} );

		// Waits one frame per pass until the download coroutine's finish lambda clears the flag.
		while( wait ) {
			yield return 0;
		}

		// サウンドファイルパス生成
		string filePath = MakeSoundFilePath( groupName );

		// URL生成
		string url = FileManager.GetCachePath() + filePath;

		// 抽出アセット名生成
		string ObjectName = resourceName + ".akb.bytes";

		// サウンドファイル名生成
		string binFileName = groupName + ".bytes";

		// ファイルキャッシュから読み込み
		System.IntPtr bin = System.IntPtr.Zero;
		// Worked names for SE_ZIP_0025: filePath is SoundBaseDirectoryPath plus
		// group_se_outgame.unity3d, and url puts FileManager.GetCachePath() in front of that.
		// binFileName is group_se_outgame.bytes and ObjectName is SE_ZIP_0025.akb.bytes, the same
		// asset name LoadBankFileFromResource looks for without its .bytes extension. The flag is
		// raised again before the read so that a callback firing during the call can clear it.
		wait = true;
		// Directories.Sounds is cast to int to fit the parameter. The url, bin file name and
		// object name are passed exactly as built above.
		CacheLoadManager.GetInstance().CacheLoadIntPtr(
			(int)DirectoryManager.Directories.Sounds,
			url, binFileName, ObjectName,
			( System.IntPtr o ) => {
			// bin takes whatever CacheLoadManager delivers, IntPtr.Zero included; it is not
			// checked here.
			bin = o;
			wait = false;
		} );
		// Same per-frame poll as above; this loop ends only when CacheLoadIntPtr invokes its
		// callback.
		while( wait ) {
			yield return 0;
		}
		akbBin = bin;

		// finish receives the cache result unchanged. This coroutine neither keeps nor frees it.
		finish( akbBin );
	}

	// リソースからサウンドファイルを読み込む
	private System.IntPtr LoadBankFileFromResource( string resourceName ) {
		// Returns IntPtr.Zero when no TextAsset exists at the path. Otherwise it returns a new
		// unmanaged block holding the asset bytes, which the caller owns and frees with
		// ReleaseBankFileFromMemory.
		System.IntPtr akbBin = System.IntPtr.Zero;
		// サウンドファイルパス生成
		string akbFilePath = DirectoryManager.GetInstance().SoundBaseDirectoryPath + resourceName + ".akb";
		// Resources.Load paths leave out the file extension, so this path finds an asset imported
		// from a file named like SE_ZIP_0025.akb.bytes, which Unity loads as a TextAsset. The
		// lookup succeeds only when SoundBaseDirectoryPath is also valid relative to a Resources
		// folder. The as cast turns any other asset type at that path into null.
		TextAsset txAsset = Resources.Load( akbFilePath ) as TextAsset;
		if( txAsset != null ) {
			byte[] bytes = txAsset.bytes;
			// When it cannot allocate, AllocHGlobal throws OutOfMemoryException rather than
			// returning IntPtr.Zero, so a failed allocation never looks like a missing asset.
			akbBin = Marshal.AllocHGlobal( txAsset.bytes.Length );
			// Copies the whole asset into the block. Nothing in this class frees it except
			// ReleaseBankFileFromMemory, so the block stays allocated until the caller passes the
			// pointer there.
			Marshal.Copy( bytes, 0, akbBin, txAsset.bytes.Length );
		}
		return akbBin;
	}

	// サウンドグループファイルダウンロード処理
	// param : groupName : ダウンロードするグループ名
	// param : finish : 読み込み完了コールバック
	//戻り値	bool	true : ダウンロード成功  false: ダウンロード失敗
	public bool DownloadGroupFile( string groupName, Handler finish ) {

		bool bDownload = false;

		string filePath = MakeSoundFilePath( groupName );
		// The answer from CacheLoadManager is inverted, so bDownload is true exactly when the
		// bundle at this path is not yet downloaded and a download is needed.
		bDownload = !CacheLoadManager.GetInstance().IsAssetBundleDownloaded(
			(int)DirectoryManager.Directories.Sounds, filePath );

		// finish is wired only into the coroutine. When the bundle is already present nothing ever
		// calls it, so callers have to treat a false return as immediate completion, as
		// _LoadBankFileFromCacheCoroutine does.
		if( bDownload ){
			StartCoroutine( _DownloadBankFileCoroutine( groupName, finish ) );
		}
		// The result reports whether a download was started, not whether one succeeded. True is
		// returned as soon as the coroutine has been started, before its download has finished.
		return bDownload;
	}

	/// <summary>
	/// Downloads one group bundle and calls finish once AssetBundleLoad reports completion.
	/// </summary>
	private IEnumerator _DownloadBankFileCoroutine( string groupName, Handler finish ) {
		System.IntPtr akbBin = System.IntPtr.Zero;

		// ダウンロードファイルリスト生成
		List<DownloadAssetCollection> fileList = new List<DownloadAssetCollection>();

		// サウンドファイルパス生成
		string filePath = MakeSoundFilePath( groupName );
		// The list holds exactly one entry, the bundle for this group under Directories.Sounds;
		// ToArray below hands it to CheckFileName as an array.
		fileList.Add( new DownloadAssetCollection(
			(int)DirectoryManager.Directories.Sounds,
			filePath
		) );

		// ダウンロード
		bool wait = true;
		int[] outType;
		string[] outFileName;
		// CheckFileName fills the two out arrays from the entries. They go straight to
		// AssetBundleLoad without being inspected here.
		CacheLoadManager.GetInstance().CheckFileName( fileList.ToArray(), out outType, out outFileName );
		// The fourth argument is passed as null, and only the completion lambda is used to end the
		// wait.
		CacheLoadManager.GetInstance().AssetBundleLoad(
			outType, outFileName,
			() => {
				wait = false;
			}, null );

		// Polls once per frame; if AssetBundleLoad never invokes its callback, finish is never
		// called and the caller's own wait never ends.
		while( wait ) {
			yield return 0;
		}

		// finish takes no arguments, so the caller cannot tell from it whether the download
		// succeeded. _LoadBankFileFromCacheCoroutine goes straight on to the cache read either
		// way.
		finish();
	}

	/// <summary>
	/// 全てのサウンドファイルをダウンロードする（初回起動時）
	/// </summary>
	public void FirstDownloadAllGroupFile() {

		// Queues one DownloadManager entry per group name, all under Directories.Sounds. With 26
		// names and index 5 skipped, 25 group bundles are added here, before the BGM loop adds its
		// own.
		for( int i = 0; i < m_GroupName.Length; i++ ) {
			// グループ名をインデックスで指定　扱い注意
			// 現在6番のインデックス(m_GroupName[i])は割り当てが無いことをコメントで必要
			if(i == 5){
				// Index 5 holds GROUP_BGM. BGM is queued per track by the loop below instead,
				// using the bgm_zip_NNN.akb names that GetGroupName produces, so GROUP_BGM itself
				// is never queued.
				continue;	//後方で追加指定があるため、ひとまずスキップ
			}
			// Each path goes through MakeSoundFilePath, so it matches the string DownloadGroupFile
			// later checks with IsAssetBundleDownloaded.
			DownloadManager.GetInstance().AddAssetDownload(
				(int)DirectoryManager.Directories.Sounds, MakeSoundFilePath( m_GroupName[i] ) );
		}

		// BGM
		const int startId = 1;
		// The range 1 to 17 becomes IDs 701 to 717, covering the whole BGM block of
		// m_SoundFileList.
		const int endId = 17;

		for( int i = startId; i <= endId; i++ ) {
			// Trace: i = 4 gives 704, which maps to BGM_ZIP_004, group bgm_zip_004.akb and a path
			// ending in bgm_zip_004.akb.unity3d. i = 3 gives 703, which has no entry.
			int resourceId = 700 + i;
			string resourceName = GetSoundResourceId( resourceId );
			// IDs in the gaps return null and are skipped, so 11 of the 17 IDs are queued. A new
			// BGM entry at 717 or below joins this loop; one above 717 does not.
			if( resourceName != null ) {
				DownloadManager.GetInstance().AddAssetDownload(
					(int)DirectoryManager.Directories.Sounds,
					MakeSoundFilePath( GetGroupName( resourceName ) ) );
			}
		}
	}

	// サウンドグループファイルの名前を取得
	public string GetGroupName( string resourceName ) {
		// Returns null when the name starts with none of the four prefixes. Neither caller in this
		// class checks for that.
		string groupName = null;

		string lower = resourceName;
		string prefix = null;

		//	プレフィックス検査
		int i = 0;
		// When no prefix matches, the loop ends with i equal to m_GroupPrefix.Length, which is 4.
		// No case handles 4, so groupName stays null.
		for(; i < m_GroupPrefix.Length; ++i) {
			prefix = m_GroupPrefix[i];
			// Compares only the first prefix.Length characters of the name, case-sensitively and
			// with the current culture, so se_zip_0001 in lower case matches nothing.
			if(string.Compare(lower, 0, prefix, 0, prefix.Length ) == 0){
				break;
			}
		}
		switch(i){
		case 0:
			// SE
			int waveId = int.Parse(lower.Substring(prefix.Length));

			// Bands: below 20 gives index 0 (group_se_sys), 20 to 99 index 1, 100 to 499 index 2,
			// and 500 and up index 3. Trace: SE_ZIP_0501 parses to 501, fails all three tests and
			// takes index 3. int.Parse throws FormatException if anything other than an integer
			// follows SE_ZIP_.
			int idx = waveId < 20 ? 0 : waveId < 100 ? 1 : waveId < 500 ? 2 : 3;
			groupName = m_GroupName[idx];
		break;

		case 1:
			// Every JIN name shares m_GroupName[4], group_se_jin_ingame; the rest of the name is
			// not read.
			int GroupIdx = 4;
			groupName = m_GroupName[GroupIdx];
		break;

		case 2:
			// BGM groups are per track, named after the resource: BGM_ZIP_011 becomes
			// bgm_zip_011.akb. ToLower follows the current culture.
			groupName = lower.ToLower() + ".akb";
		break;

		case 3:
			// Reads the two characters right after VC_ZIP_, at positions 7 and 8, as the voice
			// number; VC_ZIP_05_0010 gives 5. A name shorter than nine characters makes Substring
			// throw ArgumentOutOfRangeException.
			int chIdx = int.Parse( lower.Substring(prefix.Length,2) );
			if(chIdx == 1){
				// prefix.Length + 3 skips the two number digits and the underscore, so for
				// VC_ZIP_01_3010 this reads the 3 at position 10. A 2 selects the in-game group, a
				// 3 the out-game group, and any other digit the sys group.
				int div = int.Parse( lower.Substring(prefix.Length+3,1) );
				switch(div){
				case 2:	groupName = "group_in_voice_"; break;
				case 3:	groupName = "group_out_voice_"; break;
				default:groupName = "group_sys_voice_"; break;
				}
			}else if(chIdx == 3){
				// Same digit test as the 01 branch. Numbers 01 and 03 are the only ones that can
				// produce in-game or out-game group names.
				int div = int.Parse( lower.Substring(prefix.Length+3,1) );
				switch(div){
				case 2:	groupName = "group_in_voice_"; break;
				case 3:	groupName = "group_out_voice_"; break;
				default:groupName = "group_sys_voice_"; break;
				}
			}else{
				// Every other voice number goes to the sys group without reading the digit after
				// the underscore.
				groupName = "group_sys_voice_";
			}
			// The number is padded back to two digits, so chIdx 5 gives group_sys_voice_05 and 12
			// gives group_sys_voice_12. The result names an m_GroupName entry only for numbers
			// listed there.
			groupName += chIdx.ToString("00");
		break;
		}

		return groupName;
	}

	/// <summary>
	/// サウンドリソースIDを取得する.
	/// </summary>
	/// <returns>The sound resource identifier.</returns>
	/// <param name="SndId">snd identifier.</param>
	public string GetSoundResourceId( int SndId )
	{
		// Looks up a numeric sound ID in m_SoundFileList and returns its resource name, or null
		// for an unknown ID; a miss does not throw.
		string resourceId = null;
		
		// ContainsKey guards the indexer, which would throw KeyNotFoundException on a missing key.
		if( m_SoundFileList.ContainsKey( SndId )){
			resourceId = m_SoundFileList[SndId];
		}
		
		// Example: 704 returns BGM_ZIP_004 and 703 returns null. FirstDownloadAllGroupFile relies
		// on that null to skip the gaps in the BGM range.
		return resourceId;
	}
}
