/*
 * Checks two storage paths by round trip. A login record is saved and loaded through the
 * SerializeHelper type found by reflection. Master tables are packed with MessagePack, decrypted
 * into MasterDataManager, encrypted again into APIManager's cache and decrypted once more. Both
 * tests set the same ChiperAES password before any encrypting call.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using UnityEngine;
using Xunit;

public class PluginTests
{
	/// <summary>
	/// Record the theory saves; Load hands back its copy through the argument array of the
	/// reflected call.
	/// </summary>
	public class SavedLogin
	{
		public int UserID;
		public string AuthKey;
	}

	// Save writes "<name>_C.xml" through ChiperAES and the native aes library; Save_Default through the
	// 256-bit-block Rijndael. Load picks the _C file and reads the record back.
	[Theory]
	[InlineData("Save", "Load")]
	[InlineData("Save_Default", "Load_Default")]
	public void EncryptedSaveFileRoundTrips(string save, string load)
	{
		ChiperAES.SetPassward("plugin-test");
		Type helper = typeof(ChiperAES).Assembly.GetType("SerializeHelper");
		// A fresh GUID name keeps runs apart; the encrypted path is built as sandbox root, name
		// without extension, then "_C.xml", so plugintest_ab12.xml becomes plugintest_ab12_C.xml.
		string name = "plugintest_" + Guid.NewGuid().ToString("N") + ".xml";
		string encrypted = FileManager.GetSandboxRootPath() + Path.GetFileNameWithoutExtension(name) + "_C.xml";
		var record = new SavedLogin { UserID = 4321, AuthKey = "auth-key-in-the-clear" };

		Assert.True((bool)helper.GetMethod(save).MakeGenericMethod(typeof(SavedLogin)).Invoke(null, new object[] { record, name }));
		// The key must not appear in the raw bytes, so the file is not plain text.
		Assert.DoesNotContain(record.AuthKey, Encoding.UTF8.GetString(File.ReadAllBytes(encrypted)));
		// args[0] starts null; Invoke writes the by-ref result back into this array, which is read
		// below.
		object[] args = { null, name };
		Assert.True((bool)helper.GetMethod(load).MakeGenericMethod(typeof(SavedLogin)).Invoke(null, args));
		// The file is deleted before the field checks, so a failing assertion does not leave it
		// behind.
		File.Delete(encrypted);

		var loaded = (SavedLogin)args[0];
		Assert.Equal(record.UserID, loaded.UserID);
		Assert.Equal(record.AuthKey, loaded.AuthKey);
	}

	// Tables as the download builds them, packed by ObjectPacker, taken in by MasterDataManager, written
	// to the encrypted cache by it and APIManager, read back and unpacked: the same tables come out.
	[Fact]
	public void MasterTablesPackToCacheAndBack()
	{
		var json = (IDictionary)MiniJSON.Json.Deserialize(
			"{\"main_quest_wave_masters\":[{\"id\":1,\"main_quest_stage_masters_id\":10,\"wave_index\":2,\"description\":\"最初の波\"}," +
			"{\"id\":70000,\"cancel_flag\":-1,\"description\":\"\"}]," +
			"\"constant_masters\":[{\"id\":1,\"operation_mode_type\":1,\"coin_max\":999999999,\"adjust_magnification_reward_coin\":1.25}]}");
		var model = new DownloadGetDataBaseReceived.MasterModel();
		model.main_quest_wave_master = MainQuestWaveMasters.ConvertToModel(json);
		model.constant_masters = ConstantMasters.ConvertToModel(json);
		var packer = new MsgPack.ObjectPacker();

		ChiperAES.SetPassward("plugin-test");
		// APIManager is created only when no instance exists yet, since another test may already
		// have made one.
		if (AbstractManager<APIManager>.GetInstance() == null) new GameObject("APIManager").AddComponent<APIManager>();
		MasterDataManager manager = new GameObject("MasterDataManager").AddComponent<MasterDataManager>();
		Assert.True(manager.DataBaseDecrypt_MessagePack(packer.Pack(model)));
		manager.DataBaseEncrypt_MessagePack();
		// This second decrypt reads the bytes the encrypt step left in APIManager, so it checks
		// the cache and not only the first unpack.
		Assert.True(manager.DataBaseDecrypt_MessagePack(AbstractManager<APIManager>.GetInstance().GetDataBaseForByte()));

		// Comparing packed bytes checks every field of every wave row at once.
		Assert.Equal(packer.Pack(model.main_quest_wave_master), packer.Pack(manager.GetQuestWaveMasters()));
		Assert.Equal("最初の波", manager.GetQuestWaveMasters()[0].Description);
		Assert.Equal(1.25f, manager.GetConstantMasters().AdjustMagnificationRewardCoin);
		Assert.Equal(999999999, manager.GetConstantMasters().CoinMax);
	}
}
