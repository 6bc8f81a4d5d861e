// Stand-in for the web-view plug-in component: keeps the URL, margins and visibility it is given; shows nothing.
using System;
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
	public Action<string> Callback;
	public string Url;
	public int Left, Top, Right, Bottom;
	public bool Visible;

	public void Init(Action<string> callback, bool transparent, string userAgent) { Callback = callback; }
	public void LoadURL(string url) { Url = url; }
	public void SetMargins(int left, int top, int right, int bottom) { Left = left; Top = top; Right = right; Bottom = bottom; }
	public void SetVisibility(bool visible) { Visible = visible; }
}
