/// <summary>
/// クライアントコードの定義
/// </summary>
public static class ClientCodeDefine
{
    #region 定数

    /// <summary>
    /// 時間切れ
    /// </summary>
    public const int TIME_OUT = 10001;

    /// <summary>
    /// 復号失敗
    /// </summary>
    public const int FAILED_DECRYPT = 10002;

    /// <summary>
    /// 時刻が古い
    /// </summary>
    public const int TIME_OLD = 10003;

    /// <summary>
    /// WWWエラー
    /// </summary>
    public const int WWW_ERROR = 10004;

    // ↓アセットバンドル
    /// <summary>
    /// アセットバンドルのダウンロード失敗。ダウンロードURLがnullだった。
    /// </summary>
    public const int DOWNLOAD_URL_NULL = 20001;

    /// <summary>
    /// アセットバンドルのダウンロード失敗。
    /// </summary>
    public const int DOWNLOAD_FAILED = 20002;

    /// <summary>
    /// アセットバンドルのダウンロードがタイムアウトした
    /// </summary>
    public const int DOWNLOAD_TIME_OUT = 20003;

    /// <summary>
    /// ダウンロード時に端末のストレージがオーバーした場合
    /// </summary>
    public const int DOWNLOAD_STORAGE_OVER = 20004;

    #endregion

    /// <summary>
    /// ダウンロードエラーか？
    /// </summary>
    /// <param name="_error_code"></param>
    /// <returns></returns>
    public static bool IsDownloadError(int _error_code)
    {
        // ダウンロードに失敗した
        if (20000 <= _error_code && _error_code < 30000)
        {
            // Any code from 20000 to 29999 counts as a download error. For example, 20004 (storage
            // over) returns true and 10001 (timeout) returns false.
            return true;
        }
        return false;
    }
}
