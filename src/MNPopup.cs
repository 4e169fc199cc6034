/*
 * Holds a popup's title and message, plus a completion callback that defaults to a no-op.
 */
using System;
using UnityEngine;

public class MNPopup : MonoBehaviour
{
	public string title;
	public string message;
	public Action<MNDialogResult> OnComplete=delegate {};
}
