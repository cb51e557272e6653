using System;
using UnityEngine;

/// <summary>
/// An instructor's two portraits, shown by mood.
/// </summary>
[Serializable]
public class Instructor
{
	public Sprite Happy;
	public Sprite Stern;
}
