/*
 * Loads a comma-separated text asset of system messages from Resources into groups keyed by name,
 * and shows them through SimpleWindowManager. GroupType values are turned into group names by
 * array position, then GetSystemMessage picks a row by sub ID. ShowSystemMessage starts a
 * coroutine that formats the text and opens a window whose kind depends on the row's button type.
 * It waits for a button press when one is needed and passes the result to the caller's Finish
 * callback. FileName must be set before Awake, which loads the data.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;
using System.Collections;

public class SystemMessageManager : AbstractManager<SystemMessageManager> {
	public enum MessageResultType
	{
		None,
		Single,
		Double,
	}
	/// <summary>
	/// The value a message window's Finish receives: 1 for the Yes/OK button, 0 otherwise.
	/// </summary>
	public enum Result
	{
		Cancel,
		OK,
	}
	/// <summary>
	/// Sub IDs of the message groups.
	/// </summary>
	public static class TYPE
	{
		public const int SYSTEM = 0;
	}
	
	Dictionary<string, List<SystemMessage>> systemTextDictionary;

	public string FileName;

	public enum GroupType
	{
		ConnectMessage,
		ConnectErrorMessage,
		ConnectErrorReturnMessage,

		data_Loading = 5, //3.データ読み込み中

		set_SubOnly = 6, //6.出撃サブのみ限定 編成関係

		set_NullMonster = 7, //7.いなくなったモンスター 編成関係

		set_CostOver = 8, //8.編成オーバー編成関係

		stamina_OverStage = 9, //9.スタミナが足りない購入ボタンあり

		download_Faild = 10, //10.ダウンロード失敗

		savedata_Loss = 11, //11.ダウンロード中断

		evolution_NoTeam = 12, //12.進化対象がチームにいないぱみゅぐれ

		hiishi_Missing = 13, //13.ヒイシ紛失

		application_Exit = 14,//14.アプリケーションを閉じます

		storage_Over = 15, //15.ストレージが足りない

		Quest_Period_Over = 16,//チャレンジ等クエストが期限切れになった時のエラー文言
	}

	/// <summary>
	/// Indexed by the numeric GroupType value, so the entry order must match: the three filler
	/// entries after error_msg keep data_Loading (5) at index 5 and Quest_Period_Over (16) at index
	/// 16.
	/// </summary>
	string[] GroupTypeNames = new string[]{ 
		"connect_msg",
		"error_msg",
		"",
		"",
		"",

		"data_decompression",//3.データ読み込み中

		"organization_only_sub_set",//6.出撃サブのみ限定 編成関係

		"organization_null_set",//7.いなくなったモンスター 編成関係

		"team_cost_over",//8.編成オーバー編成関係

		"max_stamina_lack",//9.スタミナが足りない購入ボタンあり

		"fail_download",//10.ダウンロード失敗

		"interruption_data_loss",//11.ダウンロード中断

		"evolution_unit_no_team",//12.進化対象がチームにいないぱみゅぐれ

		"hiishi_missing_outgame",//13.ヒイシ紛失

		"exit_application",//14.アプリケーションを閉じます

		"storage_capacity_over",//15.ストレージが足りない

		"quest_expiration_restart",//クエストが期限切れから再起動の促し
	};

	string GetGroupTypeNames(GroupType t) {
		return GroupTypeNames[(int)t];
	}

	void Awake()
	{
		InitializeManager();
	}

	public void InitializeManager() {
		systemTextDictionary = new Dictionary<string, List<SystemMessage>>();

		TextAsset csv = Resources.Load("Data/" + FileName) as TextAsset;
		StringReader reader = new StringReader(csv.text);

		// Each line becomes one message; Peek returns -1 once the text is used up.
		while (reader.Peek() > -1) {
			CsvReader(reader.ReadLine());
		}
	}

	private void CsvReader(string text)
	{
		// Fields are group, sub ID, window size, button type and text; only the fifth field is
		// kept as text, so any words after a further comma are dropped.
		string[] dt = text.Split(',');
		string group = dt[0];
		SystemMessage message = new SystemMessage(
			                        int.Parse(dt[1]),
			                        int.Parse(dt[2]),
			                        int.Parse(dt[3]),
			                        dt[4]
		                        );
		if(!systemTextDictionary.ContainsKey(group)) {
			systemTextDictionary.Add(group, new List<SystemMessage>());
			systemTextDictionary[group].Add(message);
		}else {
			systemTextDictionary[group].Add(message);
		}
	}

	public MessageResultType GetMessageResultType(GroupType group_type, int num)
	{
		string name = GetGroupTypeNames(group_type);
		SystemMessage message = GetSystemMessage(name, num);
		if (message == null)
		{
			return MessageResultType.None;
		}

		MessageResultType resultType = MessageResultType.None;

		// Button types 0 and 1 need no answer, 2 maps to Single, and any other value maps to
		// Double.
		if (message.ButtonType == 0 || message.ButtonType == 1)
		{
			resultType = MessageResultType.None;
		} else if (message.ButtonType == 2)
		{
			resultType = MessageResultType.Single;

		} else
		{
			resultType = MessageResultType.Double;
		}

		return resultType;
	}
	//メッセージを表示
	public void ShowSystemMessage(GroupType group_type, int sub_id = 0, HandlerINT Finish = null, params object[] args){
		StartCoroutine(ShowSystemMessageCoroutine (GetGroupTypeNames(group_type), sub_id, Finish, args));
	}
	public void ShowSystemMessage(string group_name, int sub_id = 0, HandlerINT Finish = null, params object[] args){
		StartCoroutine(ShowSystemMessageCoroutine (group_name, sub_id, Finish, args));
	}
	IEnumerator ShowSystemMessageCoroutine(string group_name, int sub_id = 0, HandlerINT Finish = null, params object[] args){
		int result = 0;
		SystemMessage message = null;

		bool loop = false;
		message = GetSystemMessage(group_name, sub_id);
		bool success = true;
		// If no message is found or formatting fails, no window opens, the wait loop is skipped
		// and Finish receives 0.
		if(message != null){
			string text = string.Empty;
			if (args != null && args.Length > 0) {
				try{
					text = string.Format(message.Text, args);
				}catch{
					success = false;
				}
			} else {
				text = message.Text;
			}
			if(success){
				//評価する前の起動メッセージなどはここでif文
				if(message.ButtonType == 0){
					loop = false;
					AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowOpen(message.WindowSize, text);
				}else if(message.ButtonType == 1){
					loop = false;
					AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowOpen(message.WindowSize, text, true);
				}else{
					// Other button types open a window with buttons; the loop below polls once per
					// frame until the button callback stores its value in result and clears loop.
					loop = true;
					AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowOpen(message.WindowSize, text, (SimpleWindowManager.ButtonType)message.ButtonType, (int x) => {
						result = x;
						loop = false;
					});
				}
			}else{
				loop = false;
			}
		}

		while(loop){
			yield return 0;
		}

		if(Finish != null){
			Finish(result);
		}
	}

	public SystemMessage GetSystemMessage(string group_name, int sub_id = 0){
		if(systemTextDictionary.ContainsKey(group_name)){
			List<SystemMessage> messageList = systemTextDictionary[group_name];
			//複数のサブIDが存在する場合はこっち
			if(messageList.Count > 1){
				for(int i = 0; i < messageList.Count; i++){
					if(sub_id == messageList[i].SubID){
						return messageList[i];
					}
				}
			}else{
				//1つだったらそのまま返す
				return messageList[0];
			}
			NewGameManager.DebugLog("Error:" + group_name + "[ID:"+sub_id+"]が見つかりませんでした");
		}else{
			NewGameManager.DebugLog("System Message Group NotFound：" + group_name);
		}
		return null;
	}
}
