/*
 * One UI item: remembers its place and starts out of the screen. CallStart slides it in to its
 * place, Reverse slides it out again.
 */
using UnityEngine;

public class MoveUIBase : MonoBehaviour
{
	public float _time = 0.5f;
	private Vector3 _place;

	void Awake()
	{
		_place = transform.position;
		transform.position = _place + Vector3.right * 2f;
	}

	public void CallStart()
	{
		iTween.MoveTo(gameObject, iTween.Hash("position", _place, "time", _time, "easetype", iTween.EaseType.linear));
	}

	public void Reverse()
	{
		iTween.MoveTo(gameObject, iTween.Hash("position", _place + Vector3.right * 2f, "time", _time, "easetype", iTween.EaseType.linear));
	}
}
