/*
 * Wraps Unity's TouchScreenKeyboard for text entry and screens user names. Callers set the initial
 * text, maximum length and empty-input rule with SetInvokeParam, then call StartInput. Its
 * coroutine keeps InputFieldText and Canceled updated and invokes Finish when input ends.
 * NGUserNameCheked rejects a name that matches an entry in the ng_word_masters resource after
 * katakana become hiragana, contains a character missing from UseFont, or consists only of spaces.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using System.Collections.Generic;

public class KeyboardManager : AbstractManager<KeyboardManager>
{
    /// <summary>
    /// Must be assigned before NotExistFontData runs; its charDict is looked up by character code.
    /// </summary>
    public tk2dFontData UseFont;

	public KeyboardManager()
	{
	}

	/// <summary>
	/// Kept so that a cancel can restore the text the keyboard opened with.
	/// </summary>
	string m_initialText;
	public string InputFieldText{ get; private set; }
	public int InputMaxLength{ get; private set; }
	public bool EnableEmptyInput{ get; private set; }
	public bool Canceled{ get; private set; }

	/// <summary>
	/// 呼出し前に調整する必要のあるパラメータ、打ち込み前のテストとか
	/// </summary>
	public void SetInvokeParam( string initialText, int inputMaxLength, bool enableEmptyInput )
	{
		m_initialText = initialText;
		InputFieldText = m_initialText;
		InputMaxLength = inputMaxLength;
		EnableEmptyInput = enableEmptyInput;
		Canceled = false;
	}

    public void StartInput(Handler Finish)
    {
        StartCoroutine(InputCoroutine(Finish));
    }

    IEnumerator InputCoroutine(Handler Finish)
    {
        while(true)
        {
		    Canceled = false;
		    // Each pass reopens the keyboard with the current text, so a rejected empty entry
		    // comes back for editing.
		    TouchScreenKeyboard keybord = TouchScreenKeyboard.Open( InputFieldText, TouchScreenKeyboardType.Default );

		    while( !keybord.done )
		    {
			    // Text over the limit is truncated every frame while the keyboard is open. For
			    // example, with a limit of 8, typing 10 characters keeps the first 8.
			    if( keybord.text.Length > InputMaxLength )
			    {
				    InputFieldText = keybord.text.Substring( 0, InputMaxLength );
			    }
			    else
			    {
				    InputFieldText = keybord.text;
			    }
			    yield return 0;
		    }

		    // A cancel takes priority: the initial text is restored and the loop ends.
		    if( keybord.wasCanceled )
		    {
			    Canceled = true;
			    InputFieldText = m_initialText;
			    break;
		    }

		    // An empty result loops back and reopens the keyboard unless EnableEmptyInput is set.
		    // Any non-empty text ends the loop.
		    if( InputFieldText.Length <= 0 )
		    {
			    if( EnableEmptyInput )
			    {
				    break;
			    }
		    }
		    else
		    {
                break;
            }
        }


        // Runs on every exit path, including cancel.
        InputFieldText = ReplaceLineFeed(InputFieldText);
        
        if(Finish!=null)
        {
            Finish();
        }
    }


    //ユーザー名NGチェック
    public bool NGUserNameCheked(string name)
    {
        //CSVの列番号取得
        int CULUMN_WORD = 3;
        // Column 2 holds the match mode and column 3 holds the NG word. The loop skips the first
        // row and the final element of the split.
        int CULUMM_NAME = 2;

        //判定結果
        bool judge = false;

        //ひらがなに全部変換
        string hiragana = ToHiragana(name);

        //NG単語を取得
        TextAsset text = Resources.Load("Data/ng_word_masters", typeof(TextAsset)) as TextAsset;

        //一行分ずつ分ける
        string[] rows = text.text.Split('\n');

        //先頭の行はタイトルのため、無視
        for(int i=1; i<rows.Length-1; i++)
        {
            //カラム分ける
            string[] column = rows[i].Split(',');


            //NG単語
            string ng_word = column[CULUMN_WORD];

            //判定方式でチェック
            switch(column[CULUMM_NAME])
            {
                //判定方式：前方一致
                case "1":
                    // Modes are 1 prefix, 2 substring, 3 suffix and 4 exact. A row with any other
                    // mode leaves judge false.
                    judge = hiragana.StartsWith(ng_word);
                    break;

                //判定方式：部分一致
                case "2":
                    judge = hiragana.Contains(ng_word);
                    break;

                //判定方式：後方一致
                case "3":
                    judge = hiragana.EndsWith(ng_word);
                    break;
              
                //判定方式：完全一致
                case "4":
                    judge = hiragana.Equals(ng_word);
                    break;
            }


            //結果がtrueだったら、ループ終了
            if(judge)
            {
                return true;
            }
        }



        // The font and whitespace checks use the original name, not the hiragana version.
        if(NotExistFontData(name))
        {
            return true;
        }

        // Counts half-width and full-width spaces. An empty name also matches, since 0 equals its
        // length, and is rejected.
        int empty_count = 0;
        for (int i = 0; i < name.Length; i++)
        {
            if(name[i] == ' ' || name[i] == '　')
                empty_count++;
        }       
        if(empty_count == name.Length)
        {
            return true;
        }

        return false;
    }




    //文字列を一括でひらがなに変換
    string ToHiragana(string s) {
        string str = s;
        // Converts the string character by character through HiragantaChars.
        return new string(str.Select(HiragantaChars).ToArray());
    }


    /// <summary>
    /// フォント情報があるかを調べる
    /// </summary>
    public bool NotExistFontData(string text)
    {
        char[] texts = text.ToCharArray();
        
        for (int i = 0; i < text.Length; i++ )
        {
            // Each UTF-16 code unit's numeric value is looked up in the font's charDict, and the
            // first missing one returns true.
            int texture_id = System.Convert.ToInt32(texts[i]);
            if (UseFont.charDict.ContainsKey(texture_id) == false)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 改行コードの削除
    /// </summary>
    public static string ReplaceLineFeed(string str)
    {
        str = str.Replace("<br>", "");
        // The verbatim string removes the two characters backslash and n, not an actual newline
        // character.
        str = str.Replace(@"\n", "");
        return str;
    }
    /// <summary>
    /// カタカナをひらがなに変換
    /// </summary>
    /// <param name="c">文字列</param>
    /// <returns>ひらがな</returns>
    private static char HiragantaChars(char c)
    {
        // Katakana from ァ to ヶ shift by the fixed code distance to hiragana, so カ becomes か.
        // Everything else, including ー, is returned unchanged.
        return (char)((c >= 'ァ' && c <= 'ヶ') ? c + ('あ' - 'ァ') : c);
    }


}
