/*
 * Holds small NGUI popup helpers: an in-place list shuffle, a click relay that runs delegates set
 * in the inspector, and a base class that opens and closes a popup by playing a position tween and
 * a scale tween forward or backward.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// List 확장메서드
/// </summary>
public static class Extensions
{
	/// <summary>
	/// List Shuffle
	/// </summary>
	public static void Shuffle<T>( this IList<T> list )
	{
		int			n = list.Count;
		System.Random rng = new System.Random();

		for (int i = 0; i < n; i++) {
			// Because NextDouble is below 1, k lies between i and n-1. Swapping list[i] with
			// list[k] at each step gives a uniform shuffle, and an empty or one-item list is left
			// unchanged.
			int	k = i + (int) ( rng.NextDouble() * (n - i) );
			T	value = list[k];

			list[k]	= list[i];
			list[i]	= value;	
		}
	}
}

//팝업 닫기 클릭 컴포넌트
public class PopupCloseClick : MonoBehaviour
{
	public List< EventDelegate > onClick	= new List< EventDelegate >();

	void OnClick()
	{
		EventDelegate.Execute( onClick );
	}
}

//팝업 유틸 컴포넌트
public class PopupUtil : MonoBehaviour
{
	public TweenPosition myTP;
	public TweenScale myTS;

	public virtual void CallPopup()
	{
		myTP.PlayForward();
		myTS.PlayForward();
	}
		
	public virtual void ClosePopup()
	{
		myTS.PlayReverse();
		myTP.PlayReverse();
	}
}

public class ReplaceFont : MonoBehaviour
{

}
