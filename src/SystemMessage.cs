/*
 * Holds one system message row (its sub ID, window size, button type and text), with only the
 * button type changeable after construction.
 */
using UnityEngine;

public class SystemMessage{
	public SystemMessage(int sub_id, int window_size, int button_Type, string text)
	{
		this.SubID = sub_id;
		this.Text = text;
		this.WindowSize = window_size;
		this.ButtonType = button_Type;
	}

	public int SubID { get; private set; }
	public string Text { get; private set; }
	public int WindowSize { get; private set; }
	public int ButtonType { get; private set; }

	public void SetButtonType(int type)
	{
		ButtonType = type;
	}
}
