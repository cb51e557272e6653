/*
 * Picks a random instructor sprite from a numbered group.
 */
using UnityEngine;
using System.Collections.Generic;

[CreateAssetMenu(menuName="InstructorData")]
public class InstructorData : ScriptableObject {

	public List<InstructorGroup> _InstructorGroups;

	public Sprite GetHappyImage(int _groupNo)
	{
		// The int form of Random.Range excludes its upper bound, so every instructor can be
		// chosen; each call picks on its own.
		int randomIndex= Random.Range(0,_InstructorGroups[_groupNo]._Instructors.Count);

		return _InstructorGroups[_groupNo]._Instructors[randomIndex].Happy;
	}

	public Sprite GetSternImage(int _groupNo)
	{
		int randomIndex= Random.Range(0,_InstructorGroups[_groupNo]._Instructors.Count);

		return _InstructorGroups[_groupNo]._Instructors[randomIndex].Stern;
	}
}
