/*
 * Reads the "enable_function_masters" entry of a response dictionary into objects holding a name
 * and a version, both as strings. ConvertToModel builds an array from a list. ConvertToSingle,
 * whose name lacks the "Model" used by the sibling classes, builds one object from a dictionary
 * under the same key.
 */
using System.Collections;

/// <summary>
/// enable_function_masters
/// </summary>
public class CEnableFunctionMasters
{
    /// <summary>
    /// name
    /// </summary>
    private string m_name;
    /// <summary>
    /// version
    /// </summary>
    private string m_version;

    /// <summary>
    /// Initializes a new instance of the CEnableFunctionMasters class.
    /// </summary>
    public CEnableFunctionMasters()
    {
    }
    #region Property

    /// <summary>
    /// name
    /// </summary>
    public string Name
    {
        get { return this.m_name; }
    }

    /// <summary>
    /// version
    /// </summary>
    public string Version
    {
        get { return this.m_version; }
    }
    #endregion
    #region Method

    /// <summary>
    /// IDictionaryからインスタンスを作成する
    /// </summary>
    public static CEnableFunctionMasters[] ConvertToModel(IDictionary dict)
    {
        // リストを取得
        IList list = WWWReceivedBaseModel.GetList(dict, "enable_function_masters");
        // A null list returns null, and an empty list returns an empty array.
        if (list == null)
        {
            return null;
        }

        // 要素数を取得
        int count = list.Count;
        CEnableFunctionMasters[] data = new CEnableFunctionMasters[count];

        for (int i = 0; i < count; ++i)
        {
            IDictionary body = list[i] as IDictionary;

            // インスタンスの作成
            data[i] = new CEnableFunctionMasters();
            data[i].m_name = WWWReceivedBaseModel.GetString(body, "name");
            // The version stays a string with no parsing here. Any ordering or comparison of
            // versions is left to callers.
            data[i].m_version = WWWReceivedBaseModel.GetString(body, "version");
        }

        return data;
    }

    /// <summary>
    /// IDictionaryからインスタンスを作成する
    /// </summary>
    public static CEnableFunctionMasters ConvertToSingle(IDictionary dict)
    {
        // リストを取得
        IDictionary body = WWWReceivedBaseModel.GetDictionary(dict, "enable_function_masters");
        if (body == null)
        {
            return null;
        }


        // This sets the same two fields from the same keys as the loop above. Change both
        // together.
        return new CEnableFunctionMasters()
        {
            m_name = WWWReceivedBaseModel.GetString(body, "name"),
            m_version = WWWReceivedBaseModel.GetString(body, "version")
        };
    }
    #endregion
}
