using System;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// Base for all scenario commands. Exec returns Wait to pause the engine until the command calls
/// mWaitCommandCallback.
/// </summary>
public abstract class ScriptCommandBase : ICommandBase, ICloneable
{
    //////////////////////////////////////////////////////////////
    ///
    /// 列挙型
    /// 
    //////////////////////////////////////////////////////////////
    #region 列挙型

    /// <summary>
    /// アドベンチャーのスクリプトコマンドID
    /// </summary>
    protected enum COMMAND_ID
    {
        /// <summary>
        /// The numbers have gaps: 10, 11 and 16 to 19 have no command.
        /// </summary>
        End = -1,
        None = 0,
        Sleep = 1,
        ViewText = 2,        //テキストの表示
        HideText = 3,		//テキストウィンドウの削除
        ViewTimePlaceText = 4, //場所表示
        HideTimePlaceText = 5, //場所表示削除
        ShowBustup = 6,		//バストアップの表示
        HideBustup = 7,		//バストアップの削除
        FadeIn = 8,	       //フェードイン
        FadeOut = 9,	       //フェードアウト
        CreateCG = 12,	       //CG表示
        DeleteCG = 13,	       //CG削除
        PlaySound = 14,	       //サウンドの再生
        StopSound = 15,	       //サウンド停止
        StartAnimation = 20,   //アニメーション開始
        FlashScreen = 21,    //フラッシュ
        ShakeScreen = 22,    //画面揺らす
        ShowEmotionalIcon = 23,	   //マークの表示
        HideEmotionalIcon = 24,	       //マークの削除
        FinishAnimation = 25,  //アニメーション終了
        BrackFilter = 26,		//画面暗転
    };

    #endregion
    //////////////////////////////////////////////////////////////
    ///
    /// 定数
    /// 
    //////////////////////////////////////////////////////////////
    #region 定数

    /// <summary>
    /// 変数を含む引数のバイナリ表現のサイズ[Byte]
    /// </summary>
    protected const Int32 BinaryVariableSizeInBytes = 4;

    /// <summary>
    /// 引数の文字エンコーディング
    /// </summary>
    public static readonly Encoding ArgumentEncoding = Encoding.UTF8;

    /// <summary>
    /// インデントを作るタグ
    /// </summary>
    protected readonly string INDENTION_TAG = "<br>";

    #endregion

    /// <summary>
    /// CmdId
    /// </summary>
    public abstract Int32 ID { get; }

    /// <summary>
    /// コマンド実行
    /// </summary>
    public abstract AdvDefines.eCommandResult Exec(ScriptCommandEvents events);

    /// <summary>
    /// コマンドのパラメータ１
    /// </summary>
    public List<string> Args { get; set; }

    /// <summary>
    /// コマンドのパラメータ２
    /// </summary>
    public List<int> IntegerArgs { get; set; }

    /// <summary>
    /// 待機コマンド終了時に呼ぶコールバック
    /// </summary>
    protected Handler mWaitCommandCallback;


    /// <summary>
    /// 実行用イベント
    /// </summary>
    protected ScriptCommandEvents mCommandEvents;

    /// <summary>
    /// スクリプトデータの読み込み
    /// </summary>
    /// <param name="strs">スクリプトデータ</param>
    /// <returns>処理正常終了:1,処理異常終了:0,登録しないコマンド終了:-1</returns>
    public virtual Int32 Read(String[] strs)
    {
        int chk = strs.Length;
        this.IntegerArgs = new List<int>();
        // Index 0 is the command number, so arguments start at 1. Tokens that fail to parse are
        // dropped, so later ones move down. For example "6 a 3" gives [3].
        for (int i = 1; i < chk; i++)
        {
            int param;
            if (Int32.TryParse(strs[i], out param))
            {
                this.IntegerArgs.Add(param);
            }
        }

        return 1;
    }

    /// <summary>
    /// 複製
    /// </summary>
    /// <returns>複製した物</returns>
    public object Clone()
    {
        // A shallow copy, so the clone shares the same Args and IntegerArgs lists.
        return this.MemberwiseClone();
    }

    public void SetOnWaitEventHandler(Handler handler)
    {
        mWaitCommandCallback = handler;
    }

    /// <summary>
    /// SetOnWaitEventHandler must have been called first, because the handler is invoked directly.
    /// </summary>
    public virtual bool OnWaitCommand()
    {
        mWaitCommandCallback();
        return true;
    }
}
